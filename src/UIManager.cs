/*
 * Holds the main screen: currency HUD, menu, bottom-button screens, popups and the cat and spider
 * bothers. Awake hides everything and hooks GameData's HUD actions to the labels, and Start then
 * fills the HUD once. Only one of the farm, quest and stock screens shows at a time. Notice and
 * roulette popups are opened through PopUpMgr with their settings passed as int params.
 */
using System;
using UnityEngine;

/// <summary> HUD, 메뉴, 하단 버튼 화면, 팝업, 튜토리얼 도우미 </summary>
public class UIManager : MonoSingleton<UIManager>
{
    public PopUpMgr PopUpMgr;
    public UI_Tutorial Tutorial;

    [SerializeField] private UILabel txt_SunSeed;
    [SerializeField] private UILabel txt_Poo;
    [SerializeField] private UILabel txt_Sprout;
    [SerializeField] private UILabel txt_Electricity;
    [SerializeField] private GameObject obj_ShareReward;

    // 하단 버튼 (BotButton 순서)
    [SerializeField] private UISprite[] BotBtn = new UISprite[6];
    [SerializeField] private GameObject obj_Menu;
    [SerializeField] private GameObject obj_Farm;
    [SerializeField] private GameObject obj_Quest;
    [SerializeField] private GameObject obj_Stock;
    [SerializeField] private GameObject obj_Stock_Farm;
    [SerializeField] private GameObject obj_Stock_Landmark;

    // 방해꾼
    [SerializeField] private GameObject obj_Cat;
    [SerializeField] private GameObject obj_Spider;

    /// <summary>
    /// Tracks whether the menu is up; only the two menu buttons set it.
    /// </summary>
    public MenuState MenuState { get; private set; }

    private void Awake()
    {
        obj_Menu.SetActive(false);
        // Null matches no screen, so all three screens and both stock panels start hidden.
        ShowScreen(null);
        obj_Cat.SetActive(false);
        obj_Spider.SetActive(false);

        // Assigning replaces any earlier handler, so GameData's HUD updates now go to this
        // object's labels.
        GameData.OnEventChangeCurrency_SunSeed = delegate (string _str) { txt_SunSeed.text = _str; };
        GameData.OnEventChangeCurrency_Poo = delegate (string _str) { txt_Poo.text = _str; };
        GameData.OnEventChangeCurrency_Sprout = delegate (string _str) { txt_Sprout.text = _str; };
        GameData.OnEventChangeElectricity = delegate (string _str) { txt_Electricity.text = _str; };
    }

    private void Start()
    {
        WindowRefresh();
    }

    //===================================================
    // 메뉴, 하단 버튼
    //===================================================
    public void Btn_Menu_Up()
    {
        MenuState = MenuState.OPEN;
        obj_Menu.SetActive(true);
    }

    public void Btn_Menu_Down()
    {
        MenuState = MenuState.CLOSE;
        obj_Menu.SetActive(false);
    }

    public void Btn_Farm() { ShowScreen(obj_Farm); }
    public void Btn_Quest() { ShowScreen(obj_Quest); }
    public void Btn_Stock() { ShowScreen(obj_Stock); }

    public void Btn_Stock_Farm()
    {
        // ShowScreen always hides both stock panels, so the panel must be turned on after it, not
        // before.
        ShowScreen(obj_Stock);
        obj_Stock_Farm.SetActive(true);
    }

    public void Btn_Stock_Landmark()
    {
        ShowScreen(obj_Stock);
        obj_Stock_Landmark.SetActive(true);
    }

    private void ShowScreen(GameObject _screen)
    {
        // Each screen is active only if it is the one passed; for example Btn_Quest shows Quest
        // and hides Farm and Stock.
        obj_Farm.SetActive(obj_Farm == _screen);
        obj_Quest.SetActive(obj_Quest == _screen);
        obj_Stock.SetActive(obj_Stock == _screen);
        obj_Stock_Farm.SetActive(false);
        obj_Stock_Landmark.SetActive(false);
    }

    public Vector3 GetBotBtnWorldPos(BotButton _eBtn)
    {
        // Indexed by the BotButton ordinal; for example stock is 3.
        return BotBtn[(int)_eBtn].transform.position;
    }

    //===================================================
    // 팝업
    //===================================================
    public void TryOpenPopUp(PopUpBtnType _eBtnType, string _title, string _contents, Action _btn1Event = null)
    {
        // The button type goes in as the first param; the texts and the Yes action are set after
        // opening, since Init does not take them.
        UI_PopUp_Notice notice = (UI_PopUp_Notice)PopUpMgr.OpenPopUp(PopUpType.Notice, (int)_eBtnType);
        notice.SetNotice(_title, _contents, _btn1Event);
    }

    public void TryOpenRoulettePopUp(EBuffType _eType)
    {
        // The buff type's ordinal is the only param: Food is 0 and Water is 1.
        PopUpMgr.OpenPopUp(PopUpType.Roulette, (int)_eType);
    }

    //===================================================
    // 방해꾼
    //===================================================
    public void TryCreateCatBothering()
    {
        // If this bother is already shown, nothing changes.
        if (false == obj_Cat.activeSelf)
            obj_Cat.SetActive(true);
    }

    public void TryCreateSpiderBothering()
    {
        if (false == obj_Spider.activeSelf)
            obj_Spider.SetActive(true);
    }

    //===================================================
    // 새로고침
    //===================================================
    // 언어 변경 후 HUD 다시 표시
    public void WindowRefresh()
    {
        // Redraws the currencies, the electricity and the share badge from current data.
        GameData.GetInstance().currencyInfo.RefreshCurrencyData();
        txt_Electricity.text = GameData.GetInstance().Electricity.GetValString();
        CheckShareRewardEffect();
    }

    public void CheckShareRewardEffect()
    {
        // The badge shows while today's share reward is unclaimed.
        obj_ShareReward.SetActive(MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward());
    }
}
