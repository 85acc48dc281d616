/*
 * Drives the game's pop-ups end to end, each test on a fresh scene. The constructor resets state
 * with Scene.New, takes the pop-up manager from the UIManager singleton and runs one frame. Each
 * test then opens a pop-up, presses its buttons by sending messages to named scene objects through
 * Tap, and advances time with Engine.Run wherever the pop-up acts after a delay. It finishes by
 * checking labels, which objects exist, the open pop-up list and saved values such as the wallet.
 * The tests share singletons and saved preferences, and Scene turns off parallel test runs, so
 * they run one at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PopUpTests
{
    private readonly PopUpMgr m_PopUpMgr;

    public PopUpTests()
    {
        Scene.New();
        // Scene.New runs first, so the manager is fetched after the previous test's scene and
        // saved data are cleared.
        m_PopUpMgr = MonoSingleton<UIManager>.instance.PopUpMgr;
        Engine.Frame();
    }

    private static void Tap(string _path, string _method = "OnClick")
    {
        // SendMessage calls the named method on every component of the found object, so OnClick
        // acts as a button press. Other tests pass a method name of the Option panel instead. If
        // nothing is found, Find returns null and this line throws.
        GameObject.Find(_path).SendMessage(_method);
    }

    private static int Count(string _text)
    {
        // Reads the number after the last space, for example "x 7" gives 7. With no space,
        // LastIndexOf returns -1, so the whole label is parsed.
        return int.Parse(_text.Substring(_text.LastIndexOf(' ') + 1));
    }

    // Lucky bags are opened until one holds the currency with this icon.
    private UI_PopUp_LuckyBag OpenBag(string _icon)
    {
        // A bag's currency differs between openings, so up to 200 are tried. Each miss is ended
        // before the next is opened, so only one bag is ever open.
        for (int i = 0; i < 200; i++)
        {
            var bag = (UI_PopUp_LuckyBag)m_PopUpMgr.OpenPopUp(PopUpType.LuckyBag);
            if (GameObject.Find("LuckyBag/imgCurrency").GetComponent<UISprite>().spriteName == _icon)
                return bag;
            bag.End();
        }
        // Fails the test instead of looping forever when no bag in 200 shows the icon.
        throw new InvalidOperationException("no lucky bag with " + _icon);
    }

    [Fact]
    public void LuckyBagPaysOnNoAndNothingOnYes()
    {
        OpenBag("Icon_SunSeed");
        int count = Count(Scene.Text("LuckyBag/txtContents"));
        Assert.InRange(count, 1, 10);
        Tap("LuckyBag/btnNo");
        // The wallet starts at zero after Scene.New, so after btnNo it must equal the shown count
        // exactly.
        Assert.Equal((ulong)count, Scene.Wallet(CurrencyDataType.SunSeed));
        Assert.Empty(m_PopUpMgr.CurPopUp);

        OpenBag("Icon_Poo");
        // btnYes closes the bag without paying anything.
        Tap("LuckyBag/btnYes");
        Assert.Equal(0UL, Scene.Wallet(CurrencyDataType.Poo));
        Assert.False(Scene.Shown("LuckyBag"));
    }

    [Fact]
    public void LuckyBagAdDoublesACountOnceAndElectricityInBigData()
    {
        OpenBag("Icon_SunSprout");
        int count = Count(Scene.Text("LuckyBag/txtContents"));
        Tap("LuckyBag/Btn_AD");
        // The ad button hides at once, and it is still hidden after the reward, so one bag can be
        // doubled only once. The 1.5 seconds let the reward arrive, since RewardedAd.Watched is
        // true after Scene.New.
        Assert.False(Scene.Shown("LuckyBag/Btn_AD"));
        Engine.Run(1.5f);
        Assert.Equal(count * 2, Count(Scene.Text("LuckyBag/txtContents")));
        Assert.False(Scene.Shown("LuckyBag/Btn_AD"));
        Tap("LuckyBag/btnNo");
        Assert.Equal((ulong)(count * 2), Scene.Wallet(CurrencyDataType.Sprout));

        OpenBag("Icon_Electricity");
        Tap("LuckyBag/Btn_AD");
        Engine.Run(1.5f);
        // For electricity the label ends with the same unit string that the BigData wallet reports
        // after paying.
        string shown = Scene.Text("LuckyBag/txtContents");
        Tap("LuckyBag/btnNo");
        string paid = GameData.GetInstance().Electricity.GetValString();
        Assert.EndsWith(" " + paid, shown);
        // twice 25 a second for 1 to 5 minutes
        Assert.Equal(0UL, GameData.GetInstance().Electricity.GetData()[0]);
        // Group 0 holds units and group 1 holds thousands. One minute is 25*60 = 1500, doubled to
        // 3000, which is {0, 3}. Five minutes give 15000, which is {0, 15}.
        Assert.Contains(GameData.GetInstance().Electricity.GetData()[1], new ulong[] { 3, 6, 9, 12, 15 });
    }

    [Fact]
    public void LuckyBagAdButtonComesBackWhenTheAdIsNotWatched()
    {
        // With the ad unwatched, the button must come back after the wait and the contents must
        // stay as they were.
        RewardedAd.Watched = false;
        OpenBag("Icon_Poo");
        string before = Scene.Text("LuckyBag/txtContents");
        Tap("LuckyBag/Btn_AD");
        Engine.Run(1.5f);
        Assert.True(Scene.Shown("LuckyBag/Btn_AD"));
        Assert.Equal(before, Scene.Text("LuckyBag/txtContents"));
    }

    [Fact]
    public void OfflineEarningsAdMultipliesByFiveAndNoPaysIt()
    {
        var popUp = (UI_PopUp_OutOfTime)m_PopUpMgr.OpenPopUp(PopUpType.OutfoGame, 1);
        // Groups {500, 2} show as "2.50B": the top group is followed by the first two digits of
        // the group below it.
        popUp.SetReward(new List<ulong> { 500, 2 });
        Assert.Equal("2.50B", Scene.Text("OutfoGame/txt_reward"));
        Tap("OutfoGame/Btn_AD");
        Engine.Run(1.5f);
        // Five times 2,500 is 12,500, shown as "12.50B".
        Assert.Equal("12.50B", Scene.Text("OutfoGame/txt_reward"));
        Assert.Equal(Color.yellow, GameObject.Find("OutfoGame/txt_reward").GetComponent<UILabel>().color);
        Tap("OutfoGame/btnNo");
        // Electricity starts at zero, so the payment alone sets both the wallet and the HUD label.
        Assert.Equal("12.50B", GameData.GetInstance().Electricity.GetValString());
        Assert.Equal("12.50B", Scene.Text("UIManager/txt_Electricity"));
    }

    [Fact]
    public void DailyRewardPaysFifteenByDefault()
    {
        m_PopUpMgr.OpenPopUp(PopUpType.Daily);
        Assert.Equal("15", Scene.Text("Daily/txtContents"));
        Tap("Daily/btnNo");
        Assert.Equal(15UL, Scene.Wallet(CurrencyDataType.SunSeed));
    }

    [Fact]
    public void CostumeIsWornByTheMouseOrSold()
    {
        // A Mouse named Mouse_Tui must exist for wearing to find it, and one frame lets it start
        // before the pop-up opens.
        Mouse tui = new GameObject("Mouse_Tui").AddComponent<Mouse>();
        Engine.Frame();
        m_PopUpMgr.OpenPopUp(PopUpType.Costume, 1, 0, (int)GDE_Mouse_Type.GDE_Mouse_Tui, 2);
        Assert.True(Scene.Shown("Costume/BoxObj"));
        Assert.False(Scene.Shown("Costume/GachaAniObj"));
        Assert.Equal("입기", Scene.Text("Costume/btnNo/txtLabel"));
        Tap("Costume/btnNo");
        // Wearing moves the mouse to y = 30, switches its sprite to costume 2 of its type and
        // saves that choice.
        Assert.Equal(30f, tui.transform.localPosition.y);
        Assert.StartsWith("GDE_Mouse_Tui_2_", GameObject.Find("Mouse_Tui/SpriteAni/m_Sprite").GetComponent<UISprite>().spriteName);
        Assert.Equal(2, MonoSingleton<LocalDataManager>.instance.Costume_Get(GDE_Mouse_Type.GDE_Mouse_Tui));

        m_PopUpMgr.OpenPopUp(PopUpType.Costume, 1, 1, (int)GDE_Mouse_Type.GDE_Mouse_Rui, 1);
        Tap("Costume/btnNo");
        // With these arguments btnNo sells the costume instead. A Notice becomes the only open
        // pop-up, and the sale pays between 30 and 100 sun seeds.
        Assert.Equal(PopUpType.Notice, Assert.Single(m_PopUpMgr.CurPopUp).Type);
        Assert.Equal("코스튬 판매", Scene.Text("Notice/txtTitle"));
        Assert.InRange(Scene.Wallet(CurrencyDataType.SunSeed), 30UL, 100UL);

        m_PopUpMgr.OpenPopUp(PopUpType.Costume, 0, -1, (int)GDE_Mouse_Type.GDE_Mouse_Rat, 0);
        Assert.True(Scene.Shown("Costume/GachaAniObj"));
        // In the gacha case the pop-up stays open through 1.5 seconds of animation after btnYes.
        Tap("Costume/btnYes");
        Assert.True(Scene.Shown("Costume"));
        Engine.Run(1.5f);
        Assert.False(Scene.Shown("Costume"));
    }

    [Fact]
    public void CameraSharesOnceADayForTheReward()
    {
        // The texture is kept so the test can later check that closing destroys it. Unity's ==
        // reports a destroyed object as null.
        var texture = new Texture2D(10, 10);
        var camera = (UI_PopUp_Camera)m_PopUpMgr.OpenPopUp(PopUpType.Camera);
        camera.ImgLoad(texture);
        Assert.True(Scene.Shown("Camera/ShareReward"));
        Tap("Camera/btnYes");
        Engine.Run(2.5f);
        Assert.Equal(10UL, Scene.Wallet(CurrencyDataType.SunSeed));
        Assert.False(Scene.Shown("Camera/ShareReward"));
        Assert.False(Scene.Shown("UIManager/obj_ShareReward"));

        // A second share in the same day pays nothing more.
        Tap("Camera/btnYes");
        Assert.Equal(10UL, Scene.Wallet(CurrencyDataType.SunSeed));
        Tap("Camera/btnNo");
        Assert.True(texture == null);
        Assert.Empty(m_PopUpMgr.CurPopUp);
    }

    [Fact]
    public void LanguageSwitchLeavesOneOptionPopUpInTheNewLanguage()
    {
        m_PopUpMgr.OpenOption();
        Tap("Option", "SelectLanguage_en");
        // Switching the language leaves exactly one Option pop-up. Its texts, the FarmManager
        // label and the saved language all change to English.
        Assert.Equal(PopUpType.Option, Assert.Single(m_PopUpMgr.CurPopUp).Type);
        Assert.Equal("Enter a coupon code", Scene.Text("Option/txt_Cupon"));
        Assert.Equal("Button1", GameObject.Find("Option/img_Language1").GetComponent<UISprite>().spriteName);
        Assert.Equal("Pots", Scene.Text("FarmManager/txt_PotMenu"));
        Assert.Equal(ELanguage.English, MonoSingleton<LocalDataManager>.instance.Language_Get());
    }

    [Fact]
    public void CouponPaysOnceAndSaysWhenUsedOrWrong()
    {
        m_PopUpMgr.OpenOption();
        // The coupon code is written straight into the label that OnSubmit_Cupon reads.
        GameObject.Find("Option/txt_Cupon").GetComponent<UILabel>().text = "WELCOMETUI";
        Tap("Option", "OnSubmit_Cupon");
        Assert.Equal(50UL, Scene.Wallet(CurrencyDataType.SunSeed));
        Assert.Equal("쿠폰 보상: 해씨 50", Scene.Text("Option/OtherInfo/txtContents"));
        // The input is cleared after a code is used.
        Assert.Equal(string.Empty, Scene.Text("Option/txt_Cupon"));
        Tap("Option/OtherInfo/btnClose");
        Assert.False(Scene.Shown("Option/OtherInfo"));

        GameObject.Find("Option/txt_Cupon").GetComponent<UILabel>().text = "WELCOMETUI";
        Tap("Option", "OnSubmit_Cupon");
        Assert.Equal("이미 사용한 쿠폰이에요.", Scene.Text("Option/OtherInfo/txtContents"));

        // The lower-case code is refused, so matching is case-sensitive, and the wallet stays at
        // 50.
        GameObject.Find("Option/txt_Cupon").GetComponent<UILabel>().text = "welcometui";
        Tap("Option", "OnSubmit_Cupon");
        Assert.Equal("없는 쿠폰이에요.", Scene.Text("Option/OtherInfo/txtContents"));
        Assert.Equal(50UL, Scene.Wallet(CurrencyDataType.SunSeed));
    }

    [Fact]
    public void OptionCannotCloseWhileTheCloudSaveRuns()
    {
        m_PopUpMgr.OpenOption();
        Tap("Option", "Cloud_Save");
        // After 1.1 seconds the save is still running, and btnNo must not close the panel.
        Engine.Run(1.1f);
        Assert.Equal("..", Scene.Text("Option/txt_Save"));
        Tap("Option/btnNo");
        Assert.True(Scene.Shown("Option"));

        Engine.Run(2f);
        Assert.Equal("저장했어요!", Scene.Text("Option/txt_Save"));
        // The success text stays on the panel until it is closed, and the save file holds the
        // currency keys.
        Engine.Run(5f);
        Assert.Equal("저장했어요!", Scene.Text("Option/txt_Save"));
        Assert.Contains("Currency_SunSeed=", System.IO.File.ReadAllText("CloudSave.txt"));
        Tap("Option/btnNo");
        Assert.False(Scene.Shown("Option"));
    }

    [Fact]
    public void SoundAndNotificationSwitchesAreSaved()
    {
        m_PopUpMgr.OpenOption();
        // Each call toggles one switch. One call turns effects and notifications off, and nothing
        // is then scheduled.
        Tap("Option", "SetSound_Effect");
        Tap("Option", "SetNotification_Effect");
        Assert.False(Scene.Shown("Option/img_SoundSelect1"));
        Assert.False(Scene.Shown("Option/img_Noti_Select0"));
        Assert.Empty(LocalNotification.Scheduled);

        // Turning notifications back on schedules the "Farm" notification.
        Tap("Option", "SetNotification_Effect");
        Assert.Contains("Farm", LocalNotification.Scheduled.Keys);
        GameObject.Find("Option/bgmSlider").GetComponent<UISlider>().value = 0.25f;
        Tap("Option", "SetSound_BGM_Volume");

        // Restart reloads GameData from PlayerPrefs, which proves the switches and volume were
        // saved.
        Scene.Restart();
        Assert.Equal(new[] { 1, 0, 1 }, GameData.GetInstance().OptionInfo);
        Assert.Equal(0.25f, GameData.GetInstance().BGM_Volume);
    }

    [Fact]
    public void RatingAndHarvestPromptsClose()
    {
        m_PopUpMgr.OpenPopUp(PopUpType.RequestAssessment);
        Tap("RequestAssessment/btnYes");
        m_PopUpMgr.OpenPopUp(PopUpType.Harvest);
        Tap("Harvest/btnNo");
        Assert.Empty(m_PopUpMgr.CurPopUp);
    }

    [Fact]
    public void RouletteSetsTheBuffOfTheSectorItStopsAt()
    {
        // The multiples of the wheel's six 60-degree sectors, in angle order.
        float[] multiples = { 1.5f, 2.0f, 1.5f, 3.0f, 1.5f, 2.0f };
        MonoSingleton<UIManager>.instance.TryOpenRoulettePopUp(EBuffType.Water);
        Tap("Roulette/btnYes");
        PlayerBuffInfo buffs = GameData.GetInstance().playerBuffInfo;
        BuffData water = buffs.GetBuffInfo(EBuffType.Water);
        Assert.False(buffs.IsDone(EBuffType.Water));
        Assert.True(buffs.IsDone(EBuffType.Food));
        // The sector is Angle / 60 rounded down, for example 200 degrees gives 3.33, so index 3
        // and a multiple of 3.0. Only Water is set, and it lasts 1800 seconds.
        Assert.Equal(multiples[(int)(water.Angle / 60f)], water.Multiple);
        Assert.Equal(1800, water.TotalSeconds);
        Assert.False(Scene.Shown("Roulette"));
    }

    [Fact]
    public void NoticeRunsItsEventOnYesAndShowsOneOrTwoButtons()
    {
        int called = 0;
        // The delegate counts calls, which checks that Yes runs the event exactly once and closes
        // the notice.
        MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, "title", "text", delegate { called++; });
        Assert.Equal("text", Scene.Text("Notice/txtContents"));
        Assert.True(Scene.Shown("Notice/btnNo"));
        Tap("Notice/btnYes");
        Assert.Equal(1, called);
        Assert.Empty(m_PopUpMgr.CurPopUp);

        MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.OneBtn, "title", "text");
        // A one-button notice has no btnNo.
        Assert.False(Scene.Shown("Notice/btnNo"));
        Tap("Notice/btnYes");
        Assert.Empty(m_PopUpMgr.CurPopUp);
    }
}
