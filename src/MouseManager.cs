/*
 * Finds animals in the scene by type and changes their costumes. The choice is saved even when no
 * animal of that type is present, so it takes effect when one starts.
 */
using UnityEngine;

/// <summary> 씬의 동물들과 코스튬 </summary>
public class MouseManager : MonoSingleton<MouseManager>
{
    // 씬에 없으면 null
    public Mouse GetMouseObj(GDE_Mouse_Type _eType)
    {
        // Returns the first match; with two animals of one type, only one of them is changed.
        foreach (Mouse mouse in FindObjectsOfType<Mouse>())
        {
            if (mouse.MouseType == _eType)
                return mouse;
        }

        return null;
    }

    // 코스튬 입히기 (저장)
    public void TryChangeCostume(GDE_Mouse_Type _eType, int _costumeId)
    {
        MonoSingleton<LocalDataManager>.instance.Costume_Set(_eType, _costumeId);

        Mouse mouse = GetMouseObj(_eType);
        if (null != mouse)
            mouse.ChangeCostume(_costumeId);
    }
}
