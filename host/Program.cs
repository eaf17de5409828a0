// The start: plays the Unity player's part. It makes the boot scene (the "UI Root" object), runs the
// frame loop in real time and reads one command a line from standard input:
//   click PATH         a tap on the object at PATH (UICamera.onPress, SendMessage "OnClick"); it takes the selection
//   input PATH TEXT    selects the UIInput at PATH, as a tap does, and types TEXT into it
//   drag PATH X Y      holds the EasyJoystick at PATH at X,Y (each -1 to 1) until `drag PATH 0 0`
//   wait SECONDS       lets the game run that long before the next command
//   screen             prints each active label's path and text (with Name#N where names repeat)
//   open VIEW          adds the view at Resources/VIEW under UI Root, as the scene held it
//   set [PATH] Class.field VALUE   the inspector's tick: that field of the Class component at PATH,
//                      or the static field when no PATH is given, set to VALUE
//   quit
// A step Name#N of a PATH is the N-th active object of that name (list rows are all "X(Clone)").
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true };
        reader.Start();

        new GameObject("UI Root", typeof(GameValues), typeof(GameStart));
        EngineLoop.Paced = true;

        float waitUntil = 0f;
        while (true)
        {
            EngineLoop.Frame();
            if (Time.time < waitUntil || !commands.TryTake(out string command)) continue;
            string[] parts = command.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": break;
                case "quit": return;
                case "wait": waitUntil = Time.time + float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture); break;
                case "screen": Screen(); break;
                case "click": Tap(Find(arg)); break;
                case "input": Input(arg); break;
                case "drag": Drag(arg); break;
                case "open": NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(arg) as GameObject); break;
                case "set": Set(arg); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = At(path);
        if (go == null) Console.WriteLine("no active object at " + path);
        return go;
    }

    /// <summary>
    /// As GameObject.Find, where a step Name#N is the N-th (from 1) active object of that name: among
    /// the children of the step before it, or in the whole scene when it is the first step.
    /// </summary>
    static GameObject At(string path)
    {
        int hash = path.LastIndexOf('#');
        if (hash < 0) return GameObject.Find(path);
        int start = path.LastIndexOf('/', hash) + 1, end = path.IndexOf('/', hash);
        if (end < 0) end = path.Length;
        GameObject parent = start == 0 ? null : At(path.Substring(0, start - 1));
        if (start > 0 && parent == null) return null;
        IEnumerable<GameObject> among = start == 0 ? UnityEngine.Object.FindObjectsOfType<GameObject>() : parent.transform.Cast<Transform>().Select(t => t.gameObject);
        string name = path.Substring(start, hash - start);
        GameObject go = among.Where(g => g != null && g.name == name && g.activeInHierarchy).Skip(int.Parse(path.Substring(hash + 1, end - hash - 1)) - 1).FirstOrDefault();
        if (go == null || end == path.Length) return go;
        Transform rest = go.transform.Find(path.Substring(end + 1));
        return rest != null && rest.gameObject.activeInHierarchy ? rest.gameObject : null;
    }

    /// <summary>The object that the last tap or input chose, as NGUI's UICamera.selectedObject.</summary>
    static GameObject selected;

    /// <summary>A tap: a press and its release (UICamera.onPress), the selection moves to the object (OnSelect, as UICamera sends it), then OnClick.</summary>
    static void Tap(GameObject go)
    {
        if (go == null) return;
        if (UICamera.onPress != null) { UICamera.onPress(go, true); UICamera.onPress(go, false); }
        Select(go);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    static void Select(GameObject go)
    {
        if (selected == go) return;
        if (selected != null) selected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
        selected = go;
        go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The path may hold spaces: the text begins after the shortest start that names an input (none: empty).</summary>
    static void Input(string arg)
    {
        foreach (int end in Enumerable.Range(1, arg.Length).Where(i => i == arg.Length || arg[i] == ' '))
        {
            GameObject go = At(arg.Substring(0, end));
            UIInput field = go == null ? null : go.GetComponent<UIInput>();
            if (field == null) continue;
            Select(go);
            field.value = end < arg.Length ? arg.Substring(end + 1) : "";
            return;
        }
        Console.WriteLine("no active UIInput at the start of " + arg);
    }

    /// <summary>The path may hold spaces: X and Y are the last two words.</summary>
    static void Drag(string arg)
    {
        string[] words = arg.Split(' ');
        if (words.Length < 3) { Console.WriteLine("drag PATH X Y"); return; }
        EasyJoystick stick = Find(string.Join(" ", words, 0, words.Length - 2))?.GetComponent<EasyJoystick>();
        if (stick == null) { Console.WriteLine("no EasyJoystick there"); return; }
        System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
        stick.JoystickAxis = new Vector2(float.Parse(words[words.Length - 2], c), float.Parse(words[words.Length - 1], c));
    }

    /// <summary>[PATH] Class.field VALUE: the value is parsed to the field's type (bool, int, float, string, enum).</summary>
    static void Set(string arg)
    {
        Match m = Regex.Match(arg, @"^(?:(.*?) )?(\w+)\.(\w+) (.*)$");
        Type type = !m.Success ? null : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(m.Groups[2].Value)).FirstOrDefault(t => t != null);
        FieldInfo field = type?.GetField(m.Groups[3].Value, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        if (field == null) { Console.WriteLine("no field " + arg); return; }
        object target = m.Groups[1].Success ? Find(m.Groups[1].Value)?.GetComponent(type) : null;
        if (m.Groups[1].Success && target == null) { Console.WriteLine("no " + type.Name + " at " + m.Groups[1].Value); return; }
        string text = m.Groups[4].Value;
        field.SetValue(target, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text) : Convert.ChangeType(text, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
    }

    static void Screen()
    {
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            if (label.enabled && label.text.Length > 0) Console.WriteLine(PathOf(label.transform) + ": " + label.text);
        Console.WriteLine("--");
    }

    static string PathOf(Transform t)
    {
        string path = StepOf(t);
        for (Transform p = t.parent; p != null; p = p.parent) path = StepOf(p) + "/" + path;
        return path;
    }

    /// <summary>The object's name, with #N when active siblings share it: the step that At reads.</summary>
    static string StepOf(Transform t)
    {
        if (t.parent == null) return t.name;
        List<Transform> same = t.parent.Cast<Transform>().Where(s => s.name == t.name && s.gameObject.activeInHierarchy).ToList();
        return same.Count > 1 ? t.name + "#" + (same.IndexOf(t) + 1) : t.name;
    }
}
