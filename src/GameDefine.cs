/// <summary> 게임 전체에서 쓰는 열거형과 정의 </summary>
public enum ECompareType { Error, Low, High, Equal }

// BigData 단위 (1000 단위마다 한 칸, Capacity = 52)
public enum EBigDataType { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, AA, AB, AC, AD, AE, AF, AG, AH, AI, AJ, AK, AL, AM, AN, AO, AP, AQ, AR, AS, AT, AU, AV, AW, AX, AY, AZ }

/// <summary>
/// Program.Show walks every member of this enum.
/// </summary>
public enum EBuffType { Food, Water }
public enum CurrencyDataType { SunSeed, Poo, Sprout }
/// <summary>
/// Each value is a bit position in GameData's int flags, so values must stay within 0 to 31.
/// </summary>
public enum EEvent { can_Farmming }
public enum ELanguage { Korean, English, Japanese, SimplifiedChinese, TraditionalChinese }
public enum MenuState { CLOSE, OPEN }
/// <summary>
/// The ordinal indexes UIManager.BotBtn, which has six entries, one per member.
/// </summary>
public enum BotButton { farm, menu_up, arbeit, stock, stock_farm, stock_landmark }
/// <summary>
/// The ordinal indexes PopUpMgr's class table, so these members and that table must stay in the
/// same order.
/// </summary>
public enum PopUpType { Option, OutfoGame, RequestAssessment, Camera, Costume, Daily, Harvest, LuckyBag, Roulette, Notice }
public enum PopUpBtnType { OneBtn, TwoBtn }
/// <summary>
/// The names double as sound resource paths, such as Sound/button.
/// </summary>
public enum Sound_Fx { button, popup, gacha_end, gacha_new }
public enum EMouseAnimation { Mouse_Animation_FloorWalk }

/// <summary>
/// There are sixteen members. The ordinal indexes the saved costume array of length 16, and
/// OpenRandomCostume draws from Tui to Capybara, leaving out GDE_Wheel.
/// </summary>
public enum GDE_Mouse_Type
{
    GDE_Wheel, GDE_Mouse_Tui, GDE_Mouse_Rui, GDE_Mouse_Squirrel, GDE_Mouse_GoldenHamster, GDE_Mouse_GuineaPig,
    GDE_Mouse_Mice, GDE_Mouse_DwarfHamster, GDE_Mouse_Roboroboski, GDE_Mouse_Hedgehog, GDE_Mouse_Gerbil,
    GDE_Mouse_FlyingSquirrel, GDE_Mouse_Rabbit, GDE_Mouse_Rat, GDE_Mouse_Chinchilla, GDE_Mouse_Capybara
}

public enum GDE_Currency_Type { GDE_Currency_SunSeed, GDE_Currency_SunSprout, GDE_Currency_Poo, GDE_Currency_Electricity }

public static class GameDefine
{
    // 화폐 아이콘 스프라이트 이름
    public static string GetCurrencyImg(GDE_Currency_Type _eType)
    {
        // For example GDE_Currency_SunSprout becomes Icon_SunSprout.
        return _eType.ToString().Replace("GDE_Currency_", "Icon_");
    }

    // 동물 + 코스튬의 로컬라이즈 키 (0 : 기본 모습)
    public static string GetMouseName(GDE_Mouse_Type _eType, int _costumeId)
    {
        // GDE_Mouse_Rabbit with costume 2 gives GDE_Mouse_Rabbit_2; costume 0 gives
        // GDE_Mouse_Rabbit.
        return (0 == _costumeId) ? _eType.ToString() : string.Format("{0}_{1}", _eType, _costumeId);
    }
}
