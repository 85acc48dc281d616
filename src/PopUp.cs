/*
 * Base for every popup. PopUpMgr adds the subclass component and calls Init, which wires Yes and
 * No to the virtual handlers and then passes the params to the subclass's InitDetail. The base
 * handlers only play the button sound, and End removes the popup from the open list and destroys
 * it.
 */
using UnityEngine;

/// <summary> 모든 팝업의 기본. PopUpMgr가 Init을 부르고, End로 닫는다. </summary>
public class PopUp : MonoBehaviour
{
	protected PopUpType m_type;
	public PopUpType Type { get { return m_type; } }

	public UILabel		txtTitle;
	public UILabel		txtContents;
	public PopUp_Btn	btnYes;
	public PopUp_Btn	btnNo;

	public void Init(params int[] _params)
	{
		// btnYes and btnNo must be assigned before Init, since their events are set without a
		// check.
		btnYes.btnEvent = OnEvent_Yes;
		btnNo.btnEvent = OnEvent_No;

		InitDetail(_params);
	}

	protected virtual void InitDetail(params int[] _params)
	{
	}

	protected virtual void OnEvent_Yes()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
	}

	public virtual void OnEvent_No()
	{
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
	}

	// 닫기
	public void End()
	{
		MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp.Remove(this);
		Destroy(gameObject);
	}
}
