/*
 * A small message box inside a popup. It hides itself on Awake and shows a title and text when
 * started. Its close button hides it again without destroying it.
 */
using UnityEngine;

/// <summary> 팝업 안의 작은 알림창. 자기 버튼으로 닫힌다. </summary>
public class PopUp_Inside : MonoBehaviour
{
	[SerializeField]	private UILabel		txtTitle;
	[SerializeField]	private UILabel		txtContents;
	[SerializeField]	private PopUp_Btn	btnClose;

	private void Awake()
	{
		btnClose.btnEvent = delegate () { gameObject.SetActive(false); };
		gameObject.SetActive(false);
	}

	public void StartInsidePopup(string _title, string _contents)
	{
		txtTitle.text = _title;
		txtContents.text = _contents;
		gameObject.SetActive(true);
	}
}
