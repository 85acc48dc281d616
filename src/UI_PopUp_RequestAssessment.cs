/*
 * Asks the player for a rating: Yes opens an outside store link and closes, and No only closes,
 * with both running the base handler first.
 */
using UnityEngine;

public class UI_PopUp_RequestAssessment : PopUp
{
	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.RequestAssessment;
		base.InitDetail();
	}

	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		// 1링크 열고
		Application.OpenURL("http://onelink.to/examplegame");

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		End();
	}
}
