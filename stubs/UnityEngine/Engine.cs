// Stand-in for the engine's loop and its small services (Time, Debug, PlayerPrefs, Application,
// Screen, WaitForEndOfFrame, LayerMask, Collider2D). Engine itself is not an engine type: it is
// this stand-in's scene list and frame loop, which the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly HashSet<Component> awake = new HashSet<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        /// <summary>
        /// One frame: Start for every running component that has not started (also those that
        /// the Starts create), then Update, then OnGUI, then the coroutines resume. Only
        /// components of objects active in the hierarchy run.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<Component> waiting;
            while ((waiting = Running().FindAll(c => !started.Contains(c))).Count > 0)
            {
                foreach (Component component in waiting)
                {
                    if (started.Add(component))
                        Call(component, "Start");
                }
            }
            foreach (Component component in Running())
                Call(component, "Update");
            GUI.labels.Clear();
            foreach (Component component in Running())
                Call(component, "OnGUI");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToArray())
            {
                if (routine.Key.gameObject.activeInHierarchy && !routine.Value.MoveNext())
                    coroutines.Remove(routine);
            }
        }

        /// <summary>Empties the scene, so that a test can build its own.</summary>
        public static void Clear()
        {
            scene.Clear();
            coroutines.Clear();
            awake.Clear();
            started.Clear();
            GUI.labels.Clear();
        }

        internal static void Wake(Component component)
        {
            if (awake.Add(component))
                Call(component, "Awake");
        }

        internal static void WakeAll()
        {
            foreach (Component component in Running())
                Wake(component);
        }

        static List<Component> Running()
        {
            List<Component> running = new List<Component>();
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeInHierarchy)
                    running.AddRange(go.components);
            }
            return running;
        }

        /// <summary>The scripts write these methods private, so they are found by name.</summary>
        static void Call(Component component, string method)
        {
            MethodInfo info = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
                info.Invoke(component, null);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue) { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>A played build, not the editor.</summary>
        public static bool isEditor { get { return false; } }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "persistentDataPath")).FullName; }
        }
    }

    /// <summary>A fixed screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public struct LayerMask
    {
    }

    public class Collider2D : Behaviour
    {
    }
}
