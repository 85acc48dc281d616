using UnityEngine;
using System.Collections;

public class UI_PopUp_Camera : PopUp
{
	[SerializeField]	private UITexture img_SnapShot;
	public GameObject ShareReward;

	public void ImgLoad(Texture2D _texture)
	{
		int height = 1024;
		int width = (int)(0.8f * (1280.0f / Screen.height * Screen.width));

		img_SnapShot.SetDimensions(width, height);
		img_SnapShot.mainTexture = _texture;

		ShareReward.SetActive(MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward());
	}

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Camera;
		base.InitDetail();
	}

	protected override void OnEvent_Yes()
	{
#if UNITY_ANDROID
		if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) == false)
		{
			MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn, Localization.Get("Permission"), Localization.Get("Permission_Explain"), _btn1Event: PermissionRequest);
		}
		else
			MonoSingleton<GameManager>.instance.Share();
#else
		MonoSingleton<GameManager>.instance.Share();
#endif
		StartCoroutine(CheckRewardEffect());
	}

	private IEnumerator CheckRewardEffect()
	{
		yield return new WaitForSeconds(2f);

		ShareReward.SetActive(MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward());

		MonoSingleton<UIManager>.instance.CheckShareRewardEffect();
	}


	public override void OnEvent_No()
	{
		Destroy(img_SnapShot.mainTexture);
		base.OnEvent_No();

		End();
	}

#if UNITY_ANDROID
	public void PermissionRequest()
	{
		UniAndroidPermission.RequestPremission(AndroidPermission.READ_EXTERNAL_STORAGE,
			() => { return; }, () => { return; }
		);
		UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE, _onAllowEvent: OnEvent_Yes);
	}
#endif // UNITY_ANDROID
}
