// The start: plays the Unity player's part. It makes the boot scene (the "UI Root" object), runs the
// frame loop in real time and reads one command a line from standard input:
//   click PATH         a tap on the object at PATH (SendMessage "OnClick")
//   input PATH TEXT    types TEXT into the UIInput at PATH
//   drag PATH X Y      holds the EasyJoystick at PATH at X,Y (each -1 to 1) until `drag PATH 0 0`
//   wait SECONDS       lets the game run that long before the next command
//   screen             prints each active label's path and text
//   quit
using System;
using System.Collections.Concurrent;
using System.Text;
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
                case "drag": Drag(arg); break;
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
