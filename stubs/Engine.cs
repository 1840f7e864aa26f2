// Stand-in for Unity's player loop and its static services (Time, Debug, Cursor, Application,
// Input), written from the calls the scripts make; not the engine's code. EngineHost, in the
// StandIn namespace, is the host side that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// Time.deltaTime always returns this fixed 0.02 in this stub, unlike Unity, where
        /// deltaTime in Update is the real time the last frame took.
        /// </summary>
        internal const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Every component in the order it was added: the order in which scripts get their callbacks.
        internal static readonly List<Component> components = new List<Component>();
        internal static bool loaded, quit;
        internal static double time;
        internal static int frame;

        // Input: the host's queued changes, the held keys, and what went down this frame.
        internal static readonly List<(string key, bool down)> queuedKeys = new List<(string, bool)>();
        internal static readonly HashSet<string> held = new HashSet<string>();
        internal static readonly HashSet<string> wentDown = new HashSet<string>();
        internal static Vector2 queuedMouse, mouseDelta;
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();

        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; public int afterFrame; }
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<Object, double> pendingDestroys = new Dictionary<Object, double>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            objects.Clear(); components.Clear(); queuedKeys.Clear(); held.Clear(); wentDown.Clear(); enabledActions.Clear();
            routines.Clear(); pendingDestroys.Clear(); overlaps.Clear(); Animator.pending.Clear();
            loaded = quit = false;
            time = 0; frame = 0;
            queuedMouse = mouseDelta = new Vector2();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        internal static List<T> Live<T>() => components.OfType<T>().Where(c => !(c as Component).gameObject.prefab && (c as Component).gameObject.activeInHierarchy).ToList();

        internal static void Load()
        {
            loaded = true;
            foreach (GameObject o in objects.ToList()) RefreshOne(o);
        }

        /// <summary>Brings the scripts of an object and its children in line with their active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (!loaded || go == null || go.prefab) return;
            RefreshOne(go);
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void RefreshOne(GameObject go)
        {
            if (go.prefab || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
                bool on = active && mb.enabledFlag && !mb.destroyed;
                if (on != mb.on)
                {
                    mb.on = on;
                    Call(mb, on ? "OnEnable" : "OnDisable");
                }
                if (!active) routines.RemoveAll(r => r.owner == mb);
            }
        }

        /// <summary>Calls a script's method by name, public or private; an exception is logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException, mb, name); }
            return true;
        }

        static void LogException(Exception e, MonoBehaviour mb, string where) =>
            Console.WriteLine($"{e.GetType().Name}: {e.Message} ({mb.GetType().Name}.{where} on {mb.name})");

        /// <summary>What a loaded scene gives a script: null serialized arrays, lists and strings become empty.</summary>
        internal static void FillEmptyFields(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(c) != null) continue;
                    if (f.FieldType == typeof(string)) f.SetValue(c, "");
                    else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.AttachTo(parent);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            Refresh(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeSelfFlag = source.activeSelfFlag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)clone).enabledFlag = b.enabledFlag;
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.AttachTo(copy.transform);
            return copy;
        }

        static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, Remap(f.GetValue(source), map));
        }

        /// <summary>References into the copied hierarchy point at the copies; arrays and lists are copied.</summary>
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            double due = time + delay;
            pendingDestroys[obj] = pendingDestroys.TryGetValue(obj, out double earlier) ? Math.Min(earlier, due) : due;
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.transform.AttachTo(null);
                components.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.on) { mb.on = false; Call(mb, "OnDisable"); }
                    routines.RemoveAll(r => r.owner == mb);
                }
                c.gameObject.components.Remove(c);
                components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                LogException(e, r.owner, "coroutine");
                return false;
            }
            r.resumeAt = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            r.afterFrame = frame;
            return true;
        }

        internal static void Frame()
        {
            if (!loaded) Load();
            frame++;
            time += FrameTime;

            InputStep();
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.on && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times per frame to keep a fixed timestep.
            CallAll("FixedUpdate");
            PhysicsStep();
            CallAll("Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.afterFrame < frame && time + 1e-6 >= r.resumeAt && !Step(r)) routines.Remove(r);
            Animator.Step();
            CallAll("LateUpdate");
            foreach (var pair in pendingDestroys.Where(p => p.Value <= time + 1e-6).ToList())
            {
                pendingDestroys.Remove(pair.Key);
                DestroyNow(pair.Key);
            }
        }

        static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.on && mb.started) Call(mb, name);
        }

        static void InputStep()
        {
            wentDown.Clear();
            mouseDelta = queuedMouse;
            queuedMouse = new Vector2();
            var events = new List<(InputAction, bool)>();
            foreach (var (key, down) in queuedKeys)
            {
                if (down ? !held.Add(key) : !held.Remove(key)) continue;
                if (down) wentDown.Add(key);
                // The actions are chosen before any callback runs, so an action that a callback
                // enables does not see the press that enabled it.
                foreach (InputAction a in enabledActions.Where(a => a.Controls(key)))
                    events.Add((a, down));
            }
            queuedKeys.Clear();
            foreach (var (action, down) in events) action.Dispatch(down);
        }

        static void PhysicsStep()
        {
            // This step only moves each body by its velocity, with no force applied. Unity's
            // physics step also applies gravity and resolves collisions.
            foreach (Rigidbody body in Live<Rigidbody>())
                body.transform.position += body.velocity * FrameTime;

            List<Collider> colliders = Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider mover in colliders.Where(c => c is CharacterController || c.GetComponent<Rigidbody>() != null))
                foreach (Collider trigger in colliders.Where(c => c.isTrigger && c != mover && c.gameObject != mover.gameObject))
                    if (mover.Overlaps(trigger)) now.Add((mover, trigger));
            foreach (var pair in now.Where(p => !overlaps.Contains(p))) SendTrigger("OnTriggerEnter", pair);
            // A pair that ends because a collider was switched off or removed sends nothing.
            foreach (var pair in overlaps.Where(p => !now.Contains(p) && colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                SendTrigger("OnTriggerExit", pair);
            overlaps = now;
        }

        static void SendTrigger(string message, (Collider mover, Collider trigger) pair)
        {
            foreach (MonoBehaviour mb in pair.trigger.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, pair.mover);
            foreach (MonoBehaviour mb in pair.mover.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, pair.trigger);
        }
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());

        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Application
    {
        /// <summary>Ends the host's loop.</summary>
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>
    /// Only these eight keys exist in this stub's KeyCode, unlike Unity's, which covers the whole
    /// keyboard and mouse.
    /// </summary>
    public enum KeyCode { C, G, I, O, P, V, X, Z }

    public static class Input
    {
        /// <summary>True in the frame the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.wentDown.Contains(key.ToString().ToLowerInvariant());
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>
    /// The engine's part that a loaded scene and the player loop would play: not Unity's API. Key names
    /// are those of Unity's control paths: "w", "space", "1", "e", "escape", "enter", "leftButton", ...
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = Engine.FrameTime;

        /// <summary>
        /// Empties the scene; objects made after this are the scene being built, with no callbacks until
        /// the first frame loads it (Awake and OnEnable as at a scene load).
        /// </summary>
        public static void Reset(int seed = 0)
        {
            Engine.Reset();
            Random.InitState(seed);
        }

        /// <summary>Makes the object a prefab asset, out of the scene.</summary>
        public static void MakePrefab(GameObject asset)
        {
            asset.prefab = true;
            foreach (Transform child in asset.transform.children) MakePrefab(child.gameObject);
        }

        public static void KeyDown(params string[] keys) { foreach (string k in keys) Engine.queuedKeys.Add((k, true)); }
        public static void KeyUp(params string[] keys) { foreach (string k in keys) Engine.queuedKeys.Add((k, false)); }
        public static void MoveMouse(float dx, float dy) => Engine.queuedMouse = new Vector2(dx, dy);

        public static void RunFrame() => Engine.Frame();

        public static void RunSeconds(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Engine.quit; i--) Engine.Frame();
        }

        public static bool QuitRequested => Engine.quit;

        /// <summary>Names the methods that a trigger, or a bool turning true, calls on the animator's object, as its clip's events would.</summary>
        public static void AnimationEvents(Animator animator, string parameter, params string[] methodNames) =>
            animator.events[parameter] = methodNames;

        /// <summary>The components of type T on the scene's active objects.</summary>
        public static IEnumerable<T> Live<T>() => Engine.Live<T>();
    }
}
