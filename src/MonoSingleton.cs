using UnityEngine;

/// <summary> 씬에 하나만 있는 매니저. 처음 찾을 때 없으면 새 GameObject에 만든다. </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Instance = null;

    public static T instance
    {
        get
        {
            if (null == m_Instance)
            {
                m_Instance = FindObjectOfType<T>();

                if (null == m_Instance)
                    m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return m_Instance;
        }
    }
}
