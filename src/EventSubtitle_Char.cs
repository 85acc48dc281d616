/*
 * Sets up the two faces in a subtitle event. Tui's face is a sprite picked by name, and the
 * partner is a texture loaded from Resources. The speaker is drawn white and the listener gray,
 * and Init applies face, partner and speaker in that order.
 */
using UnityEngine;

/// <summary> 자막 이벤트의 캐릭터 (투이 얼굴은 스프라이트, 상대는 텍스처) </summary>
public class EventSubtitle_Char : MonoBehaviour
{
    public enum Tui { Shy, Normal, Happy, Fright }

    public enum Other
    {
        None, Rui, Squirrel, GoldenHanster, Box, GuineaPig, Mice, DwarfHanster, Bag, Roboroboski,
        Hedgehog, Gerbil, FlyingSquirrel, Rabbit, Rat, Chinchilla, Capybara
    }

    [SerializeField] private UISprite img_Tui;
    [SerializeField] private UITexture img_Other;

    public void Init(bool _bTuiTalk, Tui _eTui, Other _eOther)
    {
        ChangeTuiFace(_eTui);
        ChangeOtherTexture(_eOther);
        ChangeTalkChar(_bTuiTalk);
    }

    public void ChangeTuiFace(Tui _eTui)
    {
        // For example Happy picks the sprite Tui_Happy.
        img_Tui.spriteName = "Tui_" + _eTui;
    }

    // 말하는 쪽은 밝게, 듣는 쪽은 어둡게
    public void ChangeTalkChar(bool _bTuiTalk)
    {
        img_Tui.color = _bTuiTalk ? Color.white : Color.gray;
        img_Other.color = _bTuiTalk ? Color.gray : Color.white;
    }

    // None이면 상대를 숨긴다
    public void ChangeOtherTexture(Other _eOther)
    {
        img_Other.gameObject.SetActive(Other.None != _eOther);
        // Loads Event/ plus the name, such as Event/Rabbit; for None the texture is still set, but
        // the object stays hidden.
        img_Other.mainTexture = Resources.Load<Texture>("Event/" + _eOther);
    }
}
