/*
 * Opens popups by type and keeps the list of open ones. OpenPopUp maps the type's ordinal to a
 * class and adds that component to a new object named after the type. It then records the popup,
 * plays the popup sound and calls Init with the params; PopUp.End later takes it back out of the
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 팝업 열기와 열린 팝업 목록 </summary>
public class PopUpMgr : MonoBehaviour
{
	// PopUpType 순서
	private static readonly Type[] m_PopUpClass = { typeof(UI_PopUp_Option), typeof(UI_PopUp_OutOfTime), typeof(UI_PopUp_RequestAssessment),
		typeof(UI_PopUp_Camera), typeof(UI_PopUp_Costume), typeof(UI_PopUp_DailyReward), typeof(UI_PopUp_Harvest), typeof(UI_PopUp_LuckyBag),
		typeof(UI_PopUp_Roulette), typeof(UI_PopUp_Notice) };

	public List<PopUp> CurPopUp = new List<PopUp>();

	public bool IsOnPopUp(PopUpType _type)
	{
		return CurPopUp.Exists(delegate (PopUp _popUp) { return _popUp.Type == _type; });
	}

	public PopUp OpenPopUp(PopUpType _type, params int[] _params)
	{
		// For example PopUpType.Camera, ordinal 3, adds UI_PopUp_Camera to an object named Camera.
		PopUp popUp = (PopUp)new GameObject(_type.ToString()).AddComponent(m_PopUpClass[(int)_type]);
		CurPopUp.Add(popUp);

		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
		popUp.Init(_params);

		return popUp;
	}

	public void OpenOption()
	{
		OpenPopUp(PopUpType.Option);
	}

	// 가챠 결과 : 무작위 동물과 코스튬
	public void OpenRandomCostume()
	{
		// The params are 0, 0, an animal from Tui to Capybara and a costume from 0 to 2;
		// Random.Range with ints excludes its upper bound, hence the +1 and the 3.
		OpenPopUp(PopUpType.Costume, 0, 0, UnityEngine.Random.Range((int)GDE_Mouse_Type.GDE_Mouse_Tui, (int)GDE_Mouse_Type.GDE_Mouse_Capybara + 1), UnityEngine.Random.Range(0, 3));
	}
}
