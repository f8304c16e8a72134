// The start: plays Unity's part. It loads SceneLoad, then reads one command a line from standard
// input (or the file named as the argument) and runs the frames each one takes:
//   tap NAME       a touch that starts and lifts on the object NAME
//   drag NAME DX   a touch that starts on NAME (- for empty screen), moves DX world units sideways and lifts
//   key Escape     one key press (Escape or Space)
//   wait S         S seconds of game time, at 60 frames a second
//   show           the scene's name and each active object, with its text or sprite id
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        Run(args.Length > 0 ? new StreamReader(args[0]) : Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        Engine.Out = output;
        Scenes.Register();
        Engine.LoadScene("SceneLoad");
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
            Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        output.Flush();
    }

    static bool Number(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static void Command(string[] word)
    {
        if (word.Length == 0) return;
        if (word[0] == "tap" && word.Length == 2) Touch(word[1], 0);
        else if (word[0] == "drag" && word.Length == 3 && Number(word[2], out var dx)) Touch(word[1], dx);
        else if (word[0] == "key" && word.Length == 2 && Enum.TryParse<KeyCode>(word[1], out var key) && key != KeyCode.None)
        {
            Input.key = key;
            Engine.Step();
        }
        else if (word[0] == "wait" && word.Length == 2 && Number(word[1], out var seconds))
            for (int i = 0; i < Math.Round(seconds * Application.targetFrameRate) && !Engine.quit; i++) Engine.Step();
        else if (word[0] == "show" && word.Length == 1) Show();
        else Engine.Print("unknown command: " + string.Join(" ", word));
    }

    static bool On(Behaviour collider) { return collider != null && collider.enabled; }

    /// <summary>The active object of that name with an enabled collider.</summary>
    static GameObject Pick(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy && (On(o.GetComponent<BoxCollider2D>()) || On(o.GetComponent<BoxCollider>())));
    }

    /// <summary>One frame for the touch start (mouse button 0 down over the object), one for the lift.</summary>
    static void Touch(string name, float dx)
    {
        var picked = name == "-" ? null : Pick(name);
        if (name != "-" && picked == null) { Engine.Print("nothing to touch named " + name); return; }
        Input.mouse = true;
        Input.pointed = picked;
        EasyTouch.Touch(picked);
        Engine.Step();
        EasyTouch.Lift(name == "-" ? null : Pick(name), dx);
        Engine.Step();
        Input.pointed = null;
    }

    static void Show()
    {
        Engine.Print("show " + Engine.sceneName);
        foreach (var (o, depth) in Engine.Hierarchy().Where(h => h.Item1.activeInHierarchy))
        {
            var text = o.GetComponent<TextMesh>()?.text;
            var sprite = o.GetComponent<tk2dSprite>();
            var shown = !string.IsNullOrEmpty(text) ? " \"" + text.Replace("\n", "\\n") + "\"" : sprite != null ? " #" + sprite.spriteId : "";
            Engine.Print(new string(' ', 2 * depth + 2) + o.name + shown);
        }
    }
}
