// A stand-in for the Unity engine, written for this project: the scene's objects and their components, with no renderer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>A deep copy of a GameObject, children and components included, placed in the scene on its own.</summary>
        public static Object Instantiate(Object original)
        {
            // Unity also clones a lone component and points references inside the copied hierarchy
            // at the copies; this stub casts to GameObject, so passing a component throws
            // InvalidCastException, and cloned components keep their shallow-copied fields.
            var copy = ((GameObject)original).Copy();
            Engine.Awake(copy);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add((GameObject)obj);

        public static implicit operator bool(Object o) => o != null && !o.destroyed;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Here this only sets the flag, while Unity also sends OnEnable or OnDisable to the
        /// object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// Unity throws for a tag that is not defined, but this stub simply returns an empty array.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

        /// <summary>Calls the named method on every behaviour of this object.</summary>
        public void SendMessage(string methodName) => Engine.Send(this, methodName);

        internal GameObject Copy()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Skip(1))
                copy.Add(c.Clone());
            foreach (var child in transform.children.ToArray())
                child.gameObject.Copy().transform.parent = copy.transform;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }
    }

    /// <summary>Holds the world position; children follow when it moves. Rotation does not carry to children.</summary>
    public class Transform : Component
    {
        Vector3 world;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => world;
            set
            {
                Vector3 delta = value - world;
                world = value;
                foreach (var child in children)
                    child.position += delta;
            }
        }

        public Vector3 localPosition
        {
            get => parentTransform == null ? world : world - parentTransform.world;
            set => position = parentTransform == null ? value : parentTransform.world + value;
        }

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting it keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This matches only a direct child's exact name, while Unity's lookup also accepts a
        /// slash-separated path to deeper children.
        /// </summary>
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        internal Vector3 min => center - size / 2;
        internal Vector3 max => center + size / 2;
    }

    /// <summary>A box: its centre is the object's position plus center.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center, size;

        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    /// <summary>Has no members: it marks the objects that get trigger messages.</summary>
    public class Rigidbody : Component { }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }
        public Material(Material source) { color = source.color; offsets = new Dictionary<string, Vector2>(source.offsets); }

        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var o) ? o : new Vector2();
    }

    public class Renderer : Component
    {
        Material shared;
        bool ownMaterial;

        public Material sharedMaterial { get => shared; set { shared = value; ownMaterial = false; } }

        /// <summary>This renderer's own copy of the shared material, made the first time.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    shared = new Material(shared ?? new Material());
                    ownMaterial = true;
                }
                return shared;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class Mesh
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];

        internal Mesh Copy() => new Mesh { vertices = (Vector3[])vertices.Clone(), normals = (Vector3[])normals.Clone(), triangles = (int[])triangles.Clone(), uv = (Vector2[])uv.Clone() };
    }

    public class MeshFilter : Component
    {
        Mesh shared;
        bool ownMesh;

        public Mesh sharedMesh { get => shared; set { shared = value; ownMesh = false; } }

        /// <summary>This filter's own copy of the shared mesh, made the first time.</summary>
        public Mesh mesh
        {
            get
            {
                if (!ownMesh)
                {
                    shared = shared == null ? new Mesh() : shared.Copy();
                    ownMesh = true;
                }
                return shared;
            }
        }
    }

    public class Animation : Component
    {
        /// <summary>The clip playing, for the host to show.</summary>
        public string playing { get; private set; }

        public bool Play(string animation)
        {
            // This gives true for any name, whereas Unity returns false and plays nothing when no
            // clip of that name exists.
            playing = animation;
            return true;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Light : Behaviour
    {
        public float intensity;
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }
}
