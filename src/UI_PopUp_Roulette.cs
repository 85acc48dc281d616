/*
 * Runs a buff roulette popup: setup stores the buff type from the first parameter and hides the
 * tutorial pointer, Yes spins and grants a 30-minute buff, and No only closes.
 */
using UnityEngine;

/// <summary> 버프 룰렛. Params: [0] EBuffType. 돌리면 멈춘 각도의 칸 배수로 버프를 건다. </summary>
public class UI_PopUp_Roulette : PopUp
{
	[SerializeField]	private GameObject	TutorialPointer;

	// 60도마다 한 칸
	private static readonly float[] m_Multiple = { 1.5f, 2.0f, 1.5f, 3.0f, 1.5f, 2.0f };
	private const int BUFF_MINUTES = 30;

	private EBuffType buffType;

	protected override void InitDetail(params int[] _params)
	{
		m_type = PopUpType.Roulette;
		base.InitDetail();

		buffType = (EBuffType)_params[0];
		TutorialPointer.SetActive(false);
	}

	public void TutorialStart()
	{
		TutorialPointer.SetActive(true);
	}

	// 돌리기
	protected override void OnEvent_Yes()
	{
		base.OnEvent_Yes();

		float angle = UnityEngine.Random.Range(0f, 360f);
		// Each 60-degree slot picks one multiplier, so 200 degrees gives slot 3 and a multiple of
		// 3.0; the modulo sends an angle of exactly 360 back to slot 0.
		float multiple = m_Multiple[(int)(angle / 60f) % m_Multiple.Length];

		GameData.GetInstance().playerBuffInfo.UpdateBuff(buffType, MonoSingleton<TimeManager>.instance.GetRealTime.AddMinutes(BUFF_MINUTES), multiple, angle);

		End();
	}

	public override void OnEvent_No()
	{
		base.OnEvent_No();

		End();
	}
}
