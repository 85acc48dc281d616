/*
 * Runs game-level actions that reach outside the scene: subtitle events, rewarded ads, sharing,
 * notifications, cloud save and store restore. Most calls hand the work to a service and react in
 * a callback. Sharing pays a daily SunSeed reward through GameData and stamps the day in
 * LocalDataManager, and cloud save uploads LocalDataManager's key dump.
 */
using System;
using UnityEngine;

/// <summary> 게임 진행 (자막 이벤트, 광고, 공유, 알림, 클라우드, 스토어) </summary>
public class GameManager : MonoSingleton<GameManager>
{
    // 하루 한 번 공유 보상 (해씨)
    private int m_ShareReward = 10;

    // 배너 제거 상품을 샀는지
    public bool NoBanner
    {
        get { return InAppStore.Bought; }
    }

    //===================================================
    // 자막 이벤트
    //===================================================
    public EventSubtitle SubtitleEvent(EventSubtitle.EventOther _eType, Action _action = null)
    {
        // Both overloads build the same object and differ only in what Init receives.
        EventSubtitle subtitle = CreateSubtitle();
        subtitle.Init(_eType, _action);
        return subtitle;
    }

    public EventSubtitle SubtitleEvent(GDE_Mouse_Type _eType, Action _action = null)
    {
        EventSubtitle subtitle = CreateSubtitle();
        subtitle.Init(_eType, _action);
        return subtitle;
    }

    private EventSubtitle CreateSubtitle()
    {
        // EventSubtitle must have made the Subtitle_Bg, EventMenuIcon and EventTextureIcon
        // children by the time AddComponent returns, since each Find result is used without a null
        // check.
        EventSubtitle subtitle = new GameObject("EventSubtitle").AddComponent<EventSubtitle>();
        // 프리팹처럼 : 배경에 알파 트윈, 가리키는 아이콘은 숨김
        subtitle.transform.Find("Subtitle_Bg").gameObject.AddComponent<TweenAlpha>();
        subtitle.transform.Find("EventMenuIcon").gameObject.SetActive(false);
        subtitle.transform.Find("EventTextureIcon").gameObject.SetActive(false);
        return subtitle;
    }

    //===================================================
    // 광고, 공유
    //===================================================
    public void RequestAD(Action<bool> _onResult)
    {
        RewardedAd.Show(_onResult);
    }

    public void Share()
    {
        NativeShare.Share(delegate (bool _bShared)
        {
            // Pays only when the share went through and the saved share day is not today's game
            // date; the stamp uses game time, so the same clock decides the next check.
            if (_bShared && MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward())
            {
                GameData.GetInstance().AddData(CurrencyDataType.SunSeed, m_ShareReward);
                MonoSingleton<LocalDataManager>.instance.ShareRewardDay_Set(MonoSingleton<TimeManager>.instance.GetRealTime);
            }
        });
    }

    //===================================================
    // 알림, 클라우드, 스토어
    //===================================================
    public void LocalPushSetting()
    {
        // With notifications off (option 2 at 0 or below), every scheduled notification is
        // cancelled; turning them on schedules nothing here.
        if (0 >= GameData.GetInstance().OptionInfo[2])
            LocalNotification.CancelAll();
    }

    public void CloudSaveProcess(Action _onComplete)
    {
        // Uploads every listed saved key as key=value lines.
        CloudSave.Save(MonoSingleton<LocalDataManager>.instance.GetCloudData(), _onComplete);
    }

    public void Restore()
    {
        InAppStore.Restore(delegate (bool _bBought)
        {
            // Only logs the outcome; NoBanner reads the store's flag directly.
            Debug.LogFormat("Restore : {0}", _bBought ? "bought" : "nothing bought");
        });
    }
}
