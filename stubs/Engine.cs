// Stand-in for the Unity player and the host's side of it: the scenes and prefabs that the host
// registers, the frame loop (Awake, Start, Update, coroutines, the ad results, delayed Destroy and
// scene loads at the end of a frame) and the taps and button presses that the host feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        const float Tolerance = 0.0001f;

        /// <summary>
        /// As on a phone with no connection: sign-in fails and no ad is ready. OFFLINE=1 sets it.
        /// </summary>
        public static bool Offline = Environment.GetEnvironmentVariable("OFFLINE") == "1";

        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static int activeScene;
        internal static int? sceneToLoad;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wakeAt;
            public int frame;
        }

        /// <summary>
        /// Registers the next scene in build order; build creates its objects.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// Loads the first scene; its objects wake on the first frame.
        /// </summary>
        public static void Start()
        {
            Load(0);
        }

        /// <summary>
        /// Forgets everything, as a new start of the player does; the saves are read again from disk.
        /// </summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            scenes.Clear();
            routines.Clear();
            doomed.Clear();
            later.Clear();
            touches.Clear();
            frame = 0;
            Time.time = 0f;
            sceneToLoad = null;
            PlayerPrefs.Forget();
            Social.user = new Social.LocalUser();
            Advertisements.Advertisement.Result = Advertisements.ShowResult.Finished;
        }

        public static List<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        public static void Wait(float seconds)
        {
            for (float waited = 0f; waited < seconds - Tolerance; waited += FrameTime)
            {
                Frame();
            }
        }

        /// <summary>
        /// A touch at pixel (x, y) for one frame.
        /// </summary>
        public static void Tap(float x, float y)
        {
            touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
            Frame();
        }

        /// <summary>
        /// Clicks the active, interactable button of that name and runs a frame; false if there is none.
        /// </summary>
        public static bool Press(string name)
        {
            Button button = Active<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
            button?.onClick.Invoke();
            Frame();
            return button != null;
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time = frame * FrameTime;
            List<MonoBehaviour> waking;
            while ((waking = Active<MonoBehaviour>().Where(b => !b.awoken).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in waking)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.started && b.enabled))
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < frame && Time.time >= routine.wakeAt - Tolerance)
                {
                    Step(routine);
                }
            }
            foreach (KeyValuePair<int, Action> action in later.Where(a => a.Key < frame).ToList())
            {
                later.Remove(action);
                action.Value();
            }
            foreach (KeyValuePair<Object, float> death in doomed.Where(d => Time.time >= d.Value - Tolerance).ToList())
            {
                doomed.Remove(death);
                Remove(death.Key);
            }
            touches.Clear();
            if (sceneToLoad != null)
            {
                Load(sceneToLoad.Value);
            }
        }

        /// <summary>
        /// Runs the action on a later frame than this one.
        /// </summary>
        internal static void Later(Action action)
        {
            later.Add(new KeyValuePair<int, Action>(frame, action));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
        }

        internal static void DestroyLater(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void Call(MonoBehaviour behaviour, string methodName)
        {
            if (behaviour.gameObject.activeInHierarchy && !behaviour.destroyed)
            {
                behaviour.GetType().GetMethod(methodName, Object.AnyMethod, Type.EmptyTypes)
                    ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (routine.steps.MoveNext())
            {
                routine.wakeAt = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0f);
                routine.frame = frame;
                routines.Add(routine);
            }
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform)
            {
                Remove(child.gameObject);
            }
        }

        static void Load(int index)
        {
            sceneToLoad = null;
            foreach (GameObject root in objects.Where(o => !o.kept && o.transform.parent == null).ToList())
            {
                Remove(root);
            }
            activeScene = index;
            Console.WriteLine("== scene " + scenes[index].Key + " ==");
            scenes[index].Value();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }
}
