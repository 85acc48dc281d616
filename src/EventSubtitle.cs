/*
 * Plays one scripted dialogue scene over the game UI, then removes itself. The caller picks the
 * scene with one of the two Init overloads, either an EventOther value or a mouse type, and passes
 * a finish callback. Start sizes the text box and launches StartEvent, which sends control to the
 * matching script. Each script sets faces and speakers on Subtitle_Char, types its lines through
 * SubTitle, and waits on the two click flags that the public click handlers set. Every path,
 * whether the script finishes or the player skips, ends in End: post-processing, then the callback
 * once, then Destroy.
 */
using System;
using System.Collections;
using UnityEngine;

public class EventSubtitle : MonoBehaviour
{
    #region UI components,variables
    /// <summary>
    /// Portrait widget. Scripts call Init once per scene, then ChangeTuiFace, ChangeTalkChar and
    /// ChangeOtherTexture between lines to change expressions and speakers.
    /// </summary>
    [SerializeField]
    private EventSubtitle_Char Subtitle_Char;
    /// <summary>
    /// Label that SubTitle rewrites each typing step. Scripts hide and show it together with
    /// Subtitle_Char around icon steps.
    /// </summary>
    [SerializeField]
    private UILabel Subtitle_Text;
    /// <summary>
    /// Background sprite whose TweenAlpha component BgAlpha drives. Event_Tui also writes its alpha
    /// directly before fading.
    /// </summary>
    [SerializeField]
    private UISprite Subtitle_Bg;
    /// <summary>
    /// Highlight icon for the steps that need a click. Each use sets a sprite, resizes it, places
    /// it and then waits on m_bIconClick.
    /// </summary>
    [SerializeField]
    private UISprite EventMenuIcon;
    /// <summary>
    /// Texture icon used only by Event_Bowl for its click step. It does not use EventMenuIcon.
    /// </summary>
    [SerializeField]
    private UITexture EventTextureIcon;
    /// <summary>
    /// Skip button. Start moves it, and OnEvent_Skip hides it before ending the scene.
    /// </summary>
    [SerializeField]
    private GameObject obj_Skip;
    /// <summary>
    /// Text box frame that Start resizes to the screen aspect.
    /// </summary>
    [SerializeField]
    private UISprite TextBoxBG;
    /// <summary>
    /// Prompt shown only while SubTitle has finished typing a line and is waiting for the click
    /// that advances it.
    /// </summary>
    [SerializeField]
    private GameObject Next;
    #endregion

    #region event type
    /// <summary>
    /// StartOtherEvent maps each non-None value to one script, and None selects no script.
    /// EventPostProcess adds extra work for LevelUp_Wheel, LevelUp_Tui and Make_Friends.
    /// </summary>
    public enum EventOther
    {
        None,
        BuyPowerStation,
        BuyFarm,
        BuyLandmark,
        Farmming,
        Arbeit,
        Bowl,
        LevelUp_Wheel,
        Cat_Appear,
        LevelUp_Tui,
        Costume,
        Make_Friends,
        Spider_Appear
    }

    /// <summary>
    /// Scene chosen by Init(EventOther, ...). While it is not None, StartEvent runs this scene and
    /// ignores MouseEvent.
    /// </summary>
    private EventOther OtherEvent = EventOther.None;
    #endregion

    /// <summary>
    /// Callback from Init. It is invoked at most once per instance, because OnFinish clears it
    /// after the call.
    /// </summary>
    private Action OnEventEnd = null;

    /// <summary>
    /// Init has to be called before this runs. StartCoroutine runs StartEvent up to its first yield
    /// straight away, so the scene choice is read here.
    /// </summary>
    private void Start()
    {
        int _nHeight = 213;
        // Scales the 1280 reference by the screen aspect ratio. On a 1920x1080 screen, 1280 / 1080
        // gives about 1.185, and times 1920 that is about 2275.56, which the int cast truncates to
        // 2275.
        int _nWidth = (int)((1280.0f / Screen.height) * Screen.width);
        TextBoxBG.SetDimensions(_nWidth, _nHeight);

        // When NoBanner is false, the skip button is lowered by 200 local units from its placed
        // position.
        if (MonoSingleton<GameManager>.instance.NoBanner == false)
        {
            Vector3 pos = obj_Skip.transform.localPosition;
            pos.y -= 200f;
            obj_Skip.transform.localPosition = pos;
        }
        StartCoroutine(StartEvent());

        // Hides the advance prompt at startup. SubTitle shows it again only after the first line
        // has been typed in full.
        Next.SetActive(false);
    }

