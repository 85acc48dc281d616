/*
 * Opens a lucky bag that picks a random currency and amount in InitDetail. The No button pays it
 * out through Reward, and the Yes button closes without paying. A rewarded ad through Btn_AD
 * doubles the pending amount before it is claimed. Electricity is held in rewardData as a BigData,
 * and every other currency is held in curCount.
 */
using UnityEngine;

public class UI_PopUp_LuckyBag : PopUp {

	[SerializeField]	private UISprite imgCurrency;
	[SerializeField]	private PopUp_Btn Btn_AD;

	private GDE_Currency_Type curType = GDE_Currency_Type.GDE_Currency_Electricity;
	private int curCount = 0;
	private BigData rewardData = new BigData();
	private bool playAD = false;

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.LuckyBag;
		base.InitDetail();

		Btn_AD.gameObject.SetActive(true);
		Btn_AD.btnEvent = OnEvent_PlayAD;
		// The 2 in the button label matches the doubling in SetADReward.
		Btn_AD.SetString( string.Format(Localization.Get("AD_Button"), 2) );

		// Odds over 0 to 99: SunSeed for below 10 (10%), SunSprout for 10 to 19 (10%), Poo for 20
		// to 54 (35%) and Electricity for 55 to 99 (45%).
		int ratio = UnityEngine.Random.Range(0, 100);	//0~99

		if (ratio < 10)
		{
			curType = GDE_Currency_Type.GDE_Currency_SunSeed;
			curCount = UnityEngine.Random.Range(1, 11);	//1~10
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
		}
		else if (ratio < 20)
		{
			curType = GDE_Currency_Type.GDE_Currency_SunSprout;
			curCount = UnityEngine.Random.Range(1, 6);	//1~5
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
		}
		else if (ratio < 55)
		{
			curType = GDE_Currency_Type.GDE_Currency_Poo;
			curCount = UnityEngine.Random.Range(10, 36);	//10~35
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
		}
		else
		{
			curType = GDE_Currency_Type.GDE_Currency_Electricity;
			curCount = UnityEngine.Random.Range(1, 6);	//1~5분
			rewardData.Clear();
			// Minutes are turned into seconds before the charging value is computed; for example,
			// 3 gives 180. The result, not curCount, is what gets paid.
			rewardData.Add(GameData.GetInstance().ChargingValue_LuckyBag((uint)curCount * 60));
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), rewardData.GetValString());
		}

		string currImg = GameDefine.GetCurrencyImg(curType);

		if (null != imgCurrency)
		{
			imgCurrency.spriteName = currImg;
			imgCurrency.MakePixelPerfect();
		}
	}
	
	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		//보상주기.
		Reward();

		End();
	}

	/// <summary>
	/// Electricity is paid from rewardData through MoneySellStock. The other three currencies add
	/// curCount to their matching CurrencyDataType.
	/// </summary>
	private void Reward()
	{
		switch (curType)
		{
			case GDE_Currency_Type.GDE_Currency_Poo:
				GameData.GetInstance().AddData(CurrencyDataType.Poo, curCount);
				break;
			case GDE_Currency_Type.GDE_Currency_SunSeed:
				GameData.GetInstance().AddData(CurrencyDataType.SunSeed, curCount);
				break;
			case GDE_Currency_Type.GDE_Currency_SunSprout:
				GameData.GetInstance().AddData(CurrencyDataType.Sprout, curCount);
				break;
			case GDE_Currency_Type.GDE_Currency_Electricity:
				GameData.GetInstance().MoneySellStock(rewardData.GetData());
				break;
		}
	}

	/// <summary>
	/// The button is hidden while the ad runs. It comes back only when the ad gives no reward, so
	/// after a rewarded ad it stays hidden.
	/// </summary>
	public void OnEvent_PlayAD()
	{
		MonoSingleton<GameManager>.instance.RequestAD(ADResult);
		Btn_AD.gameObject.SetActive(false);
	}

	public void ADResult(bool _bReward)
	{
		if (_bReward)
		{
			SetADReward();
		}
		else
		{
			Btn_AD.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// For example, 20 Poo becomes 40. Electricity doubles the BigData in place, so the label is
	/// rebuilt from rewardData.
	/// </summary>
	private void SetADReward()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

		if (curType != GDE_Currency_Type.GDE_Currency_Electricity)
		{
			curCount *= 2;
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), curCount);
		}
		else
		{
			rewardData.Mul(2);
			txtContents.text = string.Format(Localization.Get("LuckyBag_Explain"), Localization.Get(curType.ToString()), rewardData.GetValString());
		}
	}
}
