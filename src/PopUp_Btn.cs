/*
 * A button that calls the action set in btnEvent when it is clicked, and sets its label text
 * directly or through a localization key.
 */
using System;
using UnityEngine;

/// <summary> 팝업 버튼. 누르면 btnEvent를 부른다. </summary>
public class PopUp_Btn : MonoBehaviour
{
	public Action btnEvent;

	[SerializeField]	private UILabel txtLabel;

	public void OnClick()
	{
		// With no action set, a click does nothing.
		if (null != btnEvent)
			btnEvent();
	}

	public void SetString(string _text)
	{
		txtLabel.text = _text;
	}

	public void SetLocalizeString(string _key)
	{
		SetString(Localization.Get(_key));
	}
}
