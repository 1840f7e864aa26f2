// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, ScriptableObject and the Inspector attributes), written from the calls the scripts
// make; not the engine's code. The life cycle itself lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString() => name;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Engine.Clone(original, position, rotation, parent);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only runs the constructor, while Unity's CreateInstance also sends Awake and
        /// OnEnable to the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool prefab;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its children depth first; only active objects.</summary>
        public T GetComponentInChildren<T>() => activeInHierarchy ? FindInChildren<T>(this) : default;

        static T FindInChildren<T>(GameObject go)
        {
            if (!go.activeSelfFlag) return default;
            T found = go.GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in go.transform.children)
            {
                found = FindInChildren<T>(child.gameObject);
                if (found != null) return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Engine.FillEmptyFields(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>Calls the method, public or private, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(mb, methodName);
            // This goes through Debug.Log, where Unity, by default, reports a missing receiver as
            // an error.
            if (!received) Debug.Log($"SendMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.prefab && o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// This walks every parent whether its object is active or not; Unity's
        /// GetComponentInParent, without includeInactive, returns only components on active
        /// objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                enabledFlag = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, on;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    /// <summary>Position and rotation only; no scale.</summary>
    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        internal Transform() { }

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            // Unity throws a UnityException with this message; this stub throws
            // InvalidOperationException, so a catch for Unity's exception type would not see it.
            if (index < 0 || index >= children.Count) throw new InvalidOperationException("Transform child out of bounds");
            return children[index];
        }

        /// <summary>Keeps the world pose; the transform becomes the parent's last child.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            AttachTo(newParent);
            position = p;
            rotation = r;
            Engine.Refresh(gameObject);
        }

        internal void AttachTo(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value.Normalized() : (Quaternion.Inverse(parentTransform.rotation) * value).Normalized();
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        /// <summary>Turns by the Euler angles in local space.</summary>
        public void Rotate(Vector3 eulers) => localRotation = (localRotation * Quaternion.Euler(eulers)).Normalized();
    }
}
