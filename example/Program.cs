/*
 * The start: plays Unity's part. It loads build scene 0 and runs the frame loop, taking one command
 * a line on standard input (wait, send, key, drag, look) until the input ends or the game quits.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null) { Do(line); }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (word.FirstOrDefault())
        {
            case null: break;
            case "wait": Engine.Run(Number(word[1])); break;
            case "send":
                Find(word[1])?.SendMessage(word[2], word.Length > 3 ? Value(string.Join(" ", word.Skip(3))) : null);
                Engine.Frame();
                break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(word[1])); break;
            case "drag": Drag(Find(word[1]), Number(word[2]), Number(word[3])); break;
            case "look": Look(); break;
            default: Console.WriteLine("Unknown command: " + word[0]); break;
        }
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static object Value(string word)
    {
        if (int.TryParse(word, out int i)) { return i; }
        if (bool.TryParse(word, out bool b)) { return b; }
        return word;
    }

    static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found == null) { Console.WriteLine("No active object named " + name); }
        return found;
    }

    /// <summary>The event system's part: a drag over a few frames, the mouse moving by dx, dy.</summary>
    static void Drag(GameObject target, float dx, float dy)
    {
        if (target == null) { return; }
        var data = new PointerEventData();
        target.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data);
        Engine.Frame();
        for (int i = 0; i < 4; i++)
        {
            Input.mousePosition += new Vector3(dx / 4, dy / 4, 0);
            Engine.Frame();
            target.GetComponent<IDragHandler>()?.OnDrag(data);
        }
        target.GetComponent<IEndDragHandler>()?.OnEndDrag(data);
        Engine.Frame();
    }

    /// <summary>The renderer's part: the active scene and its active objects, with their texts and slider values.</summary>
    static void Look()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine("Scene " + scene.buildIndex + ": " + scene.name);
        foreach (var o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            int depth = 0;
            for (var t = o.transform.parent; t != null; t = t.parent) { depth++; }
            var text = o.GetComponent<Text>();
            var slider = o.GetComponent<Slider>();
            Console.WriteLine(new string(' ', 2 * depth) + o.name + (text != null ? " \"" + text.text + "\"" : "") + (slider != null ? " = " + slider.value : ""));
        }
    }
}
