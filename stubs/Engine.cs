// Stand-in for the Unity engine, not the engine: the host's player loop, scene loading and the
// physics engine's collision and trigger messages, driven by whoever plays the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const float Step = 0.02f;
        const double Slack = 1e-6;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        internal static readonly List<(double due, GameObject target)> destroys = new List<(double, GameObject)>();
        internal static string pendingScene;
        internal static string activeScene;
        internal static double time;

        internal static int frameCount;
        public static bool quit;

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Drops the current scene's objects and pending calls and builds the named one.</summary>
        public static void Open(string name)
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            started.Clear();
            pendingScene = null;
            activeScene = name;
            scenes[name]();
        }

        /// <summary>One frame: Start, FixedUpdate and the physics step, due Invokes, Update, LateUpdate, then destroys and a pending load.</summary>
        public static void Frame()
        {
            frameCount++;
            time += Step * Time.timeScale;
            StartPending();
            if (Time.timeScale > 0)
            {
                Time.deltaTime = Step;
                Phase("FixedUpdate");
                foreach (Component component in objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList())
                {
                    component.PhysicsStep();
                }
            }
            foreach (var call in invokes.Where(c => c.due <= time + Slack).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.target.gameObject))
                {
                    Send(call.target, call.method);
                }
            }
            Time.deltaTime = Step * Time.timeScale;
            Phase("Update");
            Phase("LateUpdate");
            foreach (var destroy in destroys.Where(d => d.due <= time + Slack).ToList())
            {
                destroys.Remove(destroy);
                objects.Remove(destroy.target);
            }
            if (pendingScene != null)
            {
                Open(pendingScene);
            }
        }

        // The physics engine's part: both objects' scripts get OnCollisionEnter, each given the other.
        public static void Collide(GameObject a, GameObject b)
        {
            Deliver(a, "OnCollisionEnter", new Collision { gameObject = b });
            Deliver(b, "OnCollisionEnter", new Collision { gameObject = a });
        }

        // OnTriggerEnter or OnTriggerExit on a's scripts, given b's collider.
        public static void Trigger(string message, GameObject a, GameObject b)
        {
            Deliver(a, message, new Collider { gameObject = b });
        }

        static void StartPending()
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.isActiveAndEnabled && started.Add(script))
                {
                    Send(script, "Start");
                }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Phase(string message)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                if (script.isActiveAndEnabled && started.Contains(script))
                {
                    Send(script, message);
                }
            }
        }

        // Collisions come from the physics step, so scripts still waiting for Start get it first.
        static void Deliver(GameObject target, string message, object argument)
        {
            StartPending();
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, message, argument);
            }
        }

        // Calls the script's own method of that name, public or not, as Unity does.
        static void Send(MonoBehaviour script, string message, params object[] arguments)
        {
            if (!messages.TryGetValue((script.GetType(), message), out MethodInfo method))
            {
                method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(script.GetType(), message)] = method;
            }
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
        }
    }
}
