// Stand-in for Unity's rendering, animation and UI components, kept as plain data: written from
// the calls the scripts make; not the engine's code. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color;
    }

    public class Texture2D : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public int positionCount => positions.Count;
        public void AddPosition(Vector3 position) => positions.Add(position);
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public int particleCount { get; private set; }
        public void Emit(int count) => particleCount += count;
    }

    public class Canvas : Behaviour { }

    /// <summary>
    /// No clips play. The host names, per trigger or bool, the methods its clip's events call: they are
    /// sent to the animator's object at the next frame's animator step, unless the animator is off then.
    /// </summary>
    public class Animator : Behaviour
    {
        internal static readonly List<(Animator, string)> pending = new List<(Animator, string)>();
        internal Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => pending.Add((this, name));

        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name)) pending.Add((this, name));
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        internal static void Step()
        {
            var due = pending.ToList();
            pending.Clear();
            foreach (var (animator, name) in due)
                if (animator && animator.enabled && animator.gameObject.activeInHierarchy && animator.events.TryGetValue(name, out string[] calls))
                    foreach (string method in calls) animator.gameObject.SendMessage(method);
        }
    }
}
