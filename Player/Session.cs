/*
 * Drives the game from text commands. The constructor resets the engine, sends its log and scene
 * loads to the output and registers the scenes. Start then loads Main, and Run passes each input
 * line to Execute. Execute splits the line on whitespace and dispatches on the first word:
 * stepping frames, sending messages, setting members by reflection, simulating input, or printing
 * the visible UI. Ended is shared by Run, Frames and quit. Once it is set, frames stop and no more
 * lines are read, and Run saves the preferences on the way out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The engine's part: registers the scenes, loads Main, runs the frames and carries out the typed
/// commands of PLAYER.md. It holds no game logic.
/// </summary>
public class Session
{
    readonly TextWriter output;

    public bool Ended { get; private set; }

    public Session(string prefsPath, TextWriter output)
    {
        this.output = output;
        // The engine is reset before the hooks are attached, so no handlers from an earlier
        // session stay attached.
        Engine.Reset();
        Engine.LogSink = (text, error) => output.WriteLine((error ? "error: " : "log: ") + text);
        Engine.SceneLoaded += name => output.WriteLine("scene " + name);
        PlayerPrefs.FilePath = prefsPath;
        Scenes.RegisterAll();
    }

    /// <summary>Builds the first scene.</summary>
    public void Start()
    {
        Engine.LoadScene("Main");
    }

    /// <summary>Reads one command a line until quit, the end of input or Application.Quit.</summary>
    public void Run(TextReader input)
    {
        string line;
        // Reading stops on the first null line or as soon as Ended is set. Each line is echoed
        // with a "> " prefix before it runs.
        while (!Ended && (line = input.ReadLine()) != null)
        {
            output.WriteLine("> " + line);
            Execute(line);
        }
        // Reached on quit, end of input or a game quit alike.
        PlayerPrefs.Save();
    }

    /// <summary>Runs n frames, or fewer if the game quits.</summary>
    public void Frames(int n)
    {
        // QuitRequested is checked after every step. For example, frames 10 with a quit on the
        // third step runs three frames and then sets Ended.
        for (int i = 0; i < n && !Ended; i++)
        {
            Engine.Step();
            if (Engine.QuitRequested)
            {
                output.WriteLine("player: the game quit");
                Ended = true;
            }
        }
    }

    public void Execute(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so repeated
        // spaces do not shift the word indices.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "frames": Frames(int.Parse(w[1], CultureInfo.InvariantCulture)); break;
                // Seconds are converted at 60 frames per second and rounded: for example, wait 1.5
                // runs 90 frames.
                case "wait": Frames((int)Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) * 60)); break;
                case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "click": Send(w[1], "OnClick", null); break;
                case "set": Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "press": bTouch.Press(w[1]); break;
                case "release": bTouch.Release(w[1]); break;
                case "touch": Input.SetFinger(int.Parse(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)); break;
                case "lift": Input.LiftFinger(int.Parse(w[1])); break;
                // Everything after the word "gui" and its space is passed on as the button text,
                // spaces included.
                case "gui": GUI.Click(line.Trim().Substring(4)); break;
                case "show": Show(); break;
                // Only exact ShowResult names are accepted. IsDefined with a string rejects
                // numeric strings that Enum.Parse alone would take.
                case "video": Advertisement.NextResult = Enum.IsDefined(typeof(ShowResult), w[1]) ? Enum.Parse<ShowResult>(w[1]) : throw new FormatException(); break;
                // One frame is run after the toggle, so the change is stepped through at once.
                case "pause": Engine.Pause(true); Frames(1); break;
                case "resume": Engine.Pause(false); Frames(1); break;
                case "quit": Ended = true; break;
                default: output.WriteLine("player: unknown command " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            output.WriteLine("player: cannot read \"" + line.Trim() + "\"");
        }
    }

    static GameObject FindAny(string name)
    {
        // Active objects are preferred, but an inactive one is still found, so Set can reach
        // hidden panels.
        return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && Matches(g, name))
            ?? Engine.SceneObjects().FirstOrDefault(g => Matches(g, name));
    }

    /// <summary>
    /// A name containing a slash is matched against the end of the object's path after leading
    /// slashes are removed. A plain name must equal the object's name exactly.
    /// </summary>
    static bool Matches(GameObject g, string name) { return name.Contains("/") ? Engine.PathOf(g).EndsWith(name.TrimStart('/')) : g.name == name; }

    /// <summary>
    /// Tries bool, then int, then float, then falls back to the raw string: "3" becomes 3, "3.5"
    /// becomes 3.5f, "abc" stays text. A null argument sends the message without a value.
    /// </summary>
    static object ParseArg(string arg)
    {
        if (arg == null) return null;
        if (arg == "true" || arg == "false") return arg == "true";
        if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) return i;
        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
        return arg;
    }

    /// <summary>SendMessage to the active object, as a button does, then one frame.</summary>
    void Send(string objectName, string message, string arg)
    {
        // Only an active object is looked up here, as a button could only be pressed while shown.
        GameObject go = GameObject.Find(objectName);
        if (go == null)
        {
            output.WriteLine("player: no active object " + objectName);
            return;
        }
        // The store's purchase callback is the store's to call; here it answers unpaid.
        if (message == "BuySuccess")
        {
            output.WriteLine("player: BuySuccess is the store's callback, and the store here answers unpaid");
            return;
        }
        // The message is sent only if some MonoBehaviour on the object declares a method of that
        // name that takes at most one parameter.
        bool known = go.GetComponents<MonoBehaviour>().Any(c => HasMethod(c.GetType(), message));
        if (!known)
        {
            output.WriteLine("player: " + objectName + " has no " + message);
            return;
        }
        object value = ParseArg(arg);
        if (value == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        // One frame is run after the message, so its effects appear before the next command.
        Frames(1);
    }

    static bool HasMethod(Type t, string name)
    {
        // Walks up the base types, stopping before MonoBehaviour, with DeclaredOnly set per level.
        // This way, private methods of a base class are found too.
        for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == name && m.GetParameters().Length <= 1))
                return true;
        return false;
    }

    /// <summary>Sets a field or property of a component as the inspector would.</summary>
    void Set(string objectName, string target, string value)
    {
        GameObject go = FindAny(objectName);
        // The target has the form Type.member, split at the first dot: for example,
        // GameCenterGUI.enabled.
        int dot = target.IndexOf('.');
        if (go == null || dot < 0)
        {
            output.WriteLine("player: no object " + objectName);
            return;
        }
        string typeName = target.Substring(0, dot), member = target.Substring(dot + 1);
        // The first component whose short type name matches exactly.
        Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == typeName);
        if (c == null)
        {
            output.WriteLine("player: " + objectName + " has no " + typeName);
            return;
        }
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = c.GetType().GetField(member, flags);
        // A field is tried first. A property is used only when no field has that name, and a
        // read-only property is refused below.
        PropertyInfo p = f == null ? c.GetType().GetProperty(member, flags) : null;
        Type type = f != null ? f.FieldType : p?.PropertyType;
        if (type == null || (p != null && !p.CanWrite))
        {
            output.WriteLine("player: " + typeName + " has no " + member);
            return;
        }
        if (value == "BuySuccess")
        {
            output.WriteLine("player: BuySuccess is the store's callback, and the store here answers unpaid");
            return;
        }
        // Enums are parsed by name, and anything else is converted with invariant culture: "true"
        // for a bool becomes true. A conversion failure is caught in Execute. Unlike Send, no
        // frame is run afterwards.
        object v = type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (f != null) f.SetValue(c, v);
        else p.SetValue(c, v);
    }

    /// <summary>The scene, each active widget with what it shows, then the OnGUI labels and buttons.</summary>
    public void Show()
    {
        output.WriteLine("scene " + Engine.ActiveScene);
        foreach (GameObject go in Engine.SceneObjects())
        {
            // Inactive objects are skipped. Each active object prints one line for each label,
            // sprite, slider or image component it has.
            if (!go.activeInHierarchy) continue;
            foreach (Component c in go.GetComponents<Component>())
            {
                string text = null;
                if (c is UILabel l) text = "label \"" + l.text + "\"";
                else if (c is UISprite s) text = "sprite " + s.spriteName;
                else if (c is UISlider sl) text = "slider " + sl.value.ToString("0.00", CultureInfo.InvariantCulture);
                else if (c is UnityEngine.UI.Image im) text = "image " + im.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
                if (text != null) output.WriteLine(Engine.PathOf(go) + ": " + text);
            }
        }
        // The OnGUI labels and buttons are those recorded during the most recently stepped frame.
        foreach (string g in GUI.LastFrame) output.WriteLine("gui: " + g);
    }
}
