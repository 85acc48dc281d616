/*
 * Keeps two kinds of player state backed by LocalDataManager: timed buffs and three currency
 * balances. PlayerBuffInfo loads one BuffInfo record, answers expiry and remaining-time questions
 * against TimeManager's real time, and saves the whole record after each UpdateBuff. CurrencyInfo
 * keeps each balance as Base64 text of a BinaryFormatter-serialized ulong. AddData and SubData
 * decode it, change it and raise the matching change event with the new value, then re-encode it
 * and persist it through SetDataString.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

#region enum

[Serializable]
public class BuffData
{
    public DateTime StartTime = new DateTime();
    public DateTime EndTime = new DateTime();
    public float Multiple = 1.0f;
    public float Angle;
    /// <summary>
    /// Buff length in whole seconds, from the UpdateBuff call to EndTime; GetRemainPercent divides
    /// by it.
    /// </summary>
    public int TotalSeconds;

    public BuffData() { }
}

/// <summary>
/// One BuffData per buff kind; PlayerBuffInfo reads and replaces it as one unit through
/// LocalDataManager.
/// </summary>
[Serializable]
public class BuffInfo
{
    // 배낌(급속도)
    public BuffData Food = new BuffData();
    // 똥통(농수)
    public BuffData Water = new BuffData();

    public BuffInfo() { }

}

/// <summary> 버프 시스템 </summary>
public class PlayerBuffInfo
{
    private BuffInfo buffInfo = new BuffInfo();

    public PlayerBuffInfo()
    {
    }

    public void LoadBuffInfo()
    {
        // Replaces the whole record with the saved one; until this runs, the queries below see
        // fresh defaults.
        buffInfo = MonoSingleton<LocalDataManager>.instance.FoodBuff_Get();
    }

    public bool IsDone(EBuffType _eType)
    {
        // A buff is done once its end time is in the past, and kinds other than Food and Water
        // always count as done.
        switch (_eType)
        {
            case EBuffType.Food:
                return buffInfo.Food.EndTime < MonoSingleton<TimeManager>.instance.GetRealTime;
            case EBuffType.Water:
                return buffInfo.Water.EndTime < MonoSingleton<TimeManager>.instance.GetRealTime;
        }
        return true;
    }

    public BuffData GetBuffInfo(EBuffType _eType)
    {
        // Returns the stored object itself, so changes to it reach the record. Other kinds give
        // null, which GetRemainTime and GetRemainPercent dereference directly.
        switch (_eType)
        {
            case EBuffType.Food:
                return buffInfo.Food;
            case EBuffType.Water:
                return buffInfo.Water;
        }

        return null;
    }

    public TimeSpan GetRemainTime(EBuffType _eType)
    {
        // The result is negative once the buff has ended.
        return new TimeSpan(GetBuffInfo(_eType).EndTime.Ticks - MonoSingleton<TimeManager>.instance.GetRealTime.Ticks);
    }

    public float GetRemainPercent(EBuffType _eType)
    {
        // Example: a 600-second buff with 150 seconds left gives 0.25; after the end the result
        // goes negative.
        return ((float)GetRemainTime(_eType).TotalSeconds / GetBuffInfo(_eType).TotalSeconds);
    }

    public void UpdateBuff(EBuffType _eType, DateTime _endTime, float _fMul, float _fAng)
    {
        // Computed once and truncated to whole seconds, so an end 90.7 seconds away stores 90.
        var total = (int)_endTime.Subtract(MonoSingleton<TimeManager>.instance.GetRealTime).TotalSeconds;

        switch (_eType)
        {
            case EBuffType.Food:
                buffInfo.Food.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                buffInfo.Food.EndTime = _endTime;
                buffInfo.Food.Multiple = _fMul;
                buffInfo.Food.Angle = _fAng;
                buffInfo.Food.TotalSeconds = total;

                break;
            case EBuffType.Water:
                buffInfo.Water.StartTime = MonoSingleton<TimeManager>.instance.GetRealTime;
                buffInfo.Water.EndTime = _endTime;
                buffInfo.Water.Multiple = _fMul;
                buffInfo.Water.Angle = _fAng;
                buffInfo.Water.TotalSeconds = total;

                break;
        }

        // Saves the whole record on every call, even for a kind the switch does not handle.
        MonoSingleton<LocalDataManager>.instance.FoodBuff_Set(buffInfo);
    }
}

#endregion

/// <summary> 화폐 정보 및 계산 함수들 </summary>
public class CurrencyInfo
{
    //=============== property =================

    public string Data_SunSeed = string.Empty;
    public string Data_Poo = string.Empty;
    public string Data_Sprout = string.Empty;


    //===================================================
    // 생성자
    //===================================================
    public CurrencyInfo()
    {
    }

    //===================================================
    // 멤버 함수
    //===================================================
    //화폐 정보 불러오기
    public void LoadCurrencyInfo()
    {
        // Until this runs the strings are empty and read as 0, so an AddData or SubData before it
        // would store a balance computed from 0.
        Data_SunSeed = MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Get();
        Data_Poo = MonoSingleton<LocalDataManager>.instance.Currency_Poo_Get();
        Data_Sprout = MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Get();
    }

    //캐스팅 필요없는 화폐 정보 불러오기
    public ulong GetData(CurrencyDataType _eType)
    {
        string strData = GetDataString(_eType);
        ulong ulData = 0;

        // An empty string is read as a balance of 0.
        if (strData.Length != 0)
        {
            MemoryStream M = new MemoryStream(Convert.FromBase64String(strData));
            BinaryFormatter bf = new BinaryFormatter();
            ulData = (ulong)bf.Deserialize(M);
        }

        return ulData;
    }

    //캐스팅 필요없는 데이터에 가산시키기
    public void AddData(CurrencyDataType _eType, int _iAdd)
    {
        string strData = GetDataString(_eType);
        ulong ulData = 0;

        if (strData.Length != 0)
        {
            MemoryStream M = new MemoryStream(Convert.FromBase64String(strData));
            BinaryFormatter bf = new BinaryFormatter();
            ulData = (ulong)bf.Deserialize(M);
        }

        ulData += (ulong)_iAdd;
        // The change event fires with the new balance before that balance is encoded and saved.
        DataStringEvent(_eType, ulData);

        //형식변환
        BinaryFormatter bin_tmp = new BinaryFormatter();
        // Re-encodes the new balance the same way it was read; SetDataString then stores it in the
        // field and writes it through LocalDataManager.
        MemoryStream M_tmp = new MemoryStream();
        bin_tmp.Serialize(M_tmp, ulData);

        //정리
        SetDataString(_eType, Convert.ToBase64String(M_tmp.GetBuffer()));
    }

    //캐스팅 필요없는 데이터에 차감시키기
    public bool SubData(CurrencyDataType _eType, int _iSub)
    {
        string strData = GetDataString(_eType);
        ulong ulData = 0;

        if (strData.Length != 0)
        {
            MemoryStream M = new MemoryStream(Convert.FromBase64String(strData));
            BinaryFormatter bf = new BinaryFormatter();
            ulData = (ulong)bf.Deserialize(M);
        }

        // A balance below _iSub is left as is, with no event and no save; e.g. 30 minus 50 returns
        // false.
        if (ulData < (ulong)_iSub)
        {
            return false;
        }

        ulData -= (ulong)_iSub;
        DataStringEvent(_eType, ulData);

        //형식변환
        BinaryFormatter bin_tmp = new BinaryFormatter();
        MemoryStream M_tmp = new MemoryStream();
        bin_tmp.Serialize(M_tmp, ulData);

        //정리
        SetDataString(_eType, Convert.ToBase64String(M_tmp.GetBuffer()));

        return true;
    }

    //화폐 정보 적용 (확인)
    public void RefreshCurrencyData()
    {
        // Re-sends every balance to the listeners without changing it, which also runs the Poo
        // threshold check.
        DataStringEvent(CurrencyDataType.SunSeed, GetData(CurrencyDataType.SunSeed));
        DataStringEvent(CurrencyDataType.Poo, GetData(CurrencyDataType.Poo));
        DataStringEvent(CurrencyDataType.Sprout, GetData(CurrencyDataType.Sprout));
    }

    private string GetDataString(CurrencyDataType _eType)
    {
        switch (_eType)
        {
            case CurrencyDataType.SunSeed:
                return Data_SunSeed;
            case CurrencyDataType.Poo:
                return Data_Poo;
            case CurrencyDataType.Sprout:
                return Data_Sprout;
        }

        return string.Empty;
    }

    private void SetDataString(CurrencyDataType _eType, string _strData)
    {
        switch (_eType)
        {
            case CurrencyDataType.SunSeed:
                Data_SunSeed = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_SunSeed_Set(Data_SunSeed);
                break;
            case CurrencyDataType.Poo:
                Data_Poo = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_Poo_Set(Data_Poo);
                break;
            case CurrencyDataType.Sprout:
                Data_Sprout = _strData;
                MonoSingleton<LocalDataManager>.instance.Currency_Sprout_Set(Data_Sprout);
                break;
        }
    }

    /// <summary>
    /// Formats with group separators, e.g. 1234567 as "1,234,567" in a culture that uses commas,
    /// and invokes a handler only if one is attached.
    /// </summary>
    private void DataStringEvent(CurrencyDataType _eType, ulong _uData)
    {
        switch (_eType)
        {
            case CurrencyDataType.SunSeed:
                if (GameData.OnEventChangeCurrency_SunSeed != null)
                {
                    GameData.OnEventChangeCurrency_SunSeed(string.Format("{0:n0}", _uData));
                }
                break;
            case CurrencyDataType.Poo:

                // Once the Poo balance reaches constant_StartFarmmimg while NeedEvent still
                // reports the farming event, the subtitle is shown and SaveEventInfo records the
                // event.
                if (GameData.GetInstance().constant_StartFarmmimg <= (int)_uData && GameData.GetInstance().NeedEvent(EEvent.can_Farmming))
                {
                    MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Farmming);
                    GameData.GetInstance().SaveEventInfo(EEvent.can_Farmming);
                }

                if (GameData.OnEventChangeCurrency_Poo != null)
                {
                    GameData.OnEventChangeCurrency_Poo(string.Format("{0:n0}", _uData));
                }
                break;
            case CurrencyDataType.Sprout:
                if (GameData.OnEventChangeCurrency_Sprout != null)
                {
                    GameData.OnEventChangeCurrency_Sprout(string.Format("{0:n0}", _uData));
                }
                break;
        }
    }
}
