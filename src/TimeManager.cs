using System;
using UnityEngine;

/// <summary> 게임 시간 (엔진 시계를 따라 흐르는 현재 시각) </summary>
public class TimeManager : MonoSingleton<TimeManager>
{
    private DateTime m_StartTime = DateTime.Now;
    private float m_StartSeconds;

    private void Awake()
    {
        m_StartSeconds = Time.realtimeSinceStartup;
    }

    public DateTime GetRealTime
    {
        get { return m_StartTime.AddSeconds(Time.realtimeSinceStartup - m_StartSeconds); }
    }
}
