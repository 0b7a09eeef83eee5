// A plain stand-in for the Unity engine, not the engine: the frame loop, and the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host's side: it registers scenes, presses keys, sets axes and runs frames. Nothing in
    /// the game's scripts calls it.
    /// </summary>
    public static class Engine
    {
        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resume;
            public bool stopped;
        }

        internal class Repeat
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        private const double Slack = 1e-6;
        private const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Repeat> repeats = new List<Repeat>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string sceneToLoad;
        internal static double now;
        private static double physicsTime;

        public static string SceneName { get; private set; }

        public static bool QuitRequested { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// The key is down for exactly the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keysPressed.Add(key);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        /// <summary>
        /// One frame of the given length: Start, the physics steps of 0.02 seconds that are due
        /// (FixedUpdate, then the bodies' moves), Update, due invokes and coroutines, then what
        /// was destroyed is taken out. A scene asked for replaces every object once the frame it
        /// was asked in is done, or before this frame when it was asked between frames.
        /// </summary>
        public static void Frame(float seconds)
        {
            LoadAskedScene();
            now += seconds;
            Time.time = (float)now;
            Time.deltaTime = seconds;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => Running(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            while (physicsTime + FixedStep <= now + Slack)
            {
                physicsTime += FixedStep;
                Time.time = (float)physicsTime;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour behaviour in behaviours.Where(b => Running(b) && b.started))
                {
                    Call(behaviour, "FixedUpdate");
                }
                foreach (Rigidbody body in components.OfType<Rigidbody>().ToList())
                {
                    body.Simulate();
                }
            }
            Time.time = (float)now;
            Time.deltaTime = seconds;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (Running(behaviour) && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (Repeat repeat in repeats.Where(r => r.due <= now + Slack).ToList())
            {
                repeat.due += repeat.rate;
                Call(repeat.owner, repeat.method);
            }
            // Coroutines resume here whether or not the owner's object is shown; Unity stops every
            // coroutine of a behaviour whose GameObject is deactivated.
            List<Routine> due = routines.Where(r => r.resume <= now + Slack).ToList();
            routines.RemoveAll(r => r.resume <= now + Slack);
            foreach (Routine routine in due)
            {
                Resume(routine);
            }
            keysDown.Clear();
            TakeOutDestroyed();
            LoadAskedScene();
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour != null && !behaviour.awoken && behaviour.gameObject.activeSelf)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void LoadScene(string name)
        {
            if (scenes.ContainsKey(name))
            {
                sceneToLoad = name;
            }
            else
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build.");
            }
        }

        /// <summary>
        /// Steps the routine to its next yield; WaitForSeconds puts it off, anything else to the
        /// next frame.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            try
            {
                if (routine.stopped || !routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            // Any yield other than WaitForSeconds, a nested IEnumerator or Coroutine included,
            // resumes next frame in this stub; Unity waits for a yielded Coroutine or IEnumerator
            // to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resume = now + (wait == null ? 0 : wait.seconds);
            routines.Add(routine);
        }

        private static bool Running(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeSelf;
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            if (behaviour.destroyed)
            {
                return;
            }
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the frame.
                Debug.LogError(e.InnerException);
            }
        }

        private static void LoadAskedScene()
        {
            if (sceneToLoad != null)
            {
                doomed.AddRange(objects);
                TakeOutDestroyed();
                SceneName = sceneToLoad;
                sceneToLoad = null;
                scenes[SceneName]();
            }
        }

        private static void TakeOutDestroyed()
        {
            if (doomed.Count == 0)
            {
                return;
            }
            foreach (Object obj in doomed.ToList())
            {
                GameObject gameObject = obj as GameObject;
                List<Component> parts = gameObject != null ? gameObject.components : new List<Component> { (Component)obj };
                foreach (Component part in parts.ToList())
                {
                    part.destroyed = true;
                    part.gameObject.components.Remove(part);
                    components.Remove(part);
                }
                obj.destroyed = true;
                objects.Remove(gameObject);
            }
            doomed.Clear();
            routines.RemoveAll(r => r.owner.destroyed);
            repeats.RemoveAll(r => r.owner.destroyed);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Space is defined in this stub; Unity's KeyCode names every key.
        /// </summary>
        Space = 32
    }

    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            // The value set is returned at once with no smoothing, and an axis never set gives 0;
            // Unity eases keyboard axes toward the pressed value and throws an ArgumentException
            // for an axis that is not set up.
            return Engine.axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    /// <summary>
    /// What StartCoroutine hands back, to stop the routine with.
    /// </summary>
    public class Coroutine
    {
        internal Coroutine()
        {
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

    public static class Application
    {
        /// <summary>
        /// Asks the host to stop; the process goes on.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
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
}
