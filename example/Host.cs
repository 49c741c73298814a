// The host's part of the game, what the Unity player and the game's scene would do: lays the scene
// objects that the scripts find by name or reach through a static Instance, runs the frame loop,
// and takes the typed commands click, type, hold, back, wait, show and quit.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Paces frames in real time (the start); the tests run them as fast as requests allow.
    /// </summary>
    public bool RealTime;
    private readonly TextWriter output;

    public Host(TextWriter output, bool realTime)
    {
        this.output = output;
        RealTime = realTime;
    }

    /// <summary>
    /// Lays the scene: the canvas that UIManager fills, the scene's panels (wait spinner, toast,
    /// quit prompt), the music and effect players, and the object that carries MsgCenter.
    /// </summary>
    public void Lay()
    {
        Engine.Reset();
        GameObject canvas = new GameObject("Canvas");
        Make(canvas, "Panel");
        GameObject wait = Make(canvas, "WaitPanel", typeof(Image));
        Make(wait, "Text", typeof(Text));
        Make(wait, "Image", typeof(Image));
        wait.AddComponent<WaitPanel>();
        GameObject prompt = Make(canvas, "PromptMessagePanel", typeof(Image));
        Make(Make(prompt, "Bg"), "Text", typeof(Text));
        prompt.AddComponent<PromptMessagePanel>();
        GameObject close = Make(canvas, "CloseGamePanel", typeof(Image));
        GameObject bg = Make(close, "bg");
        Make(bg, "SureBtn", typeof(Image), typeof(Button));
        Make(bg, "CancelBtn", typeof(Image), typeof(Button));
        // The quit prompt starts closed: no backdrop, its box scaled to nothing.
        close.GetComponent<Image>().enabled = false;
        bg.transform.localScale = Vector3.zero;
        close.AddComponent<CloseGamePanel>();
        Make(null, "BGAudio", typeof(AudioSource)).AddComponent<BGAudio>();
        Make(null, "EffectAudio", typeof(AudioSource)).AddComponent<EffectAudio>();
        new GameObject("GameRoot").AddComponent<MsgCenter>();
        Settle();
    }

    private static GameObject Make(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        return go;
    }

    /// <summary>
    /// Reads commands until quit, the end of the input or the game's own quit; between commands the
    /// game keeps running in real time, as on the phone.
    /// </summary>
    public void Run(TextReader input)
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string read;
            while ((read = input.ReadLine()) != null)
            {
                lines.Add(read);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!Engine.QuitRequested && !lines.IsCompleted)
        {
            if (!lines.TryTake(out string line))
            {
                Frame();
            }
            else if (!Command(line))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    public bool Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return true;
        }
        string[] parts = line.Split(' ', 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click":
                output.WriteLine(Click(arg));
                break;
            case "type":
                string[] pathText = arg.Split(' ', 2);
                output.WriteLine(Type(pathText[0], pathText.Length > 1 ? pathText[1] : ""));
                break;
            case "hold":
                int space = arg.LastIndexOf(' ');
                output.WriteLine(Hold(arg.Substring(0, Math.Max(space, 0)), float.Parse(arg.Substring(space + 1), System.Globalization.CultureInfo.InvariantCulture)));
                break;
            case "back":
                Back();
                break;
            case "wait":
                Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                output.Write(Show(arg.Length > 0 ? arg : "Canvas"));
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0] + " (click PATH, type PATH TEXT, hold PATH SECONDS, back, wait SECONDS, show [PATH], quit)");
                break;
        }
        Settle();
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Taps the object at path: a button when active and enabled, a toggle, or a press handler.
    /// </summary>
    public string Click(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            return "no active object " + path;
        }
        foreach (Component c in go.Components)
        {
            if (c is Button button)
            {
                if (!button.enabled)
                {
                    return "button is disabled: " + path;
                }
                Send(button.onClick.Invoke);
                return "clicked " + path;
            }
            if (c is Toggle toggle)
            {
                Send(() => toggle.isOn = true);
                return "toggled " + path;
            }
        }
        bool pressed = Press(go, true) | Press(go, false);
        return pressed ? "pressed " + path : "nothing to click at " + path;
    }

    /// <summary>
    /// Holds a finger on the object at path: pointer down, the game runs for the given seconds, pointer up.
    /// </summary>
    public string Hold(string path, float seconds)
    {
        GameObject go = GameObject.Find(path);
        if (go == null || !Press(go, true))
        {
            return "nothing to hold at " + path;
        }
        Wait(seconds);
        Press(go, false);
        return "held " + path;
    }

    // Sends pointer down (or up) to the object's press handlers; false when it has none.
    private static bool Press(GameObject go, bool down)
    {
        bool pressed = false;
        foreach (Component c in go.Components)
        {
            if (down && c is IPointerDownHandler d)
            {
                Send(() => d.OnPointerDown(new PointerEventData()));
                pressed = true;
            }
            if (!down && c is IPointerUpHandler u)
            {
                Send(() => u.OnPointerUp(new PointerEventData()));
                pressed = true;
            }
        }
        return pressed;
    }

    // The event system's part: a listener's exception is logged as the engine logs a script's, and the game goes on.
    private static void Send(Action listener)
    {
        try
        {
            listener();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public string Type(string path, string text)
    {
        GameObject go = GameObject.Find(path);
        foreach (Component c in go == null ? Array.Empty<Component>() : go.Components)
        {
            if (c is InputField field)
            {
                field.text = text;
                return "typed into " + path;
            }
        }
        return "no active input field " + path;
    }

    /// <summary>
    /// The phone's Back key: down in one frame, up in the next.
    /// </summary>
    public void Back()
    {
        Engine.KeyDown(KeyCode.Escape);
        Frame();
        Engine.KeyUp(KeyCode.Escape);
        Frame();
    }

    /// <summary>
    /// Lists the active objects under path that show a text, an input, a toggle or a button.
    /// </summary>
    public string Show(string path)
    {
        path = path.TrimEnd('/');
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            return "no active object " + path + "\n";
        }
        StringBuilder sb = new StringBuilder();
        Show(go.transform, path, sb);
        return sb.ToString();
    }

    private static void Show(Transform t, string path, StringBuilder sb)
    {
        // Inactive, or scaled to nothing by a closing animation.
        if (!t.gameObject.activeSelf || t.localScale.x == 0)
        {
            return;
        }
        StringBuilder what = new StringBuilder();
        foreach (Component c in t.gameObject.Components)
        {
            if (c is Text text && text.enabled && !string.IsNullOrEmpty(text.text))
            {
                what.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            }
            else if (c is InputField field)
            {
                what.Append(" [input \"" + field.text + "\"]");
            }
            else if (c is Toggle toggle)
            {
                what.Append(toggle.isOn ? " [toggle on]" : " [toggle off]");
            }
            else if (c is Button button)
            {
                what.Append(button.enabled ? " [button]" : " [button disabled]");
            }
        }
        if (what.Length > 0)
        {
            sb.Append(path).Append(what).Append('\n');
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            Show(child, path + "/" + child.gameObject.name, sb);
        }
    }

    /// <summary>
    /// Runs frames for the given seconds of game time.
    /// </summary>
    public void Wait(float seconds)
    {
        float end = Time.time + seconds;
        while (Time.time < end && !Engine.QuitRequested)
        {
            Frame();
        }
    }

    /// <summary>
    /// Runs frames until no request has been in flight for a few frames (10 s of game time at most).
    /// </summary>
    public void Settle()
    {
        float end = Time.time + 10f;
        int quiet = 0;
        while (quiet < 10 && Time.time < end && !Engine.QuitRequested)
        {
            Frame();
            quiet = Engine.PendingRequests == 0 ? quiet + 1 : 0;
        }
    }

    private void Frame()
    {
        Engine.Frame();
        // A request in flight keeps game time near real time, so its replies come in time.
        if (RealTime || Engine.PendingRequests > 0)
        {
            Thread.Sleep((int)(Engine.FrameStep * 1000));
        }
    }
}
