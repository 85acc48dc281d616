/*
 * The harvest popup adds nothing of its own: both buttons run the base handler and then close.
 */
using UnityEngine;

public class UI_PopUp_Harvest : PopUp
{
	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Harvest;
		base.InitDetail();
	}

	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		End();
	}
}
