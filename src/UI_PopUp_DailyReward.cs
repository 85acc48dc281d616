/*
 * Shows the daily reward amount and turns off the daily-reward flag as soon as the popup opens.
 * The amount is credited as SunSeed only when No is pressed; Yes closes without paying.
 */
using UnityEngine;

public class UI_PopUp_DailyReward : PopUp
{
	/// <summary>
	/// This default of 15 is used when InitDetail gets no params.
	/// </summary>
	int reward = 15;

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Daily;
		base.InitDetail();

		if (0 < _params.Length)
			reward = _params[0];

		txtContents.text = reward.ToString();

		// 일일보상 체크 끄기
		MonoSingleton<LocalDataManager>.instance.DailyReward_Set(false);
	}

	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		// 보상 받기
		GameData.GetInstance().AddData(CurrencyDataType.SunSeed, reward);

		End();
	}
}
