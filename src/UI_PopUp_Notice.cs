/*
 * A notice popup with a Check button and an optional No button. The first param picks one or two
 * buttons, and SetNotice fills the texts and the Yes action after opening. Either button plays the
 * click sound and closes the popup, with Yes running its action first.
 */
using System;
using UnityEngine;

/// <summary> 알림 팝업. Params: [0] PopUpBtnType. Yes는 _btn1Event를 부르고 닫고, No는 닫는다. </summary>
public class UI_PopUp_Notice : PopUp
{
	private Action btn1Event = null;

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Notice;
		base.InitDetail();

		btnYes.SetLocalizeString("Check");
		// Only TwoBtn (1) shows No; OneBtn (0) hides it.
		btnNo.gameObject.SetActive(PopUpBtnType.TwoBtn == (PopUpBtnType)_params[0]);
	}

	public void SetNotice(string _title, string _contents, Action _btn1Event)
	{
		txtTitle.text = _title;
		txtContents.text = _contents;
		btn1Event = _btn1Event;
	}

	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		// With no action set, Yes just closes the popup.
		if (null != btn1Event)
			btn1Event();

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		End();
	}
}
