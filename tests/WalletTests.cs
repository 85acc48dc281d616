/*
 * Checks BigData, which stores a value as base-1000 groups with the lowest group first, along with
 * the wallet, buffs, local data and the state machine that the game builds on it. Each test starts
 * from Scene.New. Scene.Restart drops the GameData singleton so that the next GetInstance reloads
 * saved data, which is how these tests check persistence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WalletTests
{
    public WalletTests() { Scene.New(); }

    /// <summary>
    /// Builds a value straight from groups, for example Big(500, 2) is 2,500.
    /// </summary>
    private static BigData Big(params ulong[] _groups)
    {
        var data = new BigData();
        data.Init(new List<ulong>(_groups));
        return data;
    }

    [Fact]
    public void ElectricityIsAddedInThousandsAndShownWithItsUnit()
    {
        BigData data = new BigData();
        data.Add(1500UL);
        data.Add(new List<ulong> { 500, 999 });
        // 1500 splits into {500, 1}. Adding {500, 999} gives {1000, 1000}, which carries to {0, 1,
        // 1}, that is 1,001,000.
        Assert.Equal(new List<ulong> { 0, 1, 1 }, data.GetData());
        // The top group 1 gets unit C, and the group below it, padded to "001", supplies the
        // decimals "00".
        Assert.Equal("1.00C", data.GetValString());
    }

    [Fact]
    public void EveryAddAndMulCarriesAcrossThousands()
    {
        BigData units = Big(999, 999);
        // The second argument is the group the amount is added at. 999,999 + 1 carries twice.
        units.Add(1, 0);
        Assert.Equal(new List<ulong> { 0, 0, 1 }, units.GetData());

        BigData higher = Big(5);
        // A carry past the top group appends new groups.
        higher.Add(1000, 2);
        Assert.Equal(new List<ulong> { 5, 0, 0, 1 }, higher.GetData());

        BigData times = Big(500, 999);
        times.Mul(2);
        // 500*2 = 1000 leaves 0 and carries 1, then 999*2 + 1 = 1999 leaves 999 and carries 1.
        Assert.Equal(new List<ulong> { 0, 999, 1 }, times.GetData());

        BigData charge = new BigData();
        // 25 * 300 = 7500, stored as {500, 7}.
        charge.Mul(new List<ulong> { 25 }, 300);
        Assert.Equal(new List<ulong> { 500, 7 }, charge.GetData());

        BigData half = Big(600, 1);
        // 1,600 * 2.5 = 4,000.
        half.Mul(2.5f);
        Assert.Equal(new List<ulong> { 0, 4 }, half.GetData());

        BigData top = Big(500, 600);
        top.Mul(2f);
        Assert.Equal(new List<ulong> { 0, 201, 1 }, top.GetData());

        BigData large = new BigData();
        large.Add(999999999UL);
        Assert.Equal(new List<ulong> { 999, 999, 999 }, large.GetData());
    }

    [Fact]
    public void SubBorrowsAndRefusesALargerAmount()
    {
        BigData data = Big(500, 2);
        // 2,500 - 1,600 = 900, and the emptied top group is dropped.
        Assert.True(data.Sub(new List<ulong> { 600, 1 }));
        Assert.Equal(new List<ulong> { 900 }, data.GetData());

        BigData million = Big(0, 0, 1);
        Assert.True(million.Sub(new List<ulong> { 1 }));
        // Subtracting 1 from 1,000,000 borrows through the zero group and drops the emptied top
        // group.
        Assert.Equal(new List<ulong> { 999, 999 }, million.GetData());

        BigData gap = Big(1, 0, 1);
        Assert.True(gap.Sub(new List<ulong> { 0, 0, 1 }));
        Assert.Equal("1A", gap.GetValString());

        BigData small = Big(500, 1);
        // A larger amount is refused whether it has more groups or the same count, and the value
        // stays unchanged.
        Assert.False(small.Sub(new List<ulong> { 0, 0, 1 }));
        Assert.False(small.Sub(new List<ulong> { 600, 1 }));
        Assert.Equal(new List<ulong> { 500, 1 }, small.GetData());

        Assert.True(small.Sub(new List<ulong> { 500, 1 }));
        Assert.True(small.IsZero());
    }

    [Fact]
    public void CompareAnswersLowHighOrEqual()
    {
        BigData data = Big(500, 2);
        // More groups count as larger and fewer as smaller. With equal counts the groups are
        // compared from the top down, so 500 against 501 decides.
        Assert.Equal(ECompareType.Low, data.Compare(new List<ulong> { 0, 0, 1 }));
        Assert.Equal(ECompareType.High, data.Compare(new List<ulong> { 999 }));
        Assert.Equal(ECompareType.Low, data.Compare(new List<ulong> { 501, 2 }));
        Assert.Equal(ECompareType.High, data.Compare(new List<ulong> { 999, 1 }));
        Assert.Equal(ECompareType.Equal, data.Compare(new List<ulong> { 500, 2 }));
    }

    [Fact]
    public void ValueStringHasThreeForms()
    {
        Assert.Equal("0", new BigData().GetValString());
        Assert.Equal("42A", Big(42).GetValString());
        // The group below the top, 345, supplies the first two decimals, "34".
        Assert.Equal("12.34C", Big(7, 345, 12).GetValString());
    }

    [Fact]
    public void WalletChangesReachTheHudAndSurviveARestart()
    {
        // The UIManager is created so the HUD label exists to be updated.
        _ = MonoSingleton<UIManager>.instance;
        GameData.GetInstance().AddData(CurrencyDataType.SunSeed, 1200);
        Assert.Equal("1,200", Scene.Text("UIManager/txt_SunSeed"));

        Assert.True(GameData.GetInstance().currencyInfo.SubData(CurrencyDataType.SunSeed, 200));
        // After 200 is spent, 1,000 remain, so 1,001 is refused. Sprout is empty, so 1 is refused.
        Assert.False(GameData.GetInstance().currencyInfo.SubData(CurrencyDataType.SunSeed, 1001));
        Assert.False(GameData.GetInstance().currencyInfo.SubData(CurrencyDataType.Sprout, 1));

        Scene.Restart();
        Assert.Equal(1000UL, Scene.Wallet(CurrencyDataType.SunSeed));
        Assert.Equal(ECompareType.Equal, GameData.GetInstance().CompareWithCurrencyData(CurrencyDataType.SunSeed, 1000));
        Assert.Equal(ECompareType.Low, GameData.GetInstance().CompareWithCurrencyData(CurrencyDataType.Sprout, 1));
    }

    [Fact]
    public void PooReachingTheFarmAmountStartsTheFarmTutorialOnce()
    {
        // One short of constant_StartFarmmimg, no subtitle appears.
        GameData.GetInstance().AddData(CurrencyDataType.Poo, GameData.GetInstance().constant_StartFarmmimg - 1);
        Assert.False(Scene.Shown("EventSubtitle"));

        GameData.GetInstance().AddData(CurrencyDataType.Poo, 1);
        Assert.True(Scene.Shown("EventSubtitle"));
        UnityEngine.Object.Destroy(GameObject.Find("EventSubtitle"));

        // After a restart, adding more poo shows nothing, so the started tutorial was saved.
        Scene.Restart();
        GameData.GetInstance().AddData(CurrencyDataType.Poo, 1);
        Assert.False(Scene.Shown("EventSubtitle"));
    }

    [Fact]
    public void BuffRunsDownWithTheClockAndIsSaved()
    {
        PlayerBuffInfo buffs = GameData.GetInstance().playerBuffInfo;
        Assert.True(buffs.IsDone(EBuffType.Food));

        buffs.UpdateBuff(EBuffType.Food, MonoSingleton<TimeManager>.instance.GetRealTime.AddSeconds(60), 2f, 90f);
        Engine.Run(30f);
        Assert.False(buffs.IsDone(EBuffType.Food));
        Assert.InRange(buffs.GetRemainTime(EBuffType.Food).TotalSeconds, 29.5, 30.5);
        // After 30 of the 60 seconds, about half the time remains.
        Assert.InRange(buffs.GetRemainPercent(EBuffType.Food), 0.49f, 0.51f);
        Assert.True(buffs.IsDone(EBuffType.Water));

        Scene.Restart();
        Assert.Equal(2f, GameData.GetInstance().playerBuffInfo.GetBuffInfo(EBuffType.Food).Multiple);
        // 31 more seconds pass the saved end time.
        Engine.Run(31f);
        Assert.True(GameData.GetInstance().playerBuffInfo.IsDone(EBuffType.Food));
    }

    [Fact]
    public void OptionsLanguageCouponsAndElectricitySurviveARestart()
    {
        LocalDataManager localData = MonoSingleton<LocalDataManager>.instance;
        localData.Language_Set(ELanguage.Japanese);
        localData.OptionInfo_Set(new[] { 0, 1, 0 });
        localData.CuponInfo_Set(new List<string> { "WELCOMETUI" });
        // Adds 3,000 electricity, which is shown as "3.00B".
        GameData.GetInstance().MoneySellStock(new List<ulong> { 0, 3 });

        Scene.Restart();
        var used = new List<string>();
        localData.CuponInfo_Get(ref used);
        Assert.Equal(ELanguage.Japanese, localData.Language_Get());
        Assert.Equal(new[] { 0, 1, 0 }, GameData.GetInstance().OptionInfo);
        Assert.Equal(new List<string> { "WELCOMETUI" }, used);
        Assert.Equal("3.00B", GameData.GetInstance().Electricity.GetValString());
    }

    /// <summary>
    /// Each state logs its callbacks with its name, so the order of calls can be checked.
    /// </summary>
    private class Record : FSMState<List<string>>
    {
        private readonly string m_Name;
        public Record(string _name) { m_Name = _name; }
        public override void Enter(List<string> _log) { _log.Add(m_Name + " enter"); }
        public override void Execute(List<string> _log, float _delta) { _log.Add(m_Name + " execute"); }
        public override void Exit(List<string> _log) { _log.Add(m_Name + " exit"); }
    }

    [Fact]
    public void StateMachineEntersExecutesExitsAndReverts()
    {
        var log = new List<string>();
        var machine = new FiniteStateMachine<List<string>>();
        // Before Configure there is no owner, so ChangeState returns false and this state is never
        // entered.
        Assert.False(machine.ChangeState(new Record("idle")));

        var idle = new Record("idle");
        machine.Configure(log, idle);
        machine.Update(0.1f);
        machine.ChangeState(new Record("walk"));
        machine.RevertToPreviousState();
        machine.Update(0.1f);

        // Configure enters idle and Update runs it. ChangeState exits idle and enters walk. Revert
        // exits walk and enters idle again, and the last Update runs idle.
        Assert.Equal(new[] { "idle enter", "idle execute", "idle exit", "walk enter", "walk exit", "idle enter", "idle execute" }, log);
    }
}
