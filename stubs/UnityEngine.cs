// A plain stand-in for the Unity engine: only what src/ calls, plus Engine for the start
// (run one frame, drop a scene). Standard output is the screen, the log goes to standard error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> routines =
            new List<(MonoBehaviour, IEnumerator, float, int)>();
        internal static int frame;

        //one frame: Start, Update, the coroutines that are due, OnGUI
        public static void Frame(float deltaTime, params string[] buttons)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.down = buttons;
            foreach (MonoBehaviour s in Live())
            {
                if (!s.started)
                {
                    s.started = true;
                    s.Call("Start");
                }
            }
            foreach (MonoBehaviour s in Live())
            {
                s.Call("Update");
            }
            foreach (var r in routines.ToArray())
            {
                if (r.frame < frame && r.wake <= Time.time && r.owner.gameObject.activeSelf)
                {
                    routines.Remove(r);
                    r.owner.Resume(r.routine);
                }
            }
            foreach (MonoBehaviour s in Live())
            {
                s.Call("OnGUI");
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour s in scripts.ToArray())
            {
                if (s.enabled && s.gameObject.activeSelf)
                {
                    yield return s;
                }
            }
        }

        //drops the scene: its objects, scripts and coroutines
        public static void Clear()
        {
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            GUI.shown = null;
            Application.levelToLoad = -1;
        }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;
        /// <summary>
        /// Unity's activeInHierarchy also depends on parent objects, but this stub has no hierarchy
        /// and returns activeSelf.
        /// </summary>
        public bool activeInHierarchy => activeSelf;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// This only sets the flag, whereas Unity also calls OnEnable and OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            c.name = name;
            if (c is MonoBehaviour s)
            {
                Engine.scripts.Add(s);
                s.Call("Awake");
            }
            return c;
        }

        //active objects only
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that was never defined gives an empty array here, whereas Unity throws.
            return Engine.objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, null);
        }

        //runs the routine up to its next yield, then waits a frame or the seconds asked for
        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                Engine.routines.Add((this, routine, Time.time + wait, Engine.frame));
            }
        }

        /// <summary>
        /// Returns nothing here, while Unity returns a Coroutine handle that StopCoroutine accepts.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform
    {
        public Vector3 position;

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    //the speaker
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            // Prints the clip name to standard output instead of playing sound as Unity does.
            Console.WriteLine(clip.name);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public struct Rect
    {
        /// <summary>
        /// Ignores all four arguments, unlike Unity's Rect, which stores them.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Mathf
    {
        //a critically damped spring, stepped exactly over Time.deltaTime
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2f / smoothTime;
            float dt = Time.deltaTime;
            float offset = current - target;
            float e = (float)Math.Exp(-omega * dt);
            float push = (currentVelocity + omega * offset) * dt;
            currentVelocity = (currentVelocity - omega * push) * e;
            return target + (offset + push) * e;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class GUI
    {
        internal static string shown;

        /// <summary>
        /// Ignores the position and prints only when the text differs from the last call, whereas
        /// Unity draws the box on every OnGUI call.
        /// </summary>
        public static void Box(Rect position, string text)
        {
            if (text != shown)
            {
                Console.WriteLine(text);
            }
            shown = text;
        }
    }

    public static class Input
    {
        internal static string[] down = new string[0];

        public static string[] GetJoystickNames()
        {
            // Always empty here, while Unity lists the connected joysticks.
            return new string[0];
        }

        public static bool GetButtonDown(string buttonName)
        {
            return Array.IndexOf(down, buttonName) >= 0;
        }
    }

    public static class Application
    {
        public static int levelToLoad = -1;
        public static bool quitRequested;

        //loaded by the start after the frame
        public static void LoadLevel(int index)
        {
            levelToLoad = index;
        }

        public static void Quit()
        {
            // Only sets a flag that Play's main loop checks, whereas Unity closes the running
            // player.
            quitRequested = true;
        }
    }
}

namespace UnityEngine.UI
{
    //prints name: text when its text changes
    public class Text : Behaviour
    {
        string value;

        public string text
        {
            get { return value; }
            set
            {
                if (value != this.value)
                {
                    Console.WriteLine(name + ": " + value);
                }
                this.value = value;
            }
        }
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
