// Stand-in for the Unity engine's runtime, not the engine: the life cycle, the frames, the
// triggers and the static services that the scripts call; the host (example/) builds the scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it loads scenes that the host builds, runs frames and prints
    /// the screen.
    /// </summary>
    public static class Engine
    {
        public static string[] levels = new string[0];
        public static Action<string> build;
        public static bool quit;
        internal static List<GameObject> objects = new List<GameObject> ();
        internal static List<Component> components = new List<Component> ();
        static bool loading;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

        public static void Print (string line)
        {
            Console.WriteLine (line);
        }

        /// <summary>
        /// A fresh start: every object is destroyed and time runs again.
        /// </summary>
        public static void Reset ()
        {
            objects.FindAll (go => go.transform.parent == null).ForEach (Object.Destroy);
            touching.Clear ();
            Time.timeScale = 1;
            quit = false;
        }

        /// <summary>
        /// Destroys what DontDestroyOnLoad did not keep, has the host build the scene, then wakes
        /// each active component in creation order.
        /// </summary>
        internal static void Load (string level)
        {
            objects.FindAll (go => !go.kept && go.transform.parent == null).ForEach (Object.Destroy);
            Application.loadedLevel = Array.IndexOf (levels, level);
            loading = true;
            build (level);
            loading = false;
            foreach (Component c in components.ToArray ())
            {
                Wake (c);
            }
        }

        internal static void Wake (Component c)
        {
            if (loading || c.destroyed || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call (c, "Awake");
            }
            if (!c.on && c.gameObject.activeInHierarchy)
            {
                c.on = true;
                Call (c, "OnEnable");
            }
        }

        internal static void Enable (GameObject go)
        {
            foreach (Component c in Tree (go))
            {
                Wake (c);
            }
        }

        internal static void Disable (GameObject go)
        {
            foreach (Component c in Tree (go))
            {
                if (c.on)
                {
                    c.on = false;
                    Call (c, "OnDisable");
                }
            }
        }

        static List<Component> Tree (GameObject go)
        {
            List<Component> list = new List<Component> (go.components);
            foreach (Transform child in go.transform.children.ToArray ())
            {
                list.AddRange (Tree (child.gameObject));
            }
            return list;
        }

        /// <summary>
        /// Calls Start on each enabled component that has not started.
        /// </summary>
        public static void Starts ()
        {
            foreach (Component c in components.ToArray ())
            {
                if (c.on && !c.started)
                {
                    c.started = true;
                    Call (c, "Start");
                }
            }
        }

        /// <summary>
        /// One frame: due Starts, every Update, then the triggers that began or ended.
        /// </summary>
        public static void Frame ()
        {
            Starts ();
            foreach (Component c in components.ToArray ())
            {
                if (c.on && c.started)
                {
                    Call (c, "Update");
                }
            }

            List<Collider> colliders = components.FindAll (c => c.on && c is Collider).ConvertAll (c => (Collider)c);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (Overlap (colliders [i], colliders [j]))
                    {
                        now.Add ((colliders [i], colliders [j]));
                    }
                }
            }
            HashSet<(Collider, Collider)> began = new HashSet<(Collider, Collider)> (now);
            began.ExceptWith (touching);
            touching.ExceptWith (now);
            foreach ((Collider a, Collider b) in touching)
            {
                Trigger (a, b, "OnTriggerExit");
            }
            foreach ((Collider a, Collider b) in began)
            {
                Trigger (a, b, "OnTriggerEnter");
            }
            touching = now;
        }

        static bool Overlap (Collider a, Collider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs (p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs (p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        static void Trigger (Collider a, Collider b, string message)
        {
            if (a.on && b.on)
            {
                Send (a.gameObject, message, b);
            }
            // The first message may have destroyed either object.
            if (a.on && b.on)
            {
                Send (b.gameObject, message, a);
            }
        }

        internal static bool Send (GameObject go, string message, object value)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray ())
            {
                found |= c is MonoBehaviour && Call (c, message, value);
            }
            return found;
        }

        /// <summary>
        /// Calls the method by name, filling parameters past the value with their defaults; an
        /// exception is logged and the frame goes on, as in the engine.
        /// </summary>
        static bool Call (Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
            {
                return false;
            }
            try
            {
                ParameterInfo[] ps = m.GetParameters ();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    Type t = ps [i].ParameterType;
                    args [i] = i > 0 || value == null ? ps [i].DefaultValue : t.IsInstanceOfType (value) ? value : Convert.ChangeType (value, t);
                }
                m.Invoke (c, args);
            } catch (Exception e)
            {
                Debug.LogError ((e.InnerException ?? e).ToString ());
            }
            return true;
        }

        /// <summary>
        /// Each active object in hierarchy order with its position and what its widgets show.
        /// </summary>
        public static string Screen ()
        {
            StringBuilder sb = new StringBuilder ();
            objects.FindAll (go => go.transform.parent == null).ForEach (go => Show (go, 0, sb));
            return sb.ToString ();
        }

        static void Show (GameObject go, int depth, StringBuilder sb)
        {
            if (go.activeSelf)
            {
                sb.Append (' ', depth * 2).Append (go.name).Append (' ').Append (go.transform.position);
                go.components.FindAll (c => c.Screen != null).ForEach (c => sb.Append (", ").Append (c.Screen));
                sb.AppendLine ();
                go.transform.children.ForEach (t => Show (t.gameObject, depth + 1, sb));
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Frames run at 60 a second of game time.
        /// </summary>
        public static float deltaTime => timeScale / 60;
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            Engine.Print ("Log: " + message);
        }

        public static void LogWarning (object message)
        {
            Engine.Print ("Warning: " + message);
        }

        public static void LogError (object message)
        {
            Engine.Print ("Error: " + message);
        }
    }

    /// <summary>
    /// Keeps its keys in a file beside the program, so values survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read ()
        {
            Dictionary<string, string> values = new Dictionary<string, string> ();
            foreach (string line in File.Exists (file) ? File.ReadAllLines (file) : new string[0])
            {
                string[] pair = line.Split ('\t');
                values [pair [0]] = pair [1];
            }
            return values;
        }

        static void Write (Dictionary<string, string> values)
        {
            List<string> lines = new List<string> ();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add (pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines (file, lines);
        }

        public static string GetString (string key, string defaultValue = "") => Read ().TryGetValue (key, out string value) ? value : defaultValue;

        public static int GetInt (string key, int defaultValue = 0) => int.Parse (GetString (key, defaultValue.ToString ()));

        public static void SetString (string key, string value)
        {
            Dictionary<string, string> values = Read ();
            values [key] = value;
            Write (values);
        }

        public static void SetInt (string key, int value)
        {
            SetString (key, value.ToString ());
        }

        public static void DeleteAll ()
        {
            Write (new Dictionary<string, string> ());
        }
    }

    public static class Resources
    {
        /// <summary>
        /// One AudioClip per file in Resources/path beside the program, named after the file.
        /// </summary>
        public static Object[] LoadAll (string path)
        {
            string dir = Path.Combine (AppContext.BaseDirectory, "Resources", path);
            string[] files = Directory.Exists (dir) ? Directory.GetFiles (dir) : new string[0];
            Array.Sort (files);
            return Array.ConvertAll (files, f => (Object)new AudioClip { name = Path.GetFileNameWithoutExtension (f) });
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        /// <summary>
        /// Loads a scene of Engine.levels by name.
        /// </summary>
        public static void LoadLevel (string name)
        {
            Engine.Load (name);
        }

        public static void Quit ()
        {
            Engine.Print ("Quit");
            Engine.quit = true;
        }

        public static void OpenURL (string url)
        {
            Engine.Print ("OpenURL " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate ()
        {
            Engine.Print ("Vibrate");
        }
    }
}
