// A plain stand-in for the Unity engine, which can't run here: the members the scripts call, a frame
// loop in place of the engine's, and what building a level takes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
    }

    public struct Quaternion
    {
        public float z;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at false, unlike Unity, which gives true on mobile devices.
        /// </summary>
        public static bool isMobilePlatform => false;
    }

    // Keeps its values in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) ? (string)v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        private readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Only adds to the new parent's child list and never takes the transform off an earlier
        /// parent, unlike Unity, which moves it.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);

        // Direct children only, by exact name; null when none has it.
        public Transform FindChild(string name) => children.Find(child => child.gameObject.name == name);
    }

    public class GameObject
    {
        public readonly string name;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script)
                FrameLoop.scripts.Add(script);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

        /// <summary>
        /// Only sets the flag, unlike Unity: scripts on an inactive object still get Start, Update
        /// and their coroutines from the frame loop here.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class MonoBehaviour : Component
    {
        private bool started;
        private readonly List<(IEnumerator routine, float until)> routines = new List<(IEnumerator, float)>();

        // Runs the routine to its first yield; the frame loop resumes it once its wait has passed.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, FrameLoop.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        internal void Frame()
        {
            if (!started)
                Call("Start");
            started = true;
            Call("Update");
            for (int i = routines.Count - 1; i >= 0; i--)
            {
                IEnumerator routine = routines[i].routine;
                if (routines[i].until > FrameLoop.time)
                    continue;
                routines.RemoveAt(i);
                StartCoroutine(routine);
            }
        }

        private void Call(string name) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    // The host's part: Run is one frame that lasts the given seconds; Clear drops every script.
    public static class FrameLoop
    {
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static float time;

        public static void Clear() => scripts.Clear();

        public static void Run(float seconds)
        {
            time += seconds;
            foreach (MonoBehaviour script in scripts.ToArray())
                script.Frame();
        }
    }
}

namespace UnityEngine.UI
{
}
