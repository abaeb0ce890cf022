// Stand-in for the Unity engine, not the engine: only the members that the scripts in src/ call,
// each doing that work as the engine does it. Engine.cs holds the life cycle and the frames.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of what the engine holds; a destroyed or missing Object is false and equals null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;

        public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;

        public static bool operator != (Object a, Object b) => !(a == b);

        /// <summary>
        /// Calls OnDisable, then destroys the object with its children.
        /// </summary>
        public static void Destroy (GameObject go)
        {
            // Destruction happens at once here, children first; Unity's Object.Destroy instead
            // waits until the end of the current frame.
            foreach (Transform child in go.transform.children.ToArray ())
            {
                Destroy (child.gameObject);
            }
            Engine.Disable (go);
            go.destroyed = true;
            go.components.ForEach (c => c.destroyed = true);
            go.transform.parent = null;
            Engine.objects.Remove (go);
            Engine.components.RemoveAll (c => c.destroyed);
        }

        public static void DontDestroyOnLoad (Component target)
        {
            target.gameObject.kept = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, on, started;

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T> () => gameObject.GetComponent<T> ();

        public bool CompareTag (string tag) => gameObject.tag == tag;

        /// <summary>
        /// What the screen print shows of this component, if anything.
        /// </summary>
        internal virtual string Screen => null;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component> ();
        internal bool kept;

        public GameObject (string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add (this);
            transform = new Transform { gameObject = this };
            components.Add (transform);
        }

        public GameObject gameObject => this;

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T> () where T : Component, new ()
        {
            T c = new T { gameObject = this };
            components.Add (c);
            Engine.components.Add (c);
            Engine.Wake (c);
            return c;
        }

        public T GetComponent<T> ()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default (T);
        }

        public void SetActive (bool value)
        {
            if (value != activeSelf)
            {
                if (!value)
                {
                    Engine.Disable (this);
                }
                activeSelf = value;
                Engine.Enable (this);
            }
        }

        /// <summary>
        /// Finds an active object by name.
        /// </summary>
        public static GameObject Find (string name) => Engine.objects.Find (go => go.name == name && go.activeInHierarchy);

        /// <summary>
        /// Calls the method, public or private, on each MonoBehaviour of this object that has one.
        /// </summary>
        public void SendMessage (string methodName, object value = null)
        {
            if (!Engine.Send (this, methodName, value))
            {
                Debug.LogError ("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform> ();
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            // The local position is left unchanged, so the world position moves with the new
            // parent; Unity's parent setter keeps the world position instead.
            set
            {
                parentTransform?.children.Remove (this);
                parentTransform = value;
                parentTransform?.children.Add (this);
            }
        }

        public Vector3 position => parent ? parent.position + localPosition : localPosition;

        public void Translate (Vector3 translation)
        {
            localPosition = localPosition + translation;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3 (float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

        /// <summary>
        /// Prints only x and y, with up to two decimals; Unity's Vector3.ToString prints all three
        /// components.
        /// </summary>
        public override string ToString () => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2 (float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2 (0, 1);

        public static Vector2 operator - (Vector2 v) => new Vector2 (-v.x, -v.y);

        public static Vector2 operator * (Vector2 v, float d) => new Vector2 (v.x * d, v.y * d);

        public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect (float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A trigger box of the given size at its object's world position; Engine.Frame sends
    /// OnTriggerEnter and OnTriggerExit.
    /// </summary>
    public class Collider : Component
    {
        public Vector2 size = new Vector2 (1, 1);
    }

    [System.AttributeUsage (System.AttributeTargets.Class)]
    public class RequireComponentAttribute : System.Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component here, while Unity adds
        /// it automatically.
        /// </summary>
        public RequireComponentAttribute (System.Type type)
        {
        }
    }

    /// <summary>
    /// Makes no sound: Play, Stop and PlayOneShot print one line each.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1, volume = 1, spatialBlend;

        public bool isPlaying { get; private set; }

        public void Play ()
        {
            isPlaying = true;
            Engine.Print ($"Sound {name}: Play {Describe (clip)}");
        }

        public void PlayOneShot (AudioClip oneShot)
        {
            Engine.Print ($"Sound {name}: PlayOneShot {Describe (oneShot)}");
        }

        public void Stop ()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Engine.Print ($"Sound {name}: Stop {clip?.name}");
            }
        }

        // A disabled or destroyed source stops, as in the engine.
        void OnDisable ()
        {
            Stop ();
        }

        string Describe (AudioClip c) => $"{c?.name}{(loop && c == clip ? " loop" : "")} pitch {pitch:0.##} volume {volume:0.##}{(mute ? " muted" : "")}";

        internal override string Screen => isPlaying ? "playing " + Describe (clip) : null;
    }
}
