// Stand-in for the Unity engine API, not the engine: time, input, scenes, UI, plain physics and
// navigation, with only the members that the game's scripts and the example call.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime => Engine.Step;
    }

    // Set by whoever drives the loop.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> buttons = new Dictionary<string, int>(); // held button -> frame of its press

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButton(string buttonName) => buttons.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => buttons.TryGetValue(buttonName, out int frame) && frame == Engine.frameCount;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // Held from the next frame on; down on that frame only.
        public static void Press(string buttonName) => buttons.TryAdd(buttonName, Engine.frameCount + 1);

        public static void Release()
        {
            axes.Clear();
            buttons.Clear();
        }
    }

    public static class Screen
    {
        public static int height => 600;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class Sprite : Object
    {
        // A blank placeholder that carries only its name.
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        internal override void PhysicsStep()
        {
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class CharacterController : Component
    {
        // Moves without collisions.
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        public float stoppingDistance;
        public int avoidancePriority;
        public Vector3 destination;

        public bool pathPending => false;
        public float remainingDistance => (destination - transform.position).magnitude;

        // Walks straight toward the destination, halting at the stopping distance.
        internal override void PhysicsStep()
        {
            float left = remainingDistance;
            float step = System.Math.Min(speed * Time.deltaTime, left - stoppingDistance);
            if (enabled && step > 0)
            {
                transform.position += (destination - transform.position) * (step / left);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        float fill = 1f;

        public Sprite sprite;

        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        // Every object of the scene; without a hierarchy, each one is a root.
        public GameObject[] GetRootGameObjects() => Engine.objects.ToArray();
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
