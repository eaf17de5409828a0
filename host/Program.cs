// The start: plays the Unity player's part. It makes the boot scene (the "UI Root" object), runs the
// frame loop in real time and reads one command a line from standard input:
//   click PATH         a tap on the object at PATH (SendMessage "OnClick")
//   input PATH TEXT    types TEXT into the UIInput at PATH
//   wait SECONDS       lets the game run that long before the next command
//   screen             prints each active label's path and text
//   open VIEW          adds the view at Resources/VIEW under UI Root, as the scene held it
//   set [PATH] Class.field VALUE   the inspector's tick: that field of the Class component at PATH,
//                      or the static field when no PATH is given, set to VALUE
//   quit
using System;
using System.Collections.Concurrent;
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
        while (!Application.quitRequested)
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
                case "click": Find(arg)?.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); break;
                case "input": Input(arg); break;
                case "open": NGUITools.AddChild(GameObject.Find("UI Root"), Resources.Load(arg) as GameObject); break;
                case "set": Set(arg); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("no active object at " + path);
        return go;
    }

    /// <summary>The path may hold spaces: the text begins after the shortest start that names an input.</summary>
    static void Input(string arg)
    {
        for (int space = arg.IndexOf(' '); space >= 0; space = arg.IndexOf(' ', space + 1))
        {
            GameObject go = GameObject.Find(arg.Substring(0, space));
            UIInput field = go == null ? null : go.GetComponent<UIInput>();
            if (field == null) continue;
            field.value = arg.Substring(space + 1);
            return;
        }
        Console.WriteLine("no active UIInput at the start of " + arg);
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
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent) path = p.name + "/" + path;
        return path;
    }
}
