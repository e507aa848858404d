/*
 * Drives the game's scenes from a text script in place of the Unity player. Start resets
 * EngineHost, registers every scene and prefab through Scenes.RegisterAll, loads "Cover" and runs
 * two frames. Run feeds each line to RunLine, which splits it into a command and words and
 * dispatches it to helpers that find objects by path, tap them, set inputs, call methods through
 * reflection or print state. Every reply goes through one output delegate. Any exception a command
 * throws is printed as an error line and the script goes on with the next line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

// Plays Unity's part from a script: loads the scenes, taps, presses keys, moves time.
public class ScriptRunner
{
    /// <summary>
    /// One frame is a thirtieth of a second; "wait" turns seconds into frames at that rate, so
    /// "wait 0.5" rounds 15.0 to 15 frames.
    /// </summary>
    const float FrameTime = 1f / 30;
    readonly Action<string> output;

    public ScriptRunner(Action<string> output = null)
    {
        this.output = output ?? Console.WriteLine;
        // The engine's log and the runner's replies share this delegate, so they come out
        // interleaved in the order they happen.
        EngineHost.Log = this.output;
    }

    public void Start()
    {
        // Reset comes before registration and loading so the "Cover" load and the two frames after
        // it run on the engine's fresh state.
        EngineHost.Reset();
        Scenes.RegisterAll();
        SceneManager.LoadScene("Cover");
        EngineHost.Frames(2, FrameTime);
    }

    public void Run(TextReader reader)
    {
        string line;
        while ((line = reader.ReadLine()) != null)
            RunLine(line);
    }

    public void RunLine(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with '#' are skipped without being echoed.
        if (line == "" || line.StartsWith("#")) return;
        output("> " + line);
        // The command ends at the first blank or tab. For `call "Canvas/My Button" Foo.Bar 3` the
        // command is "call" and the words are "Canvas/My Button", "Foo.Bar" and "3".
        int space = line.IndexOfAny(new[] { ' ', '\t' });
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        var args = Split(rest);
        try
        {
            switch (command)
            {
                // load takes the rest of the line as it stands, so quotes are not removed from the
                // scene name.
                case "load": SceneManager.LoadScene(rest); break;
                case "frames": EngineHost.Frames(int.Parse(rest), FrameTime); break;
                case "wait": EngineHost.Frames((int)Math.Round(Float(rest) * 30), FrameTime); break;
                case "click": Click(rest); break;
                // The last word must be on or off; the words before it are joined with single
                // blanks to form the path. With no words, indexing throws and the catch below
                // reports it.
                case "toggle": SetToggle(string.Join(" ", args.Take(args.Count - 1)), OnOff(args[args.Count - 1])); break;
                case "key":
                    // The key name is matched to KeyCode ignoring case, and two frames run so the
                    // press is handled before the next line.
                    EngineHost.PressKey(Enum.Parse<KeyCode>(rest, true));
                    EngineHost.Frames(2, FrameTime);
                    break;
                case "axis": SetAxis(args[0], Float(args[1])); break;
                case "pinch": Pinch(args[0], Float(args[1])); break;
                case "button": CrossPlatformInputManager.SetButton(args[0], OnOff(args[1])); break;
                case "call": Call(args[0], args[1], args.Skip(2).ToArray()); break;
                case "show": Show(rest); break;
                case "prefs": Prefs(); break;
                case "setpref": SetPref(args[0], args[1], string.Join(" ", args.Skip(2))); break;
                case "data": Data(); break;
                default: output("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Method.Invoke wraps what the called method throws, so the inner exception is
            // reported instead.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    // Words split at blanks; "double quotes" keep a word with blanks together.
    static List<string> Split(string text)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in text)
        {
            // A quote switches quoting and marks the word as started, so `a "" b` gives "a", "",
            // "b". Quotes inside a word are dropped: ab"c d"e gives "abc de".
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any) words.Add(word.ToString());
                word.Clear();
                any = false;
            }
            else { word.Append(c); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on any machine locale.
    /// </summary>
    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool OnOff(string s)
    {
        // Only lowercase "on" and "off" are accepted.
        if (s == "on") return true;
        if (s == "off") return false;
        throw new FormatException("expected on or off, got " + s);
    }

    // The active root objects of the loaded scenes (DontDestroyOnLoad ones too).
    static IEnumerable<GameObject> Roots()
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
    }

    // The object at a path from an active root ("Canvas/Panel/Button"), itself active or not; else what GameObject.Find finds.
    GameObject Find(string path)
    {
        // "Canvas/Panel/Button" picks roots named "Canvas" and looks up "Panel/Button" under each
        // in turn. Transform.Find also reaches inactive children.
        path = path.Trim('"').TrimStart('/');
        int slash = path.IndexOf('/');
        string rootName = slash < 0 ? path : path.Substring(0, slash);
        foreach (var root in Roots().Where(r => r.name == rootName))
        {
            // A path without a slash returns the first root with that name.
            if (slash < 0) return root;
            var child = root.transform.Find(path.Substring(slash + 1));
            if (child != null) return child.gameObject;
        }
        var found = GameObject.Find(path);
        if (found == null) output("no object at " + path);
        return found;
    }

    // A tap reaches only what is shown: an object active in the hierarchy, its Button (if any) interactable.
    void Click(string path)
    {
        var go = Find(path);
        if (go == null) return;
        var button = go.GetComponent<Button>();
        // An inactive object, or a Button that is not interactable, gets a message and no handlers
        // run.
        if (!go.activeInHierarchy || button != null && !button.interactable) { output("nothing to tap at " + path); return; }
        // Pointer-up handlers on the object run before the Button's onClick.
        foreach (var handler in go.GetComponents<Component>().OfType<IPointerUpHandler>())
            handler.OnPointerUp(new PointerEventData());
        if (button != null) button.onClick.Invoke();
    }

    void SetToggle(string path, bool on)
    {
        var go = Find(path);
        if (go == null) return;
        var toggle = go.GetComponent<Toggle>();
        if (toggle == null) output("no Toggle at " + path);
        else toggle.isOn = on;
    }

    static void SetAxis(string name, float value)
    {
        // TX and TY go to ETCInput; every other axis name goes to CrossPlatformInputManager.
        if (name == "TX" || name == "TY") ETCInput.SetAxis(name, value);
        else CrossPlatformInputManager.SetAxis(name, value);
    }

    // EasyTouch's pinch over the UI object at path: the fingers moved delta pixels apart (negative: together).
    void Pinch(string path, float delta)
    {
        var go = Find(path);
        // The gesture counts as over the UI only when the object has a RectTransform; inactive
        // objects get no pinch.
        if (go != null && go.activeInHierarchy) EasyTouch.RaisePinch(new Gesture { deltaPinch = delta, isOverGui = go.transform is RectTransform, pickedUIElement = go });
    }

    // As the inspector or a context menu would: public methods, and those marked [ContextMenu].
    void Call(string path, string componentMethod, string[] args)
    {
        var go = Find(path);
        if (go == null) return;
        // The split is at the last dot, so "Game.Foo.Bar" means type "Game.Foo" and method "Bar".
        // This type text is matched against both Name and FullName. Without a dot, Substring
        // throws and the error is reported.
        int dot = componentMethod.LastIndexOf('.');
        string typeName = componentMethod.Substring(0, dot), methodName = componentMethod.Substring(dot + 1);
        var component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName);
        if (component == null) { output("no " + typeName + " on " + path); return; }
        MethodInfo method = null;
        // The search starts at the component's own type and climbs base types one level at a time.
        // The first method with the right name and argument count wins. Non-public methods qualify
        // only with [ContextMenu].
        for (var type = component.GetType(); type != null && method == null; type = type.BaseType)
            method = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length && (m.IsPublic || m.IsDefined(typeof(ContextMenu))));
        if (method == null) { output("no public or [ContextMenu] method " + methodName + " with " + args.Length + " arguments on " + typeName); return; }
        var parameters = method.GetParameters();
        var values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
            values[i] = Parse(args[i], parameters[i].ParameterType);
        var result = method.Invoke(method.IsStatic ? null : component, values);
        // Only non-void methods print a result; a null result prints "= " alone.
        if (method.ReturnType != typeof(void)) output("= " + result);
    }

    static object Parse(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return Float(text);
        if (type == typeof(bool)) return bool.Parse(text);
        // Enum names are matched ignoring case; any other type falls back to Convert.ChangeType
        // with invariant culture.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    void Show(string path)
    {
        if (path == "")
        {
            // An empty path prints the tree under every active root.
            foreach (var root in Roots().Where(r => r.activeSelf))
                Show(root.transform, 0);
            return;
        }
        var go = Find(path);
        if (go == null) return;
        // An inactive target prints only its name, marked inactive, not its children.
        if (!go.activeInHierarchy) output(go.name + " (inactive)");
        else Show(go.transform, 0);
    }

    void Show(Transform t, int depth)
    {
        // Two blanks per depth level, so a root's child is indented by two.
        var line = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
        var text = t.GetComponent<Text>();
        if (text != null) line.Append(" \"").Append(text.text).Append('"');
        var image = t.GetComponent<Image>();
        if (image != null)
        {
            line.Append(" [img ").Append(image.sprite != null ? image.sprite.name : "none");
            // Fill and alpha appear only when they differ from 1, with at most two decimals: 0.333
            // prints as 0.33.
            if (image.fillAmount != 1) line.Append(" fill ").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            if (image.color.a != 1) line.Append(" alpha ").Append(image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            line.Append(']');
        }
        var toggle = t.GetComponent<Toggle>();
        if (toggle != null) line.Append(toggle.isOn ? " [on]" : " [off]");
        var light = t.GetComponent<Light>();
        if (light != null) line.Append(" [light ").Append(light.intensity.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
        var renderer = t.GetComponent<Renderer>();
        // One texture name per shared material, "none" where the material or its texture is
        // missing.
        if (renderer != null) line.Append(" [tex ").Append(string.Join(", ", renderer.sharedMaterials.Select(m => m?.mainTexture?.name ?? "none"))).Append(']');
        if (t.GetComponent<Button>() != null) line.Append(" [button]");
        output(line.ToString());
        for (int i = 0; i < t.childCount; i++)
        {
            var child = t.GetChild(i);
            // Inactive children are skipped along with everything under them.
            if (child.gameObject.activeSelf) Show(child, depth + 1);
        }
    }

    // PlayerPrefs as the engine keeps them: { "ints": {...}, "floats": {...}, "strings": {...} } in the file
    // named by PLAYERPREFS_FILE (default playerprefs.json), written on every set.
    void Prefs()
    {
        string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
        if (string.IsNullOrEmpty(file)) file = "playerprefs.json";
        if (!File.Exists(file)) { output("(no prefs)"); return; }
        var values = new SortedDictionary<string, string>(StringComparer.Ordinal);
        using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            foreach (var kind in doc.RootElement.EnumerateObject())
                foreach (var p in kind.Value.EnumerateObject())
                    values[p.Name] = kind.Name == "strings" ? "\"" + p.Value.GetString() + "\"" : p.Value.GetRawText();
        foreach (var p in values)
            output(p.Key + " = " + p.Value);
    }

    static void SetPref(string type, string key, string value)
    {
        switch (type)
        {
            // The value is the remaining words rejoined with single blanks, so quotes are gone and
            // runs of blanks collapse. An unknown type throws, and RunLine prints the error.
            case "int": PlayerPrefs.SetInt(key, int.Parse(value, CultureInfo.InvariantCulture)); break;
            case "float": PlayerPrefs.SetFloat(key, Float(value)); break;
            case "string": PlayerPrefs.SetString(key, value); break;
            default: throw new FormatException("setpref takes int, float or string, not " + type);
        }
    }

    void Data()
    {
        var user = Main.Sington().GetUserData();
        // Only public instance properties declared on the user data's own type are listed, each
        // formatted with invariant culture.
        foreach (var p in user.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            output(p.Name + " = " + System.Convert.ToString(p.GetValue(user), CultureInfo.InvariantCulture));
    }
}
