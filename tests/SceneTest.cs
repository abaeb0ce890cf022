using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes from a clean PlayerPrefs, typing commands as a player would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest ()
    {
        PlayerPrefs.DeleteAll ();
    }

    /// <summary>
    /// Runs each command through the example; "menu" or "runner" starts that scene afresh. Returns
    /// what was printed.
    /// </summary>
    protected static string Run (params string[] commands)
    {
        return Printed (() => Array.ForEach (commands, c =>
        {
            if (c == "menu" || c == "runner")
            {
                Program.Start (c);
            } else
            {
                Program.Run (c);
            }
        }));
    }

    protected static string Printed (Action action)
    {
        StringWriter output = new StringWriter ();
        Console.SetOut (output);
        action ();
        return output.ToString ();
    }

    protected static bool Shown (string name)
    {
        return GameObject.Find (name) != null;
    }

    protected static T Find<T> (string name)
    {
        return GameObject.Find (name).GetComponent<T> ();
    }

    /// <summary>
    /// Loads the scene again with a change to its built objects, as the inspector would set them.
    /// </summary>
    protected static void LoadWith (string scene, string name, Action<GameObject> change)
    {
        Run (scene);
        Engine.build = s =>
        {
            Scenes.Build (s);
            change (GameObject.Find (name));
        };
        Printed (() => Application.LoadLevel (scene));
        Engine.Starts ();
    }
}
