/*
 * Shows one costume after a gacha draw or from a costume list, and lets the player sell it or put
 * it on. InitDetail reads four ints: the draw mode, the button mode, the mouse type and the
 * costume id. In gacha mode the box stays hidden until the animation calls OnEventFinishAniEnd.
 * The No button's action depends on isSell, which InitDetail sets. Yes requests an ad and closes
 * only on a rewarded result.
 */
using UnityEngine;

public class UI_PopUp_Costume : PopUp {
	// 첫 타입 0 : 가챠시, 1 : 판매/착용
	// 두번째 타입 -1 : 진열장, 0 : 보유착용/미보유구입, 1 : 보유중미착용, 2 : 보유중착용중
	public GameObject	GachaAniObj;
	public GameObject	BoxObj;
	[SerializeField]	private UI_SpriteAni MouseModel;

	private GDE_Mouse_Type mouseType = GDE_Mouse_Type.GDE_Wheel;
	private bool isSell;
	private int costumeId;

	/// <summary>
	/// Indexes 0 to 3 of _params are read without a length check, so a shorter array throws.
	/// </summary>
	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Costume;
		base.InitDetail();

		// 가챠가 아니면 연출 없이 바로 상자를 보여준다 (가챠는 연출이 끝나면 OnEventFinishAniEnd)
		if (_params[0] != 0)
		{
			MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);
			MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);

			BoxObj.SetActive(true);
			GachaAniObj.SetActive(false);
		}
		else
		{
			BoxObj.SetActive(false);
			GachaAniObj.SetActive(true);
		}

		// A value outside -1 to 2 matches no case, so btnNo's text and position and isSell stay as
		// they were.
		switch (_params[1])
		{
			case -1:
				btnNo.SetLocalizeString("Check");
				btnNo.transform.localPosition = Vector3.zero;
				isSell = false;
				break;
			case 0:
				btnNo.SetLocalizeString("Use");
				btnNo.transform.localPosition = Vector3.zero;
				isSell = false;
				break;
			case 1:
				btnNo.SetLocalizeString("Sale");
				// Only mode 1 moves btnNo 190 units to the left; every other mode centres it.
				btnNo.transform.localPosition = new Vector3(-190, 0, 0);
				isSell = true;
				break;
			case 2:
				btnNo.SetLocalizeString("Sale");
				btnNo.transform.localPosition = Vector3.zero;
				isSell = true;
				break;
			
		}

		mouseType = (GDE_Mouse_Type)_params[2];
		costumeId = _params[3];

		MouseModel.Initialize(mouseType, costumeId);
		MouseModel.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, .2f);

		txtTitle.text = Localization.Get( GameDefine.GetMouseName(mouseType, costumeId) );
		txtContents.text = Localization.Get( string.Format("{0}_Explain", GameDefine.GetMouseName(mouseType, costumeId)) );
	}

	public void OnEventFinishAniEnd()
	{
		//Ani가 끝난후 열릴 팝업설정.
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);

		// isSell comes from InitDetail, so the new-item sound plays only for button modes -1 and
		// 0.
		if (!isSell) 
			MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);

		BoxObj.SetActive(true);
		GachaAniObj.SetActive(false);
	}

	protected override void OnEvent_Yes() {
		MonoSingleton<GameManager>.instance.RequestAD(ADResult);
	}
	/// <summary>
	/// RequestAD calls this back; when no reward is given, the popup stays open.
	/// </summary>
	public void ADResult(bool _bReward)
	{
		if (_bReward)
		{
			base.OnEvent_Yes();
			End();
		}
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		if (isSell)
		{
			//판매
			int price = UnityEngine.Random.Range(30, 101); // 30~100;
			// The price shown in this popup is the same value credited as SunSeed on the next
			// line.
			MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.OneBtn, Localization.Get("Sale_Chstume"), string.Format(Localization.Get("Sale_Chstume_explain"), price));
			GameData.GetInstance().AddData(CurrencyDataType.SunSeed, price);
		}
		else
		{
			//착용
			MonoSingleton<MouseManager>.instance.TryChangeCostume(mouseType, costumeId);
			// After the costume changes, the matching mouse jumps, if one exists.
			Mouse mouse = MonoSingleton<MouseManager>.instance.GetMouseObj(mouseType);
			if (null != mouse)
			{
				mouse.Jump();
			}
		}

		End();
	}
}
