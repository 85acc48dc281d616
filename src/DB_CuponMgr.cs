/*
 * Loads the coupon table from Cupon.csv beside the program when it is constructed, keyed by each
 * row's Id. GameData builds one as a field, so the file is read as soon as GameData is first
 * created.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary> 쿠폰 테이블 (Cupon.csv : Id,Name,RewardType,Reward) </summary>
public class DB_CuponMgr
{
    public class Cupon
    {
        public string Name;
        public CurrencyDataType RewardType;
        public int Reward;
    }

    public Dictionary<int, Cupon> DataList = new Dictionary<int, Cupon>();

    public DB_CuponMgr()
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Cupon.csv"));

        // Row 0 is the header, and a later row with the same Id replaces an earlier one. Fields
        // are split on plain commas, and RewardType must be a CurrencyDataType name such as
        // SunSeed.
        for (int i = 1; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            DataList[int.Parse(row[0])] = new Cupon { Name = row[1], RewardType = Enum.Parse<CurrencyDataType>(row[2]), Reward = int.Parse(row[3]) };
        }
    }
}
