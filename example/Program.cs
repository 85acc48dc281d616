// The start: Unity is the host that would load these scripts, and no registry serves it, so this
// program does the host's part and no more. It loads the scene (the managers and Tui), runs frames,
// and reads the player's input lines, printing after each what is on screen. At the end of input
// the engine's pause message is sent, as when the app goes to the background.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    // The game time that each input line takes, as a player's tap would.
    private const float STEP = 2f;

    /// <summary>
    /// Runs the program's input loop: each non-blank line is handled, then STEP of game time passes
    /// and the screen is printed again.
    /// </summary>
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Each instance getter finds or creates its manager, so these four exist before the first
        // frame; GameManager is left to be created on first use, such as by an event input.
        _ = MonoSingleton<TimeManager>.instance;
        _ = MonoSingleton<UIManager>.instance;
        _ = MonoSingleton<SoundManager>.instance;
        _ = MonoSingleton<FarmManager>.instance;
        // Tui is the one animal placed in the scene; its Start reads the saved costume for its own
        // type.
        new GameObject("Mouse_Tui").AddComponent<Mouse>().MouseType = GDE_Mouse_Type.GDE_Mouse_Tui;
        Engine.Frame();
        Show();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are dropped before the echo, so they cost no
            // game time.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            // A failing input, such as an unknown name or a missing number, prints its message and
            // the loop goes on; the STEP of game time still passes and the screen is still shown.
            try
            {
                Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Engine.Run(STEP);
            Show();
        }
        Engine.Pause();
    }

    /// <summary>
    /// The first word picks the action and the rest are its arguments; an unknown first word
    /// throws, and Main prints that as an error line.
    /// </summary>
    private static void Do(string[] _words)
    {
        switch (_words[0])
        {
            case "open":
                // Words after the popup type become its int params; for example open OutfoGame 5
                // 100 gives [5, 100]. A Notice needs at least one number, since it reads
                // _params[0].
                int[] args = _words.Skip(2).Select(int.Parse).ToArray();
                PopUp popUp = MonoSingleton<UIManager>.instance.PopUpMgr.OpenPopUp(Enum.Parse<PopUpType>(_words[1]), args);
                // For the out-of-time popup the second number, 100 in that example, becomes the
                // reward, handed over as BigData slots.
                if (popUp is UI_PopUp_OutOfTime outOfTime && args.Length > 1)
                {
                    var reward = new BigData();
                    reward.Add((ulong)args[1]);
                    outOfTime.SetReward(reward.GetData());
                }
                if (popUp is UI_PopUp_Camera camera)
                    camera.ImgLoad(new Texture2D(Screen.width, Screen.height));
                break;
            case "tap":
                // SendMessage calls the named method on the object's components, so tap with a
                // button's path and OnClick reaches a PopUp_Btn.
                Find(_words[1]).SendMessage(_words[2]);
                break;
            case "set":
                // The second and third words form a parent/child path; every word after them,
                // joined by single spaces, is the value.
                GameObject child = Find(_words[1] + "/" + _words[2]);
                string value = string.Join(" ", _words.Skip(3));
                // A label takes the text as is; otherwise the value goes to a slider, parsed with
                // the invariant culture so 0.5 reads the same on any locale.
                if (child.GetComponent<UILabel>() != null)
                    child.GetComponent<UILabel>().text = value;
                else
                    child.GetComponent<UISlider>().value = float.Parse(value, CultureInfo.InvariantCulture);
                break;
            case "event":
                EventSubtitle.EventOther other;
                // A name is tried as a subtitle partner first and only then as an animal type; a
                // name that is neither makes Enum.Parse throw.
                if (Enum.TryParse(_words[1], out other))
                    MonoSingleton<GameManager>.instance.SubtitleEvent(other);
                else
                    MonoSingleton<GameManager>.instance.SubtitleEvent(Enum.Parse<GDE_Mouse_Type>(_words[1]));
                break;
            case "wait":
                // This time comes on top of the STEP that follows every line, so wait 10 advances
                // 12 seconds in all.
                Engine.Run(float.Parse(_words[1], CultureInfo.InvariantCulture));
                break;
            default:
                throw new ArgumentException("unknown input: " + _words[0]);
        }
    }

    /// <summary>
    /// Looks up the object by its full hierarchy path and throws instead of returning null, so a
    /// wrong path becomes an error line.
    /// </summary>
    private static GameObject Find(string _path)
    {
        GameObject found = GameObject.Find(_path);
        if (found == null)
            throw new ArgumentException("nothing on screen named " + _path);
        return found;
    }

    // Every visible root object with its labels, sprites, textures, buttons and plain parts.
    private static void Show()
    {
        // Only root objects are walked; each root prints under its own name, and a root with
        // nothing to show prints nothing.
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            var lines = new List<string>();
            Collect(root, string.Empty, lines);
            if (lines.Count > 0)
                Console.WriteLine("  [" + root.name + "]\n" + string.Join("\n", lines));
        }

        // Then each buff type that is not yet done prints its multiplier, angle, minutes and
        // seconds left and a whole percent; for example 0.25 shows as 25 percent.
        PlayerBuffInfo buffs = GameData.GetInstance().playerBuffInfo;
        foreach (EBuffType type in Enum.GetValues<EBuffType>())
            if (!buffs.IsDone(type))
                Console.WriteLine("  [{0} buff] x{1} (angle {2:0}), {3:mm\\:ss} left ({4:P0})", type, buffs.GetBuffInfo(type).Multiple,
                    buffs.GetBuffInfo(type).Angle, buffs.GetRemainTime(type), buffs.GetRemainPercent(type));
        // Pending notifications are listed by key, such as the farm one that FarmManager
        // schedules.
        foreach (KeyValuePair<string, string> push in LocalNotification.Scheduled)
            Console.WriteLine("  [notification] {0}: {1}", push.Key, push.Value);
    }

    /// <summary>
    /// Adds one line for each visible object in the subtree, depth first, with the object's path
    /// below the root.
    /// </summary>
    private static void Collect(Transform _transform, string _path, List<string> _lines)
    {
        GameObject go = _transform.gameObject;
        // An object with activeSelf false ends the walk here, so its children are skipped along
        // with it.
        if (!go.activeSelf)
            return;
        // The first matching kind wins: label text, then sprite name, then texture name (blank
        // when there is no texture, picture when it has no name), then popup button. A bare leaf
        // with no Behaviour and no children shows its path alone; any other object shows nothing
        // but is still walked into.
        string label = null;
        if (go.GetComponent<UILabel>() != null && go.GetComponent<UILabel>().text.Length > 0)
            label = go.GetComponent<UILabel>().text;
        else if (go.GetComponent<UISprite>() != null && go.GetComponent<UISprite>().spriteName.Length > 0)
            label = "[" + go.GetComponent<UISprite>().spriteName + "]";
        else if (go.GetComponent<UITexture>() != null)
            label = "[" + (go.GetComponent<UITexture>().mainTexture == null ? "blank" : go.GetComponent<UITexture>().mainTexture.name ?? "picture") + "]";
        else if (go.GetComponent<PopUp_Btn>() != null)
            label = "(button)";
        else if (go.GetComponent<Behaviour>() == null && _path.Length > 0 && !_transform.Cast<Transform>().Any())
            label = string.Empty;
        // The leading slash is trimmed, so a child btnYes of a root prints as btnYes; the root
        // itself has an empty path and prints as a colon and its label.
        if (label != null)
            _lines.Add("    " + _path.TrimStart('/') + (label.Length > 0 ? ": " + label : string.Empty));
        foreach (Transform child in _transform)
            Collect(child, _path + "/" + child.name, _lines);
    }
}
