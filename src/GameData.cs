/*
 * Holds the game's shared state as a singleton built on first use. The first GetInstance call runs
 * the constructor, which creates LocalDataManager if needed and copies currencies, buffs, options,
 * volume, event flags and electricity from it. Field initializers run first, so the coupon table
 * is read before any of that. Electricity and event flags are written back to LocalDataManager as
 * soon as they change, and static actions, hooked up by UIManager.Awake, pass new display strings
 * to the HUD.
 */
using System;
using System.Collections.Generic;

/// <summary> 게임 데이터. 만들어질 때 저장된 데이터를 불러온다. </summary>
public class GameData
{
    private static GameData instance = null;

    public static GameData GetInstance()
    {
        if (null == instance)
            instance = new GameData();

        return instance;
    }

    //=============== event (HUD) =================
    public static Action<string> OnEventChangeCurrency_SunSeed;
    public static Action<string> OnEventChangeCurrency_Poo;
    public static Action<string> OnEventChangeCurrency_Sprout;
    public static Action<string> OnEventChangeElectricity;

    //=============== constant =================
    public int constant_StartFarmmimg = 50;
    public int constant_Tutorial_Make_Wheel_Lv = 5;
    public int constant_Tutorial_Make_Tui_Lv = 3;
    // 초당 충전되는 전기 기본값
    public ulong constant_ChargePerSecond = 25;

    //=============== data =================
    public CurrencyInfo currencyInfo = new CurrencyInfo();
    public PlayerBuffInfo playerBuffInfo = new PlayerBuffInfo();
    /// <summary>
    /// Index 0 is BGM, 1 is effects and 2 is notifications; a value above 0 means on.
    /// </summary>
    public int[] OptionInfo;
    public float BGM_Volume;
    public BigData Electricity = new BigData();
    public DB_CuponMgr DB_CuponMgr = new DB_CuponMgr();

    /// <summary>
    /// Electricity gained per second, filled from constant_ChargePerSecond in the constructor;
    /// changing the constant afterwards does not change it.
    /// </summary>
    private BigData chargePerSecond = new BigData();
    /// <summary>
    /// Bit flags for the one-time events already seen, one bit per EEvent value.
    /// </summary>
    private int eventInfo;

    private GameData()
    {
        LocalDataManager localData = MonoSingleton<LocalDataManager>.instance;

        currencyInfo.LoadCurrencyInfo();
        playerBuffInfo.LoadBuffInfo();
        OptionInfo = localData.OptionInfo_Get();
        BGM_Volume = localData.BGMVolumeInfo_Get();
        eventInfo = localData.EventInfo_Get();
        Electricity.Init(localData.Electricity_Get());

        chargePerSecond.Add(constant_ChargePerSecond);
    }

    public void AddData(CurrencyDataType _eType, int _iAdd)
    {
        currencyInfo.AddData(_eType, _iAdd);
    }

    // 가진 화폐가 _iValue보다 적은지, 많은지, 같은지
    public ECompareType CompareWithCurrencyData(CurrencyDataType _eType, int _iValue)
    {
        ulong ulData = currencyInfo.GetData(_eType);

        // For example, holding 40 and asking for 50 gives Low, and holding 50 gives Equal.
        if (ulData < (ulong)_iValue)
            return ECompareType.Low;
        if (ulData > (ulong)_iValue)
            return ECompareType.High;
        return ECompareType.Equal;
    }

    // 한 번만 보는 이벤트
    public bool NeedEvent(EEvent _eEvent)
    {
        // can_Farmming is 0, so this tests bit 1 << 0; the result stays true until SaveEventInfo
        // sets that bit.
        return 0 == (eventInfo & (1 << (int)_eEvent));
    }

    public void SaveEventInfo(EEvent _eEvent)
    {
        eventInfo |= 1 << (int)_eEvent;
        MonoSingleton<LocalDataManager>.instance.EventInfo_Set(eventInfo);
    }

    // _seconds 동안 충전되는 전기
    public List<ulong> ChargingValue_LuckyBag(uint _seconds)
    {
        BigData charge = new BigData();
        // For 60 seconds this gives 25 × 60 = 1500 electricity.
        charge.Mul(chargePerSecond.GetData(), _seconds);
        return charge.GetData();
    }

    // 전기 받기
    public void MoneySellStock(List<ulong> _data)
    {
        // Adds the amount, saves the new total right away, then passes the display string to the
        // HUD if a listener is set.
        Electricity.Add(_data);
        MonoSingleton<LocalDataManager>.instance.Electricity_Set(Electricity.GetData());

        if (OnEventChangeElectricity != null)
            OnEventChangeElectricity(Electricity.GetValString());
    }
}
