// Stand-in for the Unity engine's player loop, scenes and static services (Time, Input, Debug, PlayerPrefs,
// Application, Screen, Resources, SceneManager). Engine is the stand-in-only part that Unity has no API for:
// the host and tests register scenes and prefabs, run frames, hold keys and ask whether Quit was called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static string activeScene;
        internal static double time;
        static List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static int building;
        static int frame;
        static bool inFrame;
        static string pendingScene;

        public static bool QuitCalled { get; internal set; }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string name, Func<GameObject> build)
        {
            prefabs[name] = build;
        }

        public static void HoldKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressed.Add(key);
            }
            else if (!down)
            {
                held.Remove(key);
            }
        }

        /// <summary>
        /// Destroys every object and forgets the saved prefs, the time, the keys and the social platform.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            toWake.Clear();
            held.Clear();
            pressed.Clear();
            PlayerPrefs.DeleteAll();
            time = 0;
            Time.timeScale = 1;
            pendingScene = null;
            QuitCalled = false;
            Social.Active = null;
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, LateUpdate, then destroys and scene loads.
        /// </summary>
        public static void Frame(float seconds)
        {
            inFrame = true;
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Running().ToList();
            behaviours.Where(b => !b.started).ToList().ForEach(b =>
            {
                b.started = true;
                b.Call("Start");
            });
            Running().Intersect(behaviours).ToList().ForEach(b => b.Call("Update"));
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.stopped && c.frame < frame && time >= c.resumeAt - 1e-6)
                {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.stopped);
            Running().Intersect(behaviours).ToList().ForEach(b => b.Call("LateUpdate"));
            toDestroy.OfType<GameObject>().ToList().ForEach(Remove);
            toDestroy.Clear();
            pressed.Clear();
            inFrame = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        /// <summary>
        /// The live objects that are active in the hierarchy.
        /// </summary>
        public static IEnumerable<GameObject> Active()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Active().SelectMany(go => go.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.awoken);
        }

        internal static GameObject Build(Func<GameObject> build)
        {
            building++;
            GameObject root = build();
            building--;
            if (building == 0)
            {
                List<MonoBehaviour> woken = toWake.ToList();
                toWake.Clear();
                woken.Where(b => b.gameObject.activeInHierarchy).ToList().ForEach(Wake);
            }
            return root;
        }

        internal static void Added(MonoBehaviour behaviour)
        {
            if (building > 0)
            {
                toWake.Add(behaviour);
            }
            else if (behaviour.gameObject.activeInHierarchy)
            {
                Wake(behaviour);
            }
        }

        internal static void Activated(GameObject go, bool active)
        {
            foreach (Transform t in go.transform.Subtree().Where(t => t.gameObject.activeInHierarchy == active))
            {
                foreach (MonoBehaviour behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!active)
                    {
                        behaviour.StopAllCoroutines();
                    }
                    else if (building == 0)
                    {
                        Wake(behaviour);
                    }
                }
            }
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            if (behaviour.enabled)
            {
                behaviour.Call("OnEnable");
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.stopped = true;
                return;
            }
            c.frame = frame;
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : time + wait.seconds;
        }

        static void Remove(GameObject go)
        {
            foreach (Transform t in go.transform.Subtree())
            {
                t.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.StopAllCoroutines());
                t.gameObject.components.ForEach(c => c.destroyed = true);
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
            }
            go.transform.parent = null;
        }

        internal static void Load(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            objects.Where(go => go.transform.parent == null && !go.keep).ToList().ForEach(Remove);
            activeScene = name;
            Build(() =>
            {
                scenes[name]();
                return null;
            });
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;

        public static float time
        {
            get { return (float)Engine.time; }
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.pressed.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Saved preferences, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            values.TryGetValue(key, out object value);
            return value is int number || int.TryParse(value as string, out number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitCalled = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Resources
    {
        /// <summary>
        /// A registered prefab, or a blank, named audio clip.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(AudioClip))
            {
                return (T)(Object)new AudioClip { name = path };
            }
            return (T)(Object)new GameObject(path, Engine.prefabs[path]);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads at once outside a frame, else at the end of the frame, as Unity does.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }
    }
}
