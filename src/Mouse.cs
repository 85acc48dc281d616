/*
 * Drives one animal sprite in the scene. On Start it applies the costume saved for its MouseType,
 * and it can hop or hold its animation. The animator is switched to the floor walk each time the
 * costume changes.
 */
using System.Collections;
using UnityEngine;

/// <summary> 씬의 동물 한 마리 </summary>
public class Mouse : MonoBehaviour
{
    public GDE_Mouse_Type MouseType = GDE_Mouse_Type.GDE_Mouse_Tui;

    [SerializeField] private UI_SpriteAni SpriteAni;

    /// <summary>
    /// Cached so that every jump reuses one wait object.
    /// </summary>
    private WaitForSeconds m_JumpTime = new WaitForSeconds(0.2f);

    private void Start()
    {
        ChangeCostume(MonoSingleton<LocalDataManager>.instance.Costume_Get(MouseType));
    }

    public void ChangeCostume(int _costumeId)
    {
        SpriteAni.Initialize(MouseType, _costumeId);
        // Restarts the floor walk once the new sprite set is loaded.
        SpriteAni.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);
    }

    public void Jump()
    {
        StartCoroutine(JumpCoroutine());
    }

    private IEnumerator JumpCoroutine()
    {
        // Raises the animal 30 units for 0.2 seconds, then puts it back at the spot saved before
        // the jump.
        Vector3 pos = transform.localPosition;
        transform.localPosition = pos + new Vector3(0, 30f, 0);
        yield return m_JumpTime;
        transform.localPosition = pos;
    }

    // 애니메이션 멈춤 / 다시
    public void HoldAnimation(bool _bHold)
    {
        // Holding disables the animator component, which stops its updates.
        SpriteAni.enabled = !_bHold;
    }
}
