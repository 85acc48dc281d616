// Stand-in for NGUI, the asset-store UI kit that no registry serves: only the widgets, the slider,
// the alpha tween and the localization table that the game calls. Nothing is drawn; each widget
// keeps the values that the game sets, and the start program prints them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public Color color = Color.white;
    public int width;
    public int height;

    public void SetDimensions(int _width, int _height)
    {
        width = _width;
        height = _height;
    }

    // Sizes the widget to its art; there is no art, so the size stays.
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
    public float value = 1f;
}

// Moves the alpha of the widget on its object from `from` to `to` over `duration` seconds.
public class TweenAlpha : MonoBehaviour
{
    public float from = 1f;
    public float to = 1f;
    public float duration = 1f;
    private float m_Factor = 1f;

    public void ResetToBeginning()
    {
        m_Factor = 0f;
        gameObject.GetComponent<UIWidget>().alpha = from;
    }

    public void PlayForward() { enabled = true; }

    private void Update()
    {
        if (m_Factor >= 1f)
            return;
        m_Factor = Math.Min(1f, m_Factor + Time.deltaTime / duration);
        gameObject.GetComponent<UIWidget>().alpha = from + (to - from) * m_Factor;
    }
}

// The text of each key in each language, from Localization.csv beside the program
// (KEY,Korea,English,Japan,SimplifiedChinese,TraditionalChinese). The language is kept in
// PlayerPrefs under "Language"; the first column is the default.
public static class Localization
{
    private static string[] s_Languages;
    private static Dictionary<string, string[]> s_Texts;

    public static string language
    {
        get { Load(); return PlayerPrefs.GetString("Language", s_Languages[1]); }
        set { PlayerPrefs.SetString("Language", value); }
    }

    // A missing key answers the key itself.
    public static string Get(string _key)
    {
        Load();
        string[] row;
        int column = Array.IndexOf(s_Languages, language);
        return s_Texts.TryGetValue(_key, out row) && column > 0 && column < row.Length ? row[column] : _key;
    }

    private static void Load()
    {
        if (s_Texts != null)
            return;
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv"));
        s_Languages = lines[0].Split(',');
        s_Texts = new Dictionary<string, string[]>();
        for (int i = 1; i < lines.Length; i++)
        {
            string[] row = lines[i].Split(',');
            s_Texts[row[0]] = row;
        }
    }
}
