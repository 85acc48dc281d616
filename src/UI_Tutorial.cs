/*
 * Toggles three tutorial aids: a help image, a goal label and a tap marker. Awake hides the label
 * and the marker, and setting the label's text also shows it.
 */
using UnityEngine;

/// <summary> 튜토리얼 도우미 (도움 이미지, 목표 글, 탭 표시) </summary>
public class UI_Tutorial : MonoBehaviour
{
	[SerializeField]	private GameObject	img_Help;
	[SerializeField]	private UILabel		txt_Help;
	[SerializeField]	private GameObject	img_Tap;

	private void Awake()
	{
		TutorialHelpText(false);
		TutorialHelpTap(false);
	}

	public void TutorialHelpImg(bool _bShow)
	{
		img_Help.SetActive(_bShow);
	}

	public void TutorialHelpText(string _text)
	{
		txt_Help.text = _text;
		TutorialHelpText(true);
	}

	public void TutorialHelpText(bool _bShow)
	{
		txt_Help.gameObject.SetActive(_bShow);
	}

	public void TutorialHelpTap(bool _bShow)
	{
		img_Tap.SetActive(_bShow);
	}
}
