// Stand-in for the Unity engine, which cannot run here: objects, components, input, time, scenes
// and the frame loop that calls the scripts' messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name, tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string t) => tag == t;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;
        internal readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        public void StartCoroutine(IEnumerator routine) => Step(routine);

        internal void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
            }
        }

        /// <summary>
        /// Passes args as given, so an OnCollisionEnter declared without a parameter throws here,
        /// where Unity would call it without one.
        /// </summary>
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public enum KeyCode { A, D, K, L, O, P, S, W, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);
        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
        /// <summary>
        /// Returns the raw -1, 0 or 1 in this stub, unlike Unity, whose GetAxis eases toward the
        /// input over time.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
        static float Axis(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;

        // Stand-in only: the host holds and releases keys between frames.
        public static void Press(KeyCode key) => held.Add(key);
        public static void Release(KeyCode key) { held.Remove(key); heldLastFrame.Remove(key); }
    }

    // Stand-in only: the host plays the engine's frames.
    public static class Engine
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            var live = behaviours.Where(b => b.started).ToList();
            // Runs once per frame here, before the physics step, unlike Unity, which runs
            // FixedUpdate zero or more times per frame on a fixed timestep.
            Each(live, "FixedUpdate");
            Physics.Step(deltaTime);
            Each(live, "Update");
            foreach (var b in live)
            {
                var due = b.routines.Where(r => r.until <= Time.time + 1e-4f).ToList();
                b.routines.RemoveAll(due.Contains);
                due.ForEach(r => b.Step(r.routine));
            }
            Each(live, "LateUpdate");
            Input.heldLastFrame.Clear();
            Input.heldLastFrame.UnionWith(Input.held);
        }

        static void Each(List<MonoBehaviour> behaviours, string message)
        {
            foreach (var b in behaviours.Where(b => b.enabled))
            {
                b.Send(message);
            }
        }

        public static void Clear()
        {
            GameObject.all.Clear();
            Physics.touching.Clear();
            Input.held.Clear();
            Input.heldLastFrame.Clear();
            Time.time = 0;
            SceneManagement.SceneManager.LoadScene(0);
            SceneManagement.SceneManager.sceneCountInBuildSettings = 1;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;
        public static int sceneCountInBuildSettings = 1;
        public static Scene GetActiveScene() => active;
        /// <summary>
        /// Only sets the reported index here and every object stays, unlike Unity, which unloads
        /// the old scene's objects.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => active.buildIndex = sceneBuildIndex;
    }
}
