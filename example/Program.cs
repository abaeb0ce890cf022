using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads a scene, then reads one command a line from standard input until
/// it ends or the scripts quit.
/// </summary>
public static class Program
{
    static void Main (string[] args)
    {
        Start (args.Length > 0 ? args [0] : "menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine ()) != null)
        {
            Run (line);
        }
    }

    public static void Start (string scene)
    {
        Engine.Reset ();
        Engine.levels = new[] { "menu", "runner" };
        Engine.build = Scenes.Build;
        Application.LoadLevel (scene);
        Engine.Starts ();
    }

    /// <summary>
    /// Runs `object message [arg]`, `wait seconds` or `show`; what a command activates starts before
    /// the next one, as in the engine's next frame.
    /// </summary>
    public static void Run (string line)
    {
        string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? GameObject.Find (words [0]) : null;
        if (words.Length == 1 && words [0] == "show")
        {
            Console.Write (Engine.Screen ());
        } else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            for (int i = (int)Math.Round (seconds * 60); i > 0 && !Engine.quit; i--)
            {
                Engine.Frame ();
            }
        } else if (target != null)
        {
            target.SendMessage (words [1], words.Length > 2 ? Parse (words [2]) : null);
        } else if (words.Length > 0)
        {
            Console.WriteLine ("Unknown object or command: " + line);
        }
        Engine.Starts ();
    }

    static object Parse (string word)
    {
        if (int.TryParse (word, NumberStyles.Integer, CultureInfo.InvariantCulture, out int whole))
        {
            return whole;
        }
        if (float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        {
            return number;
        }
        return bool.TryParse (word, out bool flag) ? flag : word;
    }
}