    #region event skip
    /// <summary>
    /// The waits are cached instances that every yield reuses. WaitChar is both the 0.05 s delay
    /// per typed character and the polling interval while SubTitle waits for a click.
    /// </summary>
    WaitForSeconds WaitChar = new WaitForSeconds(0.05f);
    WaitForSeconds WaitShort = new WaitForSeconds(0.5f);
    WaitForSeconds WaitOneSec = new WaitForSeconds(1.0f);
    /// <summary>
    /// Ends the scene at once, from whatever step it has reached. The button sound plays first, and
    /// the button is hidden so it cannot be pressed again.
    /// </summary>
    public void OnEvent_Skip()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        obj_Skip.SetActive(false);
        // Stops StartEvent and the script it is running, so no later line, icon wait or UI call in
        // that script happens. Popups or menus already opened by the script stay as they are.
        StopAllCoroutines();
        // Event_Tui holds Tui's animation until its last line; a skip releases it here instead.
        var tui = MonoSingleton<MouseManager>.instance.GetMouseObj(GDE_Mouse_Type.GDE_Mouse_Tui);
        // MouseEvent stays GDE_Wheel unless the mouse Init overload was used, so this release
        // happens only for the Tui mouse scene.
        if (GDE_Mouse_Type.GDE_Mouse_Tui == MouseEvent && null != tui)
            tui.HoldAnimation(false);
        // Goes through the same End as a finished scene. Post-processing and the callback
        // therefore still run after a skip.
        End();
    }
    #endregion

    #region terminate tutorial
    /// <summary>
    /// Overwrites any earlier callback, so if both Init overloads are called, only the last
    /// callback passed is kept.
    /// </summary>
    private void SetFinishEvent(Action _action)
    {
        OnEventEnd = _action;
    }

    /// <summary>
    /// Invokes the stored callback if there is one, then clears it, so a second call does nothing.
    /// A null callback is allowed and is simply skipped.
    /// </summary>
    private void OnFinish()
    {
        if (null != OnEventEnd)
            OnEventEnd();
        OnEventEnd = null;
    }
    #endregion

    /// <summary>
    /// Selects a non-mouse scene. MouseEvent keeps its GDE_Wheel default, so StartEvent runs the
    /// script for _eType, or runs nothing for None.
    /// </summary>
    public void Init(EventOther _eType, Action _action)
    {
        OtherEvent = _eType;
        SetFinishEvent(_action);
    }

    /// <summary>
    /// Shared with OnSubtitleClickEvent. A single click either finishes the typing at once or, once
    /// the text is complete, advances past the line.
    /// </summary>
    bool m_bClick;
    /// <summary>
    /// Typewriter effect. Each step shows one more character and waits 0.05 s, and a click shows
    /// the rest at once. With "Hi!", the label reads "H", "Hi", "Hi!". If a click lands after "H",
    /// the next step jumps i to 3, shows "Hi!", clears the flag, and the loop's ++i (to 4) ends it.
    /// </summary>
    public IEnumerator SubTitle(string _strContents)
    {
        string showText = string.Empty;

        // Throws away any click made during the pause before this line, so it can neither skip the
        // typing nor advance the line.
        m_bClick = false;

        for (int i = 0; i < _strContents.Length; ++i)
        {
            if (m_bClick)
            {
                // Setting i to the length both makes Substring return the whole text and makes the
                // loop exit after this final display.
                i = _strContents.Length;
                showText = _strContents.Substring(0, i);
                // Clearing the flag here means the click that completed the text does not also
                // count as the click that advances.
                m_bClick = false;
            }
            else
            {
                showText = _strContents.Substring(0, i + 1);
            }

            Subtitle_Text.text = showText;
            yield return WaitChar;
        }

        // An empty string skips the loop, so the prompt shows at once and the method waits only
        // for the advance click.
        Next.SetActive(true);

        // Polls every 0.05 s rather than every frame. The flag stays true after this returns,
        // until the next SubTitle clears it.
        while (false == m_bClick)
            yield return WaitChar;

        Next.SetActive(false);
    }

    /// <summary>
    /// The non-mouse scene takes priority. A mouse scene runs only when MouseEvent was changed from
    /// its GDE_Wheel default. With neither set, the object ends after one frame and invokes
    /// whatever callback it holds.
    /// </summary>
    public IEnumerator StartEvent()
    {
        if (EventOther.None != OtherEvent)
            yield return StartOtherEvent();
        else if (GDE_Mouse_Type.GDE_Wheel != MouseEvent)
            yield return StartMouseEvent();

        // One frame passes between the end of the script and End.
        yield return null;
        End();
    }

    /// <summary>
    /// Runs the selected script to completion inside this coroutine. None and any unlisted value
    /// fall through to a single frame.
    /// </summary>
    public IEnumerator StartOtherEvent() // Farming, Arbeit, ...
    {
        switch (OtherEvent)
        {
            case EventOther.Farmming: yield return Event_Farmming(); break;
            case EventOther.Arbeit: yield return Event_Arbeit(); break;
            case EventOther.BuyPowerStation: yield return Event_Buy_PowerStation(); break;
            case EventOther.BuyFarm: yield return Event_Buy_Farm(); break;
            case EventOther.BuyLandmark: yield return Event_Buy_Landmark(); break;
            case EventOther.Bowl: yield return Event_Bowl(); break;
            case EventOther.LevelUp_Wheel: yield return Event_LevelUp_Wheel(); break;
            case EventOther.Cat_Appear: yield return Event_Cat_Appear(); break;
            case EventOther.LevelUp_Tui: yield return Event_LevelUp_Tui(); break;
            case EventOther.Costume: yield return Event_Costume(); break;
            case EventOther.Make_Friends: yield return Event_Make_Friends(); break;
            case EventOther.Spider_Appear: yield return Event_Spider_Appear(); break;
        }

        yield return null;
    }

    /// <summary>
    /// Feeding scene. Two lines, then a click on the texture icon opens the roulette popup, two
    /// more lines, the popup's tutorial starts, a four-second pause with the overlay faded out, and
    /// two closing lines.
    /// </summary>
    public IEnumerator Event_Bowl()
    {
        // Closes the menu if it is open before the dialogue starts. The building scenes below do
        // the same, while the level-up, costume and friends scenes open it instead.
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }
        // Fades the dim background from transparent to half alpha over the scene.
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Feeding_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Feeding_1"));
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventTextureIcon.gameObject.SetActive(true);
        // Clears any stale icon click before the icon appears. The wait after it needs a fresh
        // click that arrives after this frame.
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventTextureIcon.gameObject.SetActive(false);
        // Opens the roulette only if it is not already showing, so clicking the icon never stacks
        // a second roulette popup.
        if (false == MonoSingleton<UIManager>.instance.PopUpMgr.IsOnPopUp(PopUpType.Roulette))
            MonoSingleton<UIManager>.instance.TryOpenRoulettePopUp(EBuffType.Food);

        yield return null;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        yield return SubTitle(Localization.Get("Event_Feeding_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Feeding_3"));
        yield return WaitOneSec;

        // Uses the first open popup whose Type is Roulette, casting it to UI_PopUp_Roulette. If
        // the player has closed it by now, no tutorial starts and the script goes on.
        for (int i = 0; i < MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp.Count; ++i)
        {
            if (PopUpType.Roulette == MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp[i].Type)
            {
                ((UI_PopUp_Roulette)MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp[i]).TutorialStart();
                break;
            }
        }

        // Fades the background back to transparent and hides the dialogue for four seconds while
        // the roulette tutorial takes over, then fades back in for the last lines.
        BgAlpha(0.5f, 0f);

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        yield return WaitOneSec;
        yield return WaitOneSec;
        yield return WaitOneSec;
        yield return WaitOneSec;

        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        yield return SubTitle(Localization.Get("Event_Feeding_4"));
        yield return WaitOneSec;

        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Feeding_5"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Farm tutorial. Tops up sprouts, then three lines, a click on an icon over the farm button, a
    /// two-second pause after the farm opens, and seven more lines.
    /// </summary>
    public IEnumerator Event_Farmming()
    {
        // Adds one Sprout only when the stored Sprout amount compares Low against 1. Otherwise the
        // currency is left alone.
        if (ECompareType.Low == GameData.GetInstance().CompareWithCurrencyData(CurrencyDataType.Sprout, 1))
            GameData.GetInstance().AddData(CurrencyDataType.Sprout, 1);
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();            
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Tutorial_Farm_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Tutorial_Farm_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Tutorial_Farm_2"));
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        // The sprite name has to be set before MakePixelPerfect, which sizes the widget to
        // whatever sprite is current. The icon is then moved to the world position of the farm
        // bottom button.
        EventMenuIcon.spriteName = "Icon_Farm";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.farm);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        // The script itself opens the farm once the icon is clicked, so the icon click stands for
        // pressing that button.
        MonoSingleton<UIManager>.instance.Btn_Farm();
        yield return WaitOneSec;
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        yield return SubTitle(Localization.Get("Tutorial_Farm_3"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Tutorial_Farm_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Tutorial_Farm_5"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Tutorial_Farm_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Tutorial_Farm_7"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Tutorial_Farm_8"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Tutorial_Farm_9"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Part-time work scene. Four lines, then two icon clicks in a row (menu button, then quest
    /// button), then two closing lines.
    /// </summary>
    public IEnumerator Event_Arbeit()
    {
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Arbeit_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Arbeit_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Arbeit_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Arbeit_3"));
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_EyeClosen";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.menu_up);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Menu_Up();

        // The quest button's position is read one frame after Btn_Menu_Up, not in the same frame
        // as opening the menu.
        yield return null;
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Quest";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.arbeit);
        // Each icon step clears the flag again, so the click that opened the menu cannot also
        // satisfy this second wait.
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Quest();
        yield return null;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Arbeit_4"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Arbeit_5"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Power station scene. Four lines, a click on an icon over the stock button that opens the
    /// stock screen, then two lines.
    /// </summary>
    public IEnumerator Event_Buy_PowerStation()
    {
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Factory_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Factory_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Factory_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Factory_3"));
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Deal";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.stock);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Stock();
        yield return null;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Factory_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Factory_5"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Food farm purchase scene. Three lines, then two chained icon clicks (stock, then the stock
    /// farm entry), then two lines.
    /// </summary>
    public IEnumerator Event_Buy_Farm()
    {
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }
        BgAlpha(0.0f, 0.5f);
    
        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Happy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_FoodFarm_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_FoodFarm_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_FoodFarm_2"));
        yield return WaitOneSec;
        
        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Deal";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.stock);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Stock();
        // The stock farm entry's position is read one frame after Btn_Stock, and the stale click
        // from the first icon is cleared before the wait.
        yield return null;
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_FoodFarm";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.stock_farm);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Stock_Farm();
        yield return null;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_FoodFarm_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_FoodFarm_4"));
        yield return WaitOneSec;        
    }

    /// <summary>
    /// Landmark purchase scene. It follows the food farm flow, but its second click lands on the
    /// stock landmark entry and the scene ends with a single closing line.
    /// </summary>
    public IEnumerator Event_Buy_Landmark()
    {
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Landmark_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Landmark_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Landmark_2"));
        yield return WaitOneSec;

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Deal";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.stock);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Stock();
        yield return null;
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Landmark";
        EventMenuIcon.MakePixelPerfect();
        EventMenuIcon.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos(BotButton.stock_landmark);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        MonoSingleton<UIManager>.instance.Btn_Stock_Landmark();
        yield return null;

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        yield return SubTitle(Localization.Get("Event_Landmark_3"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Wheel level-up scene. It hides the tutorial help image and makes sure the menu is open, then
    /// plays three lines. Its goal text is set afterwards by EventPostProcess.
    /// </summary>
    public IEnumerator Event_LevelUp_Wheel()
    {
        MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpImg(false);
        if (MenuState.CLOSE == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Up();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_LevelUI_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_LevelUI_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_LevelUI_2"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Cat scene. It asks UIManager to create the cat, then plays two lines with a frightened face.
    /// The menu state is left as it is.
    /// </summary>
    public IEnumerator Event_Cat_Appear()
    {
        MonoSingleton<UIManager>.instance.TryCreateCatBothering();
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Fright, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Cat_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Cat_1"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Tui level-up scene. It makes sure the menu is open, then plays three lines. EventPostProcess
    /// then sets the Tui level goal and hides the tap help.
    /// </summary>
    public IEnumerator Event_LevelUp_Tui()
    {
        if (MenuState.CLOSE == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Up();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_TuiLevel_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_TuiLevel_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_TuiLevel_2"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Costume scene. Two lines, then a click on the gacha icon opens a random costume, a pause of
    /// about 4.5 s with the overlay faded out, and two closing lines.
    /// </summary>
    public IEnumerator Event_Costume()
    {
        if (MenuState.CLOSE == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Up();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Costum_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Costum_1"));
        yield return WaitOneSec;
        

        Subtitle_Char.gameObject.SetActive(false);
        Subtitle_Text.gameObject.SetActive(false);
        EventMenuIcon.gameObject.SetActive(true);
        EventMenuIcon.spriteName = "Icon_Gacha";
        EventMenuIcon.MakePixelPerfect();
        // Unlike the other icon steps, this position is a fixed local offset rather than a bottom
        // button position read from UIManager.
        EventMenuIcon.transform.localPosition = new Vector3(280, 47.0f, 0);
        m_bIconClick = false;
        yield return null;
        while (false == m_bIconClick) yield return null;
        EventMenuIcon.gameObject.SetActive(false);
        // Fades the background out before the costume popup opens, then waits one frame plus four
        // 1 s waits and one 0.5 s wait before fading back in.
        BgAlpha(0.5f, 0.0f);
        MonoSingleton<UIManager>.instance.PopUpMgr.OpenRandomCostume();
        yield return null;
        yield return WaitOneSec;
        yield return WaitOneSec;
        yield return WaitOneSec;
        yield return WaitOneSec;
        yield return WaitShort;
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.gameObject.SetActive(true);
        Subtitle_Text.gameObject.SetActive(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Costum_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Costum_3"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Friends scene. It makes sure the menu is open and plays three lines. EventPostProcess then
    /// sets the make-friend goal text.
    /// </summary>
    public IEnumerator Event_Make_Friends()
    {
        if (MenuState.CLOSE == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Up();
        }
        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Happy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Friend_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Friend_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Friend_2"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Spider scene. It asks UIManager to create the spider, closes the menu if it is open, and
    /// plays two lines.
    /// </summary>
    public IEnumerator Event_Spider_Appear()
    {
        MonoSingleton<UIManager>.instance.TryCreateSpiderBothering();
        if (MenuState.OPEN == MonoSingleton<UIManager>.instance.MenuState)
        {
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();
        }

        BgAlpha(0.0f, 0.5f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Fright, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Spider_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Spider_1"));
        yield return WaitOneSec;
    }
 
    #region Mouse Tutorial Function

    #region Start the actual tutorial
    /// <summary>
    /// Selects a mouse scene. If Init(EventOther, ...) was also called with a non-None value, that
    /// scene still wins in StartEvent.
    /// </summary>
    public void Init(GDE_Mouse_Type _eType, Action _action)
    {
        MouseEvent = _eType;
        SetFinishEvent(_action);
    }

    /// <summary>
    /// GDE_Wheel is the default and means no mouse scene. StartEvent skips StartMouseEvent when the
    /// value is unchanged.
    /// </summary>
    private GDE_Mouse_Type MouseEvent = GDE_Mouse_Type.GDE_Wheel;
    /// <summary>
    /// Runs the mouse script to completion inside this coroutine. Mouse types not listed fall
    /// through to a single frame.
    /// </summary>
    public IEnumerator StartMouseEvent()
    {
        switch (MouseEvent)
        {
            case GDE_Mouse_Type.GDE_Mouse_Tui: yield return Event_Tui(); break;
            case GDE_Mouse_Type.GDE_Mouse_Rui: yield return Event_Rui(); break;
            case GDE_Mouse_Type.GDE_Mouse_Squirrel: yield return Event_Squirrel(); break;
            case GDE_Mouse_Type.GDE_Mouse_GoldenHamster: yield return Event_GoldenHamster(); break;
            case GDE_Mouse_Type.GDE_Mouse_GuineaPig: yield return Event_GuineaPig(); break;
            case GDE_Mouse_Type.GDE_Mouse_Mice: yield return Event_Mice(); break;
            case GDE_Mouse_Type.GDE_Mouse_DwarfHamster: yield return Event_DwarfHamster(); break;
            case GDE_Mouse_Type.GDE_Mouse_Roboroboski: yield return Event_Roboroboski(); break;
            case GDE_Mouse_Type.GDE_Mouse_Hedgehog: yield return Event_Hedgehog(); break;
            case GDE_Mouse_Type.GDE_Mouse_Gerbil: yield return Event_Gerbil(); break;
            case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel: yield return Event_FlyingSquirrel(); break;
            case GDE_Mouse_Type.GDE_Mouse_Rabbit: yield return Event_Rabbit(); break;
            case GDE_Mouse_Type.GDE_Mouse_Rat: yield return Event_Rat(); break;
            case GDE_Mouse_Type.GDE_Mouse_Chinchilla: yield return Event_Chinchilla(); break;
            case GDE_Mouse_Type.GDE_Mouse_Capybara: yield return Event_Capybara(); break;
        }

        yield return null;
    }
    #endregion

    /// <summary>
    /// Tui introduction. Unlike the other mouse scenes, it starts on a fully opaque background and
    /// fades to 0.2 only after the third line.
    /// </summary>
    public IEnumerator Event_Tui()
    {
        Subtitle_Bg.alpha = 1.0f;
        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.None);
        yield return SubTitle(Localization.Get("Event_Tui_0"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Tui_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Tui_2"));
        // Tui's animation is held from the third line until the last line has been dismissed. A
        // skip in between releases it through OnEvent_Skip instead.
        var tui = MonoSingleton<MouseManager>.instance.GetMouseObj(GDE_Mouse_Type.GDE_Mouse_Tui);
        if (null != tui)
            tui.HoldAnimation(true);

        // Fades from fully opaque to 0.2 alpha, matching the level the other mouse scenes fade in
        // to.
        BgAlpha(1.0f, 0.2f);
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Tui_3"));
        yield return WaitOneSec;
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Tui_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Tui_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Tui_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Tui_7"));
        yield return WaitOneSec;

        // The same instance fetched earlier is released, so the hold ends even if the mouse lookup
        // would now return something else.
        if (null != tui)
            tui.HoldAnimation(false);
    }

    /// <summary>
    /// Rui scene. It hides the tutorial help text, fades to 0.2, then alternates lines between Rui
    /// and Tui.
    /// </summary>
    public IEnumerator Event_Rui()
    {
        MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpText(false);
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Rui);
        yield return SubTitle(Localization.Get("Event_Rui_0"));
        yield return WaitOneSec;
        // ChangeTalkChar is called before the line it applies to, and each face change comes right
        // after it, so the new speaker and expression show before typing starts.
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Rui_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Rui_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rui_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Rui_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Rui_5"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Squirrel scene. It fades to 0.2 and alternates speakers over eight lines, and Tui's face
    /// changes on most of Tui's turns.
    /// </summary>
    public IEnumerator Event_Squirrel()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Squirrel);
        yield return SubTitle(Localization.Get("Event_Squirrel_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Squirrel_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Squirrel_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Squirrel_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Squirrel_4"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Squirrel_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Squirrel_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Squirrel_7"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Golden hamster scene. It opens with true as the first Init argument, and ChangeTalkChar then
    /// toggles the speaker between lines.
    /// </summary>
    public IEnumerator Event_GoldenHamster()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Happy, EventSubtitle_Char.Other.GoldenHanster);
        yield return SubTitle(Localization.Get("Event_GoldenHamster_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_GoldenHamster_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_GoldenHamster_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_GoldenHamster_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_GoldenHamster_4"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Guinea pig scene. It opens with the Box texture as the other character.
    /// </summary>
    public IEnumerator Event_GuineaPig()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Fright, EventSubtitle_Char.Other.Box);
        yield return SubTitle(Localization.Get("Event_GuineaPig_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_GuineaPig_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_GuineaPig_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_GuineaPig_3"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_GuineaPig_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_GuineaPig_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        Subtitle_Char.ChangeOtherTexture(EventSubtitle_Char.Other.GuineaPig);
        yield return SubTitle(Localization.Get("Event_GuineaPig_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_GuineaPig_7"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Mice scene. It starts with the Rui texture and switches it to Mice before the second line.
    /// </summary>
    public IEnumerator Event_Mice()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Rui);
        yield return SubTitle(Localization.Get("Event_Mice_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeOtherTexture(EventSubtitle_Char.Other.Mice);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Mice_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Mice_2"));
        yield return WaitOneSec;
        // Two one-second waits here, where other lines use a single one, give a two-second pause
        // before Tui's last line.
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Mice_3"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Dwarf hamster scene. Four alternating lines with a fade to 0.2.
    /// </summary>
    public IEnumerator Event_DwarfHamster()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.DwarfHanster);
        yield return SubTitle(Localization.Get("Event_DwarfHamster_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_DwarfHamster_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_DwarfHamster_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_DwarfHamster_3"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Roboroboski scene. It starts with the Bag texture and swaps it for Roboroboski before the
    /// third line.
    /// </summary>
    public IEnumerator Event_Roboroboski()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Bag);
        yield return SubTitle(Localization.Get("Event_Roboroboski_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Roboroboski_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        Subtitle_Char.ChangeOtherTexture(EventSubtitle_Char.Other.Roboroboski);
        yield return SubTitle(Localization.Get("Event_Roboroboski_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Roboroboski_3"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Roboroboski_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Roboroboski_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Roboroboski_6"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Hedgehog scene. It opens with Tui frightened and alternates speakers over nine lines.
    /// </summary>
    public IEnumerator Event_Hedgehog()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Fright, EventSubtitle_Char.Other.Hedgehog);
        yield return SubTitle(Localization.Get("Event_Hedgehog_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Hedgehog_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Hedgehog_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Hedgehog_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Hedgehog_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Hedgehog_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Hedgehog_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Hedgehog_7"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Hedgehog_8"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Gerbil scene. Five lines, with Tui shy at first and happy at the end.
    /// </summary>
    public IEnumerator Event_Gerbil()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Shy, EventSubtitle_Char.Other.Gerbil);
        yield return SubTitle(Localization.Get("Event_Gerbil_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Gerbil_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Gerbil_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Gerbil_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Gerbil_4"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Flying squirrel scene. Eight alternating lines, with Tui frightened early and happy near the
    /// end.
    /// </summary>
    public IEnumerator Event_FlyingSquirrel()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.FlyingSquirrel);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_2"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_6"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_FlyingSquirrel_7"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Rabbit scene. Seven alternating lines, opening with true as the first Init argument.
    /// </summary>
    public IEnumerator Event_Rabbit()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Rabbit);
        yield return SubTitle(Localization.Get("Event_Rabbit_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rabbit_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Rabbit_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rabbit_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Rabbit_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rabbit_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Rabbit_6"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Rat scene. Seven lines, opening with true as the first Init argument and Tui happy.
    /// </summary>
    public IEnumerator Event_Rat()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Happy, EventSubtitle_Char.Other.Rat);
        yield return SubTitle(Localization.Get("Event_Rat_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rat_1"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Rat_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Shy);
        yield return SubTitle(Localization.Get("Event_Rat_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Rat_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Rat_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Rat_6"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Chinchilla scene. Seven alternating lines with a fade to 0.2.
    /// </summary>
    public IEnumerator Event_Chinchilla()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(false, EventSubtitle_Char.Tui.Normal, EventSubtitle_Char.Other.Chinchilla);
        yield return SubTitle(Localization.Get("Event_Chinchilla_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Chinchilla_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Chinchilla_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Chinchilla_3"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Chinchilla_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        yield return SubTitle(Localization.Get("Event_Chinchilla_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Happy);
        yield return SubTitle(Localization.Get("Event_Chinchilla_6"));
        yield return WaitOneSec;
    }

    /// <summary>
    /// Capybara scene. Seven lines, opening with true as the first Init argument and Tui
    /// frightened.
    /// </summary>
    public IEnumerator Event_Capybara()
    {
        BgAlpha(0.0f, 0.2f);

        Subtitle_Char.Init(true, EventSubtitle_Char.Tui.Fright, EventSubtitle_Char.Other.Capybara);
        yield return SubTitle(Localization.Get("Event_Capybara_0"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Capybara_1"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Capybara_2"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        yield return SubTitle(Localization.Get("Event_Capybara_3"));
        yield return WaitOneSec;
        yield return SubTitle(Localization.Get("Event_Capybara_4"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(true);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Fright);
        yield return SubTitle(Localization.Get("Event_Capybara_5"));
        yield return WaitOneSec;
        Subtitle_Char.ChangeTalkChar(false);
        Subtitle_Char.ChangeTuiFace(EventSubtitle_Char.Tui.Normal);
        yield return SubTitle(Localization.Get("Event_Capybara_6"));
        yield return WaitOneSec;
    }
    #endregion

    #region subtitle click Event
    /// <summary>
    /// Only sets the flag. SubTitle decides whether the click finishes typing or advances, and it
    /// discards clicks that arrive between lines.
    /// </summary>
    public void OnSubtitleClickEvent()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        m_bClick = true;
    }

    /// <summary>
    /// Set by OnIconClickEvent. Each icon step clears it before waiting, so only clicks made during
    /// that step count.
    /// </summary>
    bool m_bIconClick;
    public void OnIconClickEvent()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        m_bIconClick = true;
    }
    #endregion

    /// <summary>
    /// Cached the first time BgAlpha needs it and reused after that.
    /// </summary>
    TweenAlpha TweenBGAlpha;
    /// <summary>
    /// Restarts the background alpha tween from _from to _to. From and to are set before
    /// ResetToBeginning so the reset starts from the new value, even if an earlier fade is still
    /// running.
    /// </summary>
    private void BgAlpha(float _from, float _to)
    {
        if (null == TweenBGAlpha)
            TweenBGAlpha = Subtitle_Bg.gameObject.GetComponent<TweenAlpha>();

        TweenBGAlpha.from = _from;
        TweenBGAlpha.to = _to;
        TweenBGAlpha.ResetToBeginning();
        TweenBGAlpha.PlayForward();
    }

    /// <summary>
    /// Order matters. Post-processing and the callback run before Destroy, and Destroy takes effect
    /// only after the current frame, so the callback still sees this object.
    /// </summary>
    private void End()
    {
        EventPostProcess();

        OnFinish();
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Sets the tutorial goal for the three scenes that lead into one, on both the finished and the
    /// skipped path. Each other scene changes nothing here.
    /// </summary>
    private void EventPostProcess()
    {
        if (EventSubtitle.EventOther.LevelUp_Wheel == OtherEvent)
        {
            // The Condition_Goal template is filled with the localized wheel name (index 0) and
            // the required wheel level, and the tap help is shown.
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpText(string.Format(Localization.Get("Condition_Goal"), Localization.Get(GameDefine.GetMouseName(GDE_Mouse_Type.GDE_Wheel, 0)), GameData.GetInstance().constant_Tutorial_Make_Wheel_Lv));
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpTap(true);
        }
        else if (EventSubtitle.EventOther.LevelUp_Tui == OtherEvent)
        {
            // Same template, filled with Tui's localized name and the required Tui level. The tap
            // help is hidden here instead of shown.
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpText(string.Format(Localization.Get("Condition_Goal"), Localization.Get(GameDefine.GetMouseName(GDE_Mouse_Type.GDE_Mouse_Tui, 0)), GameData.GetInstance().constant_Tutorial_Make_Tui_Lv));
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpTap(false);
        }
        else if (EventSubtitle.EventOther.Make_Friends == OtherEvent)
        {
            // Uses a fixed localized goal with no parameters, and leaves the tap help as it is.
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpText(Localization.Get("Condition_Make_Friend"));
        }
    }
}
