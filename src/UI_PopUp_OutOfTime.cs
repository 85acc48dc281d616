/*
 * Shows a reward held as a BigData list that SetReward fills, and pays it through MoneySellStock
 * when No is pressed. An optional rewarded ad multiplies the pending amount by 5 and turns the
 * label yellow.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PopUp_OutOfTime : PopUp {

	[SerializeField]	private UILabel		txt_reward;
	[SerializeField]	private PopUp_Btn	Btn_AD;

	private BigData rewardData = new BigData();

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.OutfoGame;
		base.InitDetail();

		// With no params, Btn_AD's visibility and click event are not set here; otherwise the
		// button shows only when _params[0] is above 0.
		if (0 < _params.Length)
		{
			Btn_AD.gameObject.SetActive(0 < _params[0]);
			Btn_AD.btnEvent = OnEvent_PlayAD;

			Btn_AD.SetString( string.Format(Localization.Get("AD_Button"), 5) );
		}
	}
	/// <summary>
	/// This replaces any earlier reward instead of adding to it.
	/// </summary>
	public void SetReward(List<ulong> data)
	{
		rewardData.Clear();
		rewardData.Add(data);

		txt_reward.text = rewardData.GetValString();
	}

	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		// 보상받기
		GameData.GetInstance().MoneySellStock(rewardData.GetData());

		End();
	}

	public void OnEvent_PlayAD()
	{
		MonoSingleton<GameManager>.instance.RequestAD(ADResult);
		Btn_AD.gameObject.SetActive(false);
	}

	public void ADResult(bool _bReward)
	{
		if (_bReward)
		{
			MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);

			// The factor 5 matches the number in the button label set in InitDetail.
			rewardData.Mul(5);

			txt_reward.text = rewardData.GetValString();
			txt_reward.color = Color.yellow;
		}
		else
		{
			Btn_AD.gameObject.SetActive(true);
		}
	}
}
