using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new scene with no saved data; the game's singletons are made anew.
public static class Scene
{
    public static void New()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        RewardedAd.Watched = true;
        LocalNotification.CancelAll();
        Restart();
    }

    // GameData made again from what is saved, as at the next start of the game.
    public static void Restart()
    {
        typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public static string Text(string _path)
    {
        return GameObject.Find(_path).GetComponent<UILabel>().text;
    }

    public static bool Shown(string _path)
    {
        return GameObject.Find(_path) != null;
    }

    public static ulong Wallet(CurrencyDataType _eType)
    {
        return GameData.GetInstance().currencyInfo.GetData(_eType);
    }
}
