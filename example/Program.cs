// The start of the game: registers its scenes, loads the first (menu, or the one named) and plays it
// frame by frame from commands on standard input, one a line:
//   KEY ... [xN]  hold these keys for N frames (1 by default); a bare number N waits N frames
//   click NAME    the mouse clicks that object
//   show NAME     prints what a player would see of that object
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    static string levelShown;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "menu");
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        levelShown = null;
        Engine.Play(scene);
        Report();
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string name = command.Trim().Substring(words[0].Length).Trim();
        if (words[0] == "click")
        {
            Find(name)?.SendMessage("OnMouseDown");
            Frame(new KeyCode[0]);
            return;
        }
        if (words[0] == "show")
        {
            Show(name);
            return;
        }
        int frames = 1;
        var keys = new List<KeyCode>();
        foreach (string word in words)
        {
            if (int.TryParse(word.TrimStart('x'), out int n))
                frames = n;
            else if (Enum.TryParse(word, out KeyCode key))
                keys.Add(key);
            else
            {
                Console.WriteLine("unknown key " + word);
                return;
            }
        }
        for (int k = 0; k < frames; k++)
            Frame(keys);
    }

    /// <summary>An object of the current scene by name, hidden ones and copies included.</summary>
    public static GameObject Find(string name) =>
        Scenes.named.TryGetValue(name, out var go) && go ? go : GameObject.Find(name);

    static void Frame(IEnumerable<KeyCode> keys)
    {
        Engine.Frame(keys);
        Report();
    }

    static void Report()
    {
        if (Application.loadedLevelName != levelShown)
            Console.WriteLine("level " + (levelShown = Application.loadedLevelName));
    }

    static void Show(string name)
    {
        var go = Find(name);
        if (!go)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        var t = go.transform;
        Console.WriteLine($"{go.name}: position {t.position}, rotation {t.rotation}, {(go.activeSelf ? "active" : "hidden")}, tag {go.tag}, {t.childCount} children");
        foreach (var c in go.GetComponents<Component>().Skip(1))
            Console.WriteLine("  " + Describe(c));
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case MonoBehaviour b:
                var game = b.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.DeclaringType.Assembly != typeof(Component).Assembly);
                var values = game.OfType<FieldInfo>().Select(f => f.Name + " " + Text(f.GetValue(b)))
                    .Concat(game.OfType<PropertyInfo>().Select(p => p.Name + " " + Text(p.GetValue(b))));
                return b.GetType().Name + (b.enabled ? "" : " (off)") + ": " + string.Join(", ", values);
            case Renderer r:
                return $"{r.GetType().Name}: colour {r.sharedMaterial?.color}, offset {r.sharedMaterial?.GetTextureOffset("_MainTex")}";
            case Light l:
                return "Light: intensity " + Text(l.intensity);
            case Camera cam:
                return $"Camera: background {cam.backgroundColor}, ambient {RenderSettings.ambientLight}";
            case Animation a:
                return "Animation: playing " + a.playing;
            case ParticleSystem p:
                return "ParticleSystem: " + (p.isPlaying ? "playing" : "stopped");
            case Collider box:
                return "Collider: " + (box.enabled ? "on" : "off") + (box.isTrigger ? ", trigger" : "");
            case MeshFilter f:
                return $"MeshFilter: {f.sharedMesh?.triangles.Length / 6} quads";
        }
        return c.GetType().Name;
    }

    static string Text(object value)
    {
        switch (value)
        {
            case null: return "null";
            case string s: return "\"" + s + "\"";
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            case GameObject go: return go.name;
            case Component c: return c.gameObject.name;
            case Material m: return m.color.ToString();
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
        }
        return value.ToString();
    }
}
