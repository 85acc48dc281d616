/*
 * Drives the options popup: language, BGM and effect sound, notifications, coupon entry, outside
 * links and cloud save. Toggles flip entries of GameData's OptionInfo, save the whole array
 * through LocalDataManager and then redraw their icons. Changing the language refreshes the UI and
 * reopens this popup. During a cloud save, saveProcess blocks a second save and the No button
 * while a coroutine animates dots in txt_Save.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_PopUp_Option : PopUp {

	[SerializeField]	private UILabel				txt_Version;
	/// <summary>
	/// Indexes follow Option_Language: 0 is Korean, 1 is English, 2 is Japanese, 3 is Simplified
	/// Chinese and 4 is Traditional Chinese.
	/// </summary>
	[SerializeField]	private UISprite[]			img_Language = new UISprite[5];
	[SerializeField]	private GameObject[]		img_SoundSelect = new GameObject[2];
	[SerializeField]	private GameObject[]		img_Noti_Select = new GameObject[1];
	[SerializeField]	private UISlider			bgmSlider;
	[SerializeField]	private UILabel				txt_Cupon;
	[SerializeField]	private PopUp_Inside		OtherInfo;
	[SerializeField]	private GameObject			RestoreBtn;
	[SerializeField]	private UILabel				txt_Save;

	/// <summary>
	/// This is true from Cloud_Save until SaveProcessComplete runs.
	/// </summary>
	private bool saveProcess = false;
	/// <summary>
	/// The coroutine is kept so that SaveProcessComplete can stop this exact routine.
	/// </summary>
	private IEnumerator saveRoutine;
	private WaitForSeconds waitTime = new WaitForSeconds(1f);

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Option;
		base.InitDetail();

		txt_Version.text = Application.version;

		Option_Language();
		Option_Sound();
		Option_Notification();
		txt_Cupon.text = Localization.Get("Cupon_Explain");
		RestoreBtn.SetActive(false);
	}
	
	protected override void OnEvent_Yes() {
		base.OnEvent_Yes();

		End();
	}

	public override void OnEvent_No()
	{
		// Closing is ignored while a cloud save runs, and SaveLanguage's own close is ignored then
		// too.
		if (saveProcess)
			return;

		base.OnEvent_No();

		End();
	}

	// Option - Language
	private void Option_Language()
	{
		ELanguage curLanguage = MonoSingleton<LocalDataManager>.instance.Language_Get();

		// Button1 marks the selected language and Button2 marks the others.
		img_Language[0].spriteName = (curLanguage == ELanguage.Korean) ? "Button1" : "Button2";
		img_Language[1].spriteName = (curLanguage == ELanguage.English) ? "Button1" : "Button2";
		img_Language[2].spriteName = (curLanguage == ELanguage.Japanese) ? "Button1" : "Button2";
		img_Language[3].spriteName = (curLanguage == ELanguage.SimplifiedChinese) ? "Button1" : "Button2";
		img_Language[4].spriteName = (curLanguage == ELanguage.TraditionalChinese) ? "Button1" : "Button2";
	}

	private void Option_Sound()
	{
		// OptionInfo slot 0 is BGM on/off, slot 1 is effect sound and slot 2 is notifications; any
		// value above 0 counts as on.
		img_SoundSelect[0].SetActive((0 < GameData.GetInstance().OptionInfo[0]));
		bgmSlider.value = GameData.GetInstance().BGM_Volume;

		img_SoundSelect[1].SetActive((0 < GameData.GetInstance().OptionInfo[1]));
	}

	private void Option_Notification()
	{
		img_Noti_Select[0].SetActive((0 < GameData.GetInstance().OptionInfo[2]));
	}

	public void SelectLanguage_ko()
	{
		SaveLanguage(ELanguage.Korean);
	}
	public void SelectLanguage_en()
	{
		SaveLanguage(ELanguage.English);
	}
	public void SelectLanguage_jp()
	{
		SaveLanguage(ELanguage.Japanese);
	}
	public void SelectLanguage_cns()
	{
		SaveLanguage(ELanguage.SimplifiedChinese);
	}
	public void SelectLanguage_cnt()
	{
		SaveLanguage(ELanguage.TraditionalChinese);
	}

	/// <summary>
	/// The language is stored only when it changes, but the refresh, pot menu reset, reopen and
	/// close steps below run every time.
	/// </summary>
	private void SaveLanguage(ELanguage _language)
	{
		ELanguage curLanguage = MonoSingleton<LocalDataManager>.instance.Language_Get();

		if (curLanguage != _language)
		{
			MonoSingleton<LocalDataManager>.instance.Language_Set(_language);

			// The default case is listed second but still catches every value without a case of
			// its own, so English and any unlisted language both set "English".
			switch (_language)
			{
				case ELanguage.Korean:				Localization.language = "Korea";				break;
				default:							Localization.language = "English";				break;
				case ELanguage.Japanese:			Localization.language = "Japan";				break;
				case ELanguage.SimplifiedChinese:	Localization.language = "SimplifiedChinese";	break;
				case ELanguage.TraditionalChinese:	Localization.language = "TraditionalChinese";	break;
			}
		}

		MonoSingleton<UIManager>.instance.WindowRefresh();

		if (MonoSingleton<UIManager>.instance.MenuState == MenuState.OPEN)
			MonoSingleton<UIManager>.instance.Btn_Menu_Down();

		MonoSingleton<FarmManager>.instance.InitPotMenu();

		MonoSingleton<UIManager>.instance.PopUpMgr.OpenOption();

		OnEvent_No();
	}

	// sound - bgm
	public void SetSound_BGM()
	{
		// Any positive value becomes 0 and anything else becomes 1.
		GameData.GetInstance().OptionInfo[0] = ( GameData.GetInstance().OptionInfo[0] > 0) ? 0 : 1;
		MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);

		Option_Sound();

		MonoSingleton<SoundManager>.instance.CheckMute_BGM();
	}
	public void SetSound_BGM_Volume()
	{
		GameData.GetInstance().BGM_Volume = bgmSlider.value;
		MonoSingleton<LocalDataManager>.instance.BGMVolumeInfo_Set(GameData.GetInstance().BGM_Volume);

		Option_Sound();

		MonoSingleton<SoundManager>.instance.CheckVolume_BGM();
	}
	public void SetSound_Effect()
	{
		GameData.GetInstance().OptionInfo[1] = ( GameData.GetInstance().OptionInfo[1] > 0) ? 0 : 1;
		MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);

		Option_Sound();

		MonoSingleton<SoundManager>.instance.CheckMute_Effect();
	}

	public void SetNotification_Effect()
	{
		GameData.GetInstance().OptionInfo[2] = ( GameData.GetInstance().OptionInfo[2] > 0) ? 0 : 1;
		MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);

		Option_Notification();

		MonoSingleton<GameManager>.instance.LocalPushSetting();
		
		//잠금 or 푸니시대 변화 새로고침.
		MonoSingleton<FarmManager>.instance.RefreshLocalPush();
	}

	// Cupon
	public void OnSubmit_Cupon()
	{
		// A code is matched exactly against the used list first, then by Name against the coupon
		// table, and the first match there wins. The used list is saved only on success. The input
		// is cleared on every path except the early return for an already used code.
		bool cuponComplete = false;
		string cuponString = txt_Cupon.text;

		// 사용한쿠폰 리스트
		List<string> cuponList = new List<string>();
		MonoSingleton<LocalDataManager>.instance.CuponInfo_Get(ref cuponList);

		// 이미 사용한 쿠폰인지 확인
		for (int i = 0; i < cuponList.Count; i++)
		{
			if (cuponString.Equals(cuponList[i]))
			{	// 이미 사용함

				OtherInfo.StartInsidePopup(Localization.Get("Option"), Localization.Get("Used_Cupon"));
				return;
			}
			// 통과
		}

		foreach (var cupon in GameData.GetInstance().DB_CuponMgr.DataList)
		{
			if (null == cupon.Value)
				continue;

			if (cuponString.Equals(cupon.Value.Name))
			{
				Debug.LogFormat("Cupon Test : {0}", cuponString);

				// 리스트 갱신 저장
				cuponList.Add(cupon.Value.Name);

				// 보상 설정.
				string reward = string.Format(Localization.Get("Cupon_Reward"), Localization.Get(cupon.Value.RewardType.ToString()), cupon.Value.Reward);
				OtherInfo.StartInsidePopup(Localization.Get("Cupon"), reward);

				// 보상 입력
				GameData.GetInstance().AddData(cupon.Value.RewardType, cupon.Value.Reward);

				cuponComplete = true;
				break;
			}
		}
			
		txt_Cupon.text = string.Empty;

		if (cuponComplete)
		{
			MonoSingleton<LocalDataManager>.instance.CuponInfo_Set(cuponList);
		}
		else
		{
			// 쿠폰이 없다.
			OtherInfo.StartInsidePopup(Localization.Get("Cupon"), Localization.Get("Wrong_Cupon"));

		}
	}

	// Contact
	public void Link_Facebook()
	{
		// Each Link_ method only opens an outside page through Application.OpenURL.
		Application.OpenURL("https://www.facebook.com/ExampleStudio/");
	}
	public void Link_Blog()
	{
		Application.OpenURL("http://blog.naver.com/PostThumbnailList.nhn?blogId=exampleuser&from=postList&categoryNo=104");
	}
	public void Link_Youtube()
	{
		Application.OpenURL("https://www.youtube.com/playlist?list=PLAYLIST_ID_PLACEHOLDER");
	}
	public void Link_Twitter()
	{
		Application.OpenURL("https://twitter.com/exampleuser");
	}
	public void Link_Cafe()
	{
		Application.OpenURL("http://cafe.naver.com/examplestudio");
	}
	public void Link_Instargram()
	{
		Application.OpenURL("https://www.instagram.com/example.game/");
	}

	// Cloud
	public void Cloud_Save()
	{
		if (saveProcess)
			return;

		saveProcess = true;

		// The dot animation starts before the save is requested, so it is already running if the
		// callback arrives quickly.
		StartCoroutine(saveRoutine = SaveCoroutine());

		// LocalDataManager's pause handler is called with true before the cloud save.
		MonoSingleton<LocalDataManager>.instance.OnApplicationPause(true);
		MonoSingleton<GameManager>.instance.CloudSaveProcess(SaveProcessComplete);
	}
	public void Cloud_Load()
	{
	}
	private void SaveProcessComplete()
	{
		saveProcess = false;

		StopCoroutine(saveRoutine);
		txt_Save.text = Localization.Get("Game_Save");
	}

	/// <summary>
	/// This cycles one to five dots, one step per second, for as long as saveProcess stays true.
	/// The check before each write keeps a late step from overwriting the finished label.
	/// </summary>
	private IEnumerator SaveCoroutine()
	{
		while (saveProcess)
		{
			if (saveProcess)
				txt_Save.text = ".";

			yield return waitTime;

			if (saveProcess)
				txt_Save.text = "..";

			yield return waitTime;

			if (saveProcess)
				txt_Save.text = "...";

			yield return waitTime;

			if (saveProcess)
				txt_Save.text = "....";

			yield return waitTime;

			if (saveProcess)
				txt_Save.text = ".....";

			yield return waitTime;
		}
	}

	// google GPGS Store
	// restore - for ios
	public void RestorePurchases()
	{
		MonoSingleton<GameManager>.instance.Restore();
	}
}
