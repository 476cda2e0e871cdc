// Stand-in for the Unity player: creates the boot object with the game's Engine component, runs frames,
// and reads one command a line (show, click PATH, drag PATH TO, type PATH TEXT, wait SECONDS, quit) from stdin or --script FILE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public class Player
{
    public static GameObject Boot()
    {
        Assembly game = Assembly.Load("Assembly-CSharp");
        GameObject boot = new GameObject("Engine");
        Type engine = game.GetType("Engine");
        if (engine != null) boot.AddComponent(engine);
        return boot;
    }

    public static void Wait(float seconds, bool realTime)
    {
        // Frames run only inside this loop and in Tap, while Unity's player runs frames on its own
        // between inputs. Game time is counted as one EngineHost.frameTime per Step, and realTime
        // only adds a sleep of that length after each Step.
        for (float t = 0; t < seconds; t += EngineHost.frameTime)
        {
            EngineHost.Step();
            if (realTime) Thread.Sleep((int)(EngineHost.frameTime * 1000));
        }
    }

    public static IEnumerable<GameObject> Active()
    {
        var stack = new Stack<Transform>(EngineHost.roots.Where(g => g != null && g.activeSelf).Select(g => g.transform).Reverse());
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            yield return t.gameObject;
            for (int i = t.childCount - 1; i >= 0; i--)
                if (t.GetChild(i).gameObject.activeSelf) stack.Push(t.GetChild(i));
        }
    }

    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        List<GameObject> found = Active().Where(g => g.name == parts[0]).ToList();
        if (found.Count != 1) throw new Exception(found.Count == 0 ? "no active object " + parts[0] : "more than one active object " + parts[0]);
        Transform t = found[0].transform;
        for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
        if (t == null || !t.gameObject.activeInHierarchy) throw new Exception("no active object " + path);
        return t.gameObject;
    }

    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject go in Active())
        {
            int depth = 0;
            for (Transform p = go.transform.parent; p != null; p = p.parent) depth++;
            sb.Append(' ', depth * 2).Append(go.name);
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) sb.Append(" \"").Append(label.text).Append('"');
            tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
            if (mesh != null) sb.Append(" \"").Append(mesh.text).Append('"');
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null) sb.Append(" sprite=").Append(sprite.spriteName);
            UIInput input = go.GetComponent<UIInput>();
            if (input != null) sb.Append(" input=\"").Append(input.value).Append('"');
            UISlider slider = go.GetComponent<UISlider>();
            if (slider != null) sb.Append(" slider=").Append(slider.value);
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle != null) sb.Append(" toggle=").Append(toggle.value);
            UIButton button = go.GetComponent<UIButton>();
            if (button != null) sb.Append(button.isEnabled ? " [button]" : " [button off]");
            sb.Append('\n');
        }
        return sb.ToString();
    }

    // A tap: on a UI object as NGUI's camera delivers it; on a 3-D object (a collider outside the UI) as a finger does:
    // a touch where the main camera shows the object, pressed for a frame, then released.
    public static bool Tap(GameObject go)
    {
        Collider col = go.GetComponent<Collider>();
        if (col == null || NGUITools.FindInParents<UIPanel>(go) != null) return UICamera.Click(go);
        Camera cam = Camera.main;
        Vector3 p = cam == null ? Vector3.zero : cam.WorldToScreenPoint(go.transform.position);
        if (cam == null || p.z <= 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) return false;
        EngineHost.Touch(p, true);
        EngineHost.Step();
        EngineHost.Touch(p, false);
        EngineHost.Step();
        return true;
    }

    // drag PATH TO: TO is a drop target's path (the drag goes from the object to it) or a move `DX,DY` in pixels.
    public static void Drag(string path, string to)
    {
        GameObject go = Find(path), target = null;
        string[] xy = to.Split(',');
        Vector2 delta;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out delta.x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out delta.y)) { }
        else
        {
            target = Find(to);
            Vector3 d = target.transform.position - go.transform.position;
            delta = new Vector2(d.x, d.y);
        }
        if (!UICamera.Drag(go, delta, target)) throw new Exception(path + " takes no touch");
    }

    public static bool Command(string line, TextWriter output, bool realTime)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        try
        {
            switch (words[0])
            {
                case "show": output.Write(Show()); break;
                case "click": if (!Tap(Find(words[1]))) throw new Exception(words[1] + " takes no touch"); Wait(0.2f, realTime); break;
                case "drag": Drag(words[1], words[2]); Wait(1f, realTime); break;
                case "type": UICamera.Submit(Find(words[1]), words.Length > 2 ? words[2] : ""); Wait(0.2f, realTime); break;
                case "wait": Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), realTime); break;
                case "quit": return false;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            output.WriteLine("error: " + e.Message);
        }
        return true;
    }

    public static int Main(string[] args)
    {
        TextReader input = Console.In;
        int i = Array.IndexOf(args, "--script");
        if (i >= 0) input = new StreamReader(args[i + 1]);
        Boot();
        Wait(0.5f, true);
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Command(line, Console.Out, true)) break;
        EngineHost.Reset();
        return 0;
    }
}
