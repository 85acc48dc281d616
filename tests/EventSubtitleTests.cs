/*
 * Drives subtitle events through GameManager.SubtitleEvent and advances the loop with Engine.Run.
 * The tests check what is left shown, how often the end callback fired and changes to the wallet.
 * xUnit builds a new instance for every test case, so Scene.New runs first each time and m_Ended
 * starts at zero.
 */
using UnityEngine;
using Xunit;

public class EventSubtitleTests
{
    private int m_Ended;

    public EventSubtitleTests() { Scene.New(); }

    // Taps the line when it is shown whole, and the pointer icon when it stands, until the end.
    private static void PlayToEnd(EventSubtitle _subtitle)
    {
        // The loop stops once the subtitle compares equal to null, which a destroyed object does;
        // 400 half-second steps cap it at 200 seconds of game time.
        for (int i = 0; i < 400 && _subtitle != null; i++)
        {
            Engine.Run(0.5f);
            // Taps go to the line only while Next shows, since a tap during typing only completes
            // the line.
            if (Scene.Shown("EventSubtitle/Next"))
                _subtitle.OnSubtitleClickEvent();
            if (Scene.Shown("EventSubtitle/EventMenuIcon") || Scene.Shown("EventSubtitle/EventTextureIcon"))
                _subtitle.OnIconClickEvent();
        }
        Assert.True(_subtitle == null);
    }

    [Theory]
    [InlineData(EventSubtitle.EventOther.Farmming, "UIManager/obj_Farm")]
    [InlineData(EventSubtitle.EventOther.Arbeit, "UIManager/obj_Quest")]
    [InlineData(EventSubtitle.EventOther.BuyPowerStation, "UIManager/obj_Stock")]
    [InlineData(EventSubtitle.EventOther.BuyFarm, "UIManager/obj_Stock_Farm")]
    [InlineData(EventSubtitle.EventOther.BuyLandmark, "UIManager/obj_Stock_Landmark")]
    [InlineData(EventSubtitle.EventOther.Bowl, "Roulette/TutorialPointer")]
    [InlineData(EventSubtitle.EventOther.Costume, "Costume")]
    [InlineData(EventSubtitle.EventOther.Cat_Appear, "UIManager/obj_Cat")]
    [InlineData(EventSubtitle.EventOther.Spider_Appear, "UIManager/obj_Spider")]
    public void FeatureTutorialPlaysToItsEndAndLeavesWhatItShowed(EventSubtitle.EventOther _eType, string _shown)
    {
        // Checking the target hidden first makes the later Shown assert prove that the tutorial
        // turned it on.
        EventSubtitle subtitle = MonoSingleton<GameManager>.instance.SubtitleEvent(_eType, delegate { m_Ended++; });
        Assert.False(Scene.Shown(_shown));
        PlayToEnd(subtitle);
        Assert.True(Scene.Shown(_shown));
        Assert.Equal(1, m_Ended);
        Assert.False(Scene.Shown("EventSubtitle"));
    }

    [Fact]
    public void TuiIntroductionHoldsTuiWhileTalkingAndReleasesItOnSkip()
    {
        new GameObject("Mouse_Tui").AddComponent<Mouse>();
        // The path exists because AddComponent gives each null serialized field of Mouse a child
        // named after the field.
        UI_SpriteAni animation = GameObject.Find("Mouse_Tui/SpriteAni").GetComponent<UI_SpriteAni>();
        EventSubtitle subtitle = TuiTalkingHeld();
        PlayToEnd(subtitle);
        Assert.True(animation.enabled);
        Assert.Equal(1, m_Ended);

        // The second run ends by skip instead of taps, and must still re-enable the animation and
        // fire the callback.
        TuiTalkingHeld().OnEvent_Skip();
        Assert.True(animation.enabled);
        Assert.Equal(2, m_Ended);
    }

    private EventSubtitle TuiTalkingHeld()
    {
        EventSubtitle subtitle = MonoSingleton<GameManager>.instance.SubtitleEvent(GDE_Mouse_Type.GDE_Mouse_Tui, delegate { m_Ended++; });
        for (int i = 0; i < 3; i++)
        {
            Engine.Run(2f);
            subtitle.OnSubtitleClickEvent();
        }
        Engine.Run(2f);
        Assert.False(GameObject.Find("Mouse_Tui/SpriteAni").GetComponent<UI_SpriteAni>().enabled);
        Assert.Equal("Event_Tui_3", Scene.Text("EventSubtitle/Subtitle_Text"));
        return subtitle;
    }

    [Fact]
    public void TapWhileTypingShowsTheWholeLineWithoutGoingOn()
    {
        EventSubtitle subtitle = MonoSingleton<GameManager>.instance.SubtitleEvent(GDE_Mouse_Type.GDE_Mouse_Rui);
        Engine.Run(0.2f);
        string typed = Scene.Text("EventSubtitle/Subtitle_Text");
        // After 0.2 s, ten frames of 0.02 s, only part of the 11-character line is typed, so the
        // text is a non-empty proper prefix and Next is still hidden.
        Assert.True(typed.Length > 0 && typed.Length < 11 && "Event_Rui_0".StartsWith(typed));
        Assert.False(Scene.Shown("EventSubtitle/Next"));

        // This tap completes the line but does not advance; three seconds later the same line
        // still stands.
        subtitle.OnSubtitleClickEvent();
        Engine.Run(0.2f);
        Assert.Equal("Event_Rui_0", Scene.Text("EventSubtitle/Subtitle_Text"));
        Assert.True(Scene.Shown("EventSubtitle/Next"));
        Engine.Run(3f);
        Assert.Equal("Event_Rui_0", Scene.Text("EventSubtitle/Subtitle_Text"));
        Assert.Equal("Event/Rui", GameObject.Find("EventSubtitle/Subtitle_Char/img_Other").GetComponent<UITexture>().mainTexture.name);
    }

    [Fact]
    public void SkipLeavesTheGoalAndRunsTheCallbackOnce()
    {
        EventSubtitle subtitle = MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.LevelUp_Wheel, delegate { m_Ended++; });
        Engine.Run(1f);
        // The menu is open before the skip, so the skip is tested mid-tutorial.
        Assert.Equal(MenuState.OPEN, MonoSingleton<UIManager>.instance.MenuState);
        subtitle.OnEvent_Skip();
        Engine.Run(5f);

        Assert.Equal(1, m_Ended);
        Assert.True(subtitle == null);
        Assert.Equal("목표: 쳇바퀴 Lv.5", Scene.Text("UIManager/Tutorial/txt_Help"));
        Assert.True(Scene.Shown("UIManager/Tutorial/img_Tap"));
        Assert.False(Scene.Shown("UIManager/Tutorial/img_Help"));
    }

    [Fact]
    public void FarmTutorialGivesASproutOnlyToAPlayerWithNone()
    {
        MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Farmming);
        // One frame is enough for the grant: a player with no sprouts gets 1.
        Engine.Frame();
        Assert.Equal(1UL, Scene.Wallet(CurrencyDataType.Sprout));

        // The first subtitle is removed before the second call; after adding 2 the total stays 3,
        // so no sprout is granted this time.
        Object.Destroy(GameObject.Find("EventSubtitle"));
        GameData.GetInstance().AddData(CurrencyDataType.Sprout, 2);
        MonoSingleton<GameManager>.instance.SubtitleEvent(EventSubtitle.EventOther.Farmming);
        Engine.Frame();
        Assert.Equal(3UL, Scene.Wallet(CurrencyDataType.Sprout));
    }
}
