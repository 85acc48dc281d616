/*
 * Stores and loads the player's data in PlayerPrefs under fixed keys. Most values go through Save
 * and Load, which serialize with BinaryFormatter and keep the bytes as a Base64 string; the three
 * currencies are stored as plain strings instead. Load falls back to a default given by the caller
 * when a key has never been written. PlayerPrefs is flushed only when the app pauses, and
 * GetCloudData dumps the raw string of every key for upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary> 기기에 저장하는 데이터 (PlayerPrefs). 화폐처럼 BinaryFormatter의 Base64로 저장한다. </summary>
public class LocalDataManager : MonoSingleton<LocalDataManager>
{
    /// <summary>
    /// These are the keys GetCloudData exports, thirteen in all; a key left out of this list never
    /// reaches the cloud.
    /// </summary>
    private static readonly string[] m_Keys = { "Currency_SunSeed", "Currency_Poo", "Currency_Sprout", "FoodBuff", "LanguageInfo", "OptionInfo",
        "BGMVolume", "CuponInfo", "DailyReward", "ShareRewardDay", "EventInfo", "Electricity", "CostumeInfo" };

    //===================================================
    // 화폐
    //===================================================
    public string Currency_SunSeed_Get() { return PlayerPrefs.GetString("Currency_SunSeed"); }
    public void Currency_SunSeed_Set(string _data) { PlayerPrefs.SetString("Currency_SunSeed", _data); }
    public string Currency_Poo_Get() { return PlayerPrefs.GetString("Currency_Poo"); }
    public void Currency_Poo_Set(string _data) { PlayerPrefs.SetString("Currency_Poo", _data); }
    public string Currency_Sprout_Get() { return PlayerPrefs.GetString("Currency_Sprout"); }
    public void Currency_Sprout_Set(string _data) { PlayerPrefs.SetString("Currency_Sprout", _data); }

    //===================================================
    // 버프, 옵션, 쿠폰, 이벤트, 전기, 코스튬
    //===================================================
    public BuffInfo FoodBuff_Get() { return Load("FoodBuff", new BuffInfo()); }
    public void FoodBuff_Set(BuffInfo _info) { Save("FoodBuff", _info); }

    public ELanguage Language_Get() { return Load("LanguageInfo", ELanguage.Korean); }
    public void Language_Set(ELanguage _language) { Save("LanguageInfo", _language); }

    // 0 : BGM, 1 : 효과음, 2 : 알림 (기본 켜짐)
    public int[] OptionInfo_Get() { return Load("OptionInfo", new int[] { 1, 1, 1 }); }
    public void OptionInfo_Set(int[] _info) { Save("OptionInfo", _info); }

    public float BGMVolumeInfo_Get() { return Load("BGMVolume", 1f); }
    public void BGMVolumeInfo_Set(float _volume) { Save("BGMVolume", _volume); }

    /// <summary>
    /// The caller's list is the default, so it is left as passed when nothing is saved.
    /// </summary>
    public void CuponInfo_Get(ref List<string> _list) { _list = Load("CuponInfo", _list); }
    public void CuponInfo_Set(List<string> _list) { Save("CuponInfo", _list); }

    public void DailyReward_Set(bool _bCanGet) { Save("DailyReward", _bCanGet); }

    // 오늘 공유 보상을 아직 안 받았으면 true
    public bool CanGetShareDailyReward()
    {
        // With no day saved, DateTime.MinValue never matches today, so a new player can claim.
        // Only the date counts, so a claim at 23:59 allows another at 00:00 game time.
        return Load("ShareRewardDay", DateTime.MinValue).Date != MonoSingleton<TimeManager>.instance.GetRealTime.Date;
    }
    public void ShareRewardDay_Set(DateTime _day) { Save("ShareRewardDay", _day); }

    // 본 이벤트 (EEvent 비트)
    public int EventInfo_Get() { return Load("EventInfo", 0); }
    public void EventInfo_Set(int _info) { Save("EventInfo", _info); }

    public List<ulong> Electricity_Get() { return Load("Electricity", new List<ulong>()); }
    public void Electricity_Set(List<ulong> _data) { Save("Electricity", _data); }

    /// <summary>
    /// The default is sixteen zeros, one per GDE_Mouse_Type, so each animal starts in its base
    /// look; the type's ordinal is the index.
    /// </summary>
    public int Costume_Get(GDE_Mouse_Type _eType) { return Load("CostumeInfo", new int[16])[(int)_eType]; }
    public void Costume_Set(GDE_Mouse_Type _eType, int _costumeId)
    {
        // Reads the whole array, changes one slot and writes it all back, so the other animals'
        // costumes are kept.
        int[] costumes = Load("CostumeInfo", new int[16]);
        costumes[(int)_eType] = _costumeId;
        Save("CostumeInfo", costumes);
    }

    // 클라우드에 올릴 전체 데이터
    public string GetCloudData()
    {
        List<string> lines = new List<string>();
        foreach (string key in m_Keys)
            lines.Add(key + "=" + PlayerPrefs.GetString(key));
        return string.Join("\n", lines);
    }

    public void OnApplicationPause(bool _bPause)
    {
        // Only pausing writes PlayerPrefs out; resuming does nothing.
        if (_bPause)
            PlayerPrefs.Save();
    }

    //===================================================
    // 형식변환
    //===================================================
    private void Save(string _key, object _data)
    {
        // Serializes the value and stores its bytes as Base64 under the key, so the value's type
        // must be serializable.
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream M = new MemoryStream();
        bf.Serialize(M, _data);
        PlayerPrefs.SetString(_key, Convert.ToBase64String(M.ToArray()));
    }

    private T Load<T>(string _key, T _default)
    {
        string strData = PlayerPrefs.GetString(_key);

        // PlayerPrefs.GetString gives an empty string for a missing key, and that is taken to mean
        // never saved.
        if (strData.Length == 0)
            return _default;

        BinaryFormatter bf = new BinaryFormatter();
        // The stored object is cast to T, so a key must always be loaded as the type it was saved
        // with; for example, an int saved under BGMVolume would fail when read as a float.
        return (T)bf.Deserialize(new MemoryStream(Convert.FromBase64String(strData)));
    }
}
