/*
 * Plays background music and effects according to the options in GameData. On Awake it mutes BGM
 * and effects whose options are 0 or less and sets the BGM volume. The Check methods read GameData
 * again each time, so callers run them after changing options.
 */
using UnityEngine;

/// <summary> 배경음과 효과음. OptionInfo 0 : BGM, 1 : 효과음 </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
    [SerializeField] private AudioSource m_BGM;
    [SerializeField] private AudioSource m_Fx;

    private void Awake()
    {
        CheckMute_BGM();
        CheckMute_Effect();
        CheckVolume_BGM();
    }

    public void PlayFx(Sound_Fx _eFx)
    {
        // Loads Sound/ plus the effect name on each call, and plays nothing while effects are off.
        if (0 < GameData.GetInstance().OptionInfo[1])
            m_Fx.PlayOneShot(Resources.Load<AudioClip>("Sound/" + _eFx));
    }

    public void CheckMute_BGM()
    {
        m_BGM.mute = (0 >= GameData.GetInstance().OptionInfo[0]);
    }

    public void CheckMute_Effect()
    {
        m_Fx.mute = (0 >= GameData.GetInstance().OptionInfo[1]);
    }

    public void CheckVolume_BGM()
    {
        m_BGM.volume = GameData.GetInstance().BGM_Volume;
    }
}
