// Stand-in for the Unity engine: the frame loop that the host steps, with messages, coroutines,
// cloning and destruction; and Time, Input, Debug and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side of the engine: Step runs one frame, Reset empties the world.
    public static class Engine
    {
        internal static List<GameObject> scene = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        internal static string activeScene = "";
        internal static string requestedScene;

        /// <summary>
        /// Every frame here runs physics exactly once and then Update, with a fixed frame length.
        /// In Unity, frame time varies and physics can run zero or several times in one frame.
        /// </summary>
        public static void Step()
        {
            Time.Advance();
            RunStarts();
            Physics.Step();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Send(mb, "Update");
                }
            }
            RunCoroutines();
            RunDestroys();
            if (requestedScene != null)
            {
                LoadScene();
            }
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        // Back to an empty scene at time 0, with no keys held.
        public static void Reset()
        {
            Clear();
            activeScene = "";
            Time.Reset();
            Input.Reset();
            SceneManager.ClearLoaded();
        }

        static void Clear()
        {
            foreach (GameObject go in scene.ToArray())
            {
                MarkDestroyed(go);
            }
            scene.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics.Reset();
            requestedScene = null;
        }

        static void LoadScene()
        {
            string name = requestedScene;
            Clear();
            activeScene = name;
            SceneManager.RaiseLoaded(name);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && !c.destroyed)
                        {
                            found.Add(mb);
                        }
                    }
                }
            }
            return found;
        }

        static void RunStarts()
        {
            bool more = true;
            for (int pass = 0; more && pass < 10; pass++)
            {
                more = false;
                foreach (MonoBehaviour mb in Behaviours())
                {
                    if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        more = true;
                        Send(mb, "Start");
                    }
                }
            }
        }

        // Calls a message by name at any access level, on the type or a base class.
        internal static void Send(Component target, string message, object argument = null)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        // Sends a message to every MonoBehaviour on the object.
        internal static void SendToAll(GameObject go, string message, object argument)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Send(c, message, argument);
                }
            }
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeSelf)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Awake(mb);
                }
            }
            foreach (Transform child in go.transform)
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done)
            {
                coroutines.Add(c);
            }
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.yieldFrame = Time.frameCount;
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds wait)
            {
                c.resumeTime = Time.time + wait.seconds;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                // Nothing resumes in the frame it yielded in.
                bool due = Time.frameCount > c.yieldFrame;
                if (c.waitingOn is WaitForSeconds)
                {
                    due = due && Time.time >= c.resumeTime - 0.0001f;
                }
                else if (c.waitingOn is Coroutine other)
                {
                    due = due && other.done;
                }
                if (due)
                {
                    Advance(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Coroutines end with their object's deactivation.
        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                Transform t = c.owner.transform;
                if (t == go.transform || go.transform.IsAncestorOf(t))
                {
                    c.done = true;
                }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> due in destroys.ToArray())
            {
                if (Time.time >= due.Value - 0.0001f)
                {
                    destroys.Remove(due);
                    DestroyNow(due.Key);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                foreach (Coroutine routine in coroutines)
                {
                    if (routine.owner == c)
                    {
                        routine.done = true;
                    }
                }
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform)
            {
                MarkDestroyed(child.gameObject);
            }
            StopCoroutines(go);
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            scene.Remove(go);
        }

        // Instantiate: copies the object with its children and components into the scene.
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            // References inside the copied tree point at the copies.
            foreach (Object o in copies.Values)
            {
                // Only fields that directly hold an engine object are remapped to the copies.
                // References inside arrays or lists still point at the originals, whereas Unity's
                // Instantiate also remaps those within the copied hierarchy.
                if (o is Component c && !(c is Transform))
                {
                    for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (f.GetValue(c) is Object value && copies.TryGetValue(value, out Object mapped))
                            {
                                f.SetValue(c, mapped);
                            }
                        }
                    }
                }
            }
            copy.transform.SetParent(parent);
            if (parent == null || worldPositionStays)
            {
                copy.transform.position = source.transform.position;
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (copy.activeInHierarchy)
            {
                AwakeTree(copy);
            }
            return copies[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            foreach (Component c in source.components)
            {
                if (c is Transform t)
                {
                    Transform target = copy.transform;
                    if (t.GetType() != typeof(Transform))
                    {
                        target = (Transform)copy.AddComponent(t.GetType());
                    }
                    target.localPosition = t.localPosition;
                    target.rotation = t.rotation;
                    target.localScale = t.localScale;
                    copies[t] = target;
                }
                else if (!c.destroyed)
                {
                    Component clone = c.Copy();
                    if (clone is MonoBehaviour mb)
                    {
                        mb.awoken = false;
                        mb.started = false;
                    }
                    copy.Attach(clone);
                    copies[c] = clone;
                }
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; } = 1f / 60f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts exactly 1/60 s, so after 60 frames time is 1.0 and deltaTime never
            // changes. In Unity both follow the real frame rate.
            time = (float)(frameCount / 60.0);
        }

        internal static void Reset()
        {
            frameCount = 0;
            time = 0f;
        }
    }

    public enum KeyCode
    {
        Space = 32,
        Alpha1 = 49,
        X = 120,
        Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static Dictionary<KeyCode, int> pressedFor = new Dictionary<KeyCode, int>();

        // Host: the key goes down before the next frame and stays held until released.
        public static void Press(KeyCode key)
        {
            held.Add(key);
            pressedFor[key] = Time.frameCount + 1;
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        internal static void Reset()
        {
            held.Clear();
            pressedFor.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressedFor.TryGetValue(key, out int frame) && frame == Time.frameCount;
        }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
            {
                // Only the arrow keys feed the axes here. Unity's default input settings also map
                // other keys and controllers to these axes.
                return Held(KeyCode.RightArrow) - Held(KeyCode.LeftArrow);
            }
            if (axisName == "Vertical")
            {
                return Held(KeyCode.UpArrow) - Held(KeyCode.DownArrow);
            }
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        public static float GetAxis(string axisName)
        {
            // This returns the raw -1, 0 or 1 with no smoothing. In Unity, GetAxis ramps toward
            // and away from the key value over several frames.
            return GetAxisRaw(axisName);
        }

        static float Held(KeyCode key)
        {
            return held.Contains(key) ? 1f : 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        // Nothing to draw on.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        /// <summary>
        /// The values are only recorded and nothing is resized. Unlike Unity, width and height stay
        /// 0 until this is called.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
