using UnityEngine;

/// <summary> 농장 (화분 메뉴, 수확 알림) </summary>
public class FarmManager : MonoSingleton<FarmManager>
{
    [SerializeField] private UILabel txt_PotMenu;

    private const string PUSH_FARM = "Farm";
    // 화분이 자라는 시간
    private const int GROW_SECONDS = 3600;

    private void Awake()
    {
        InitPotMenu();
    }

    public void InitPotMenu()
    {
        txt_PotMenu.text = Localization.Get("Pot_Menu");
    }

    // 농장 알림 다시 예약
    public void RefreshLocalPush()
    {
        LocalNotification.Cancel(PUSH_FARM);

        if (0 < GameData.GetInstance().OptionInfo[2])
            LocalNotification.Schedule(PUSH_FARM, Localization.Get("Push_Farm"), GROW_SECONDS);
    }
}
