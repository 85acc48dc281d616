// Stand-ins for the phone services that the game's plug-ins reach and that cannot be had here:
// rewarded ads, the native share sheet, cloud save, local notifications and the app store. None
// of them is rebuilt; each answers as the plug-in would, on the player loop where it answers later.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Rewarded ads: shows nothing and, a second later, reports the ad watched to the end (a test may
// set Watched to false).
public static class RewardedAd
{
    public static bool Watched = true;

    public static void Show(Action<bool> _onResult)
    {
        Engine.After(1f, delegate { _onResult(Watched); });
    }
}

// Native share: takes the picture of the screen and reports it shared.
public static class NativeShare
{
    public static void Share(Action<bool> _onShared)
    {
        Console.WriteLine("Share: the screen's picture");
        _onShared(true);
    }
}

// Cloud save: keeps the data it is given in CloudSave.txt in the working folder and, after the
// time an upload takes, reports done.
public static class CloudSave
{
    public static void Save(string _data, Action _onDone)
    {
        Engine.After(3f, delegate
        {
            File.WriteAllText("CloudSave.txt", _data);
            _onDone();
        });
    }
}

// Local notifications: keeps what is scheduled, by id.
public static class LocalNotification
{
    public static readonly Dictionary<string, string> Scheduled = new Dictionary<string, string>();

    public static void Schedule(string _id, string _message, int _afterSeconds)
    {
        Scheduled[_id] = string.Format("{0} (in {1} s)", _message, _afterSeconds);
    }

    public static void Cancel(string _id) { Scheduled.Remove(_id); }
    public static void CancelAll() { Scheduled.Clear(); }
}

// App store: nothing was bought. Only a test's own call may set Bought.
public static class InAppStore
{
    public static bool Bought;

    public static void Restore(Action<bool> _onRestored) { _onRestored(Bought); }
}
