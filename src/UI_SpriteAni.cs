/*
 * Cycles a sprite through four numbered frames named mouse_animation_frame. Initialize sets the
 * mouse name, and ChangeAniSprite sets the animation and frame interval and restarts at frame 0.
 * Update advances one frame per elapsed interval and does nothing until an animation is chosen.
 */
using UnityEngine;

/// <summary> 동물 스프라이트 애니메이션. 프레임 이름 : 동물이름_애니이름_번호 </summary>
public class UI_SpriteAni : MonoBehaviour
{
	[SerializeField]	private UISprite	m_Sprite;

	private const int	FRAME_COUNT = 4;

	private string		m_MouseName;
	private string		m_AniName;
	private float		m_Interval;
	private float		m_Time;
	private int			m_Frame;

	public void Initialize(GDE_Mouse_Type _eType, int _costumeId)
	{
		m_MouseName = GameDefine.GetMouseName(_eType, _costumeId);
	}

	public void ChangeAniSprite(EMouseAnimation _eAni, float _fInterval)
	{
		m_AniName = _eAni.ToString();
		m_Interval = _fInterval;
		m_Time = 0f;
		m_Frame = 0;
		SetSprite();
	}

	private void Update()
	{
		if (null == m_AniName)
			return;

		m_Time += Time.deltaTime;
		if (m_Time < m_Interval)
			return;

		// Subtracting rather than zeroing keeps the overshoot, so the timing does not drift.
		m_Time -= m_Interval;
		m_Frame = (m_Frame + 1) % FRAME_COUNT;
		SetSprite();
	}

	private void SetSprite()
	{
		m_Sprite.spriteName = string.Format("{0}_{1}_{2}", m_MouseName, m_AniName, m_Frame);
	}
}
