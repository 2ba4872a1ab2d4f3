// Stand-in for the game engine's script API (UnityEngine): objects, components and the scene.
// No renderer: renderers, meshes, materials and fonts only hold what the scripts set on them.
// Activity follows the old engine rule: each object has its own flag, and SetActiveRecursively
// sets a whole branch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj) { PlayerLoop.Destroy(obj, false); }
        public static void DestroyObject(Object obj) { PlayerLoop.Destroy(obj, false); }
        public static void DestroyImmediate(Object obj) { PlayerLoop.Destroy(obj, true); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in PlayerLoop.Objects())
                if (go.active)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            return found.ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            var found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        /// Copies an object with its children and components; returns the copy of what was given.
        public static Object Instantiate(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var copy = Copy(go, null);
            // Given a component, this returns the copy of the first component of that type on the
            // new object, which need not be the one passed when there are two. Unity returns the
            // copy of that very component.
            return original is GameObject ? copy : copy.GetComponent(original.GetType());
        }
        static GameObject Copy(GameObject go, Transform parent)
        {
            var copy = new GameObject(go.name) { layer = go.layer, tag = go.tag, active = go.active };
            copy.transform.parent = parent;
            copy.transform.position = go.transform.position;
            copy.transform.eulerAngles = go.transform.eulerAngles;
            copy.transform.localScale = go.transform.localScale;
            foreach (var c in go.components)
                if (!(c is Transform))
                {
                    // MemberwiseClone makes shallow copies, so fields that point at objects in the
                    // copied branch still point at the originals. Unity instead points references
                    // within the copied branch at the new copies.
                    var k = (Component)c.MemberwiseClone();
                    k.gameObject = copy;
                    copy.Attach(k);
                }
            foreach (Transform child in go.transform) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public readonly Transform transform;
        public int layer;
        public string tag = "Untagged";
        public bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.Add(this);
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Attach(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal void Attach(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour b) PlayerLoop.Created(b);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// Finds an active object by name, or by a path of names such as "LEVEL_3/button_locked".
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            foreach (var go in PlayerLoop.Objects())
            {
                if (!go.active || go.name != path[path.Length - 1]) continue;
                var t = go.transform;
                var i = path.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == path[i]; i--) t = t.parent;
                if (i < 0) return go;
            }
            return null;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Animation animation { get { return gameObject.animation; } }
        public Camera camera { get { return gameObject.camera; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public Collider collider { get { return gameObject.collider; } }
    }

    /// Position, angles and scale are kept in world space; a parent only groups its children.
    public sealed class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
            }
        }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
        /// <summary>
        /// Only direct children with exactly this name are searched, so a path such as "a/b" finds
        /// nothing. In Unity, Transform.Find follows such paths.
        /// </summary>
        public Transform Find(string name) { return children.Find(c => c.name == name); }

        public Vector3 right { get { return TransformDirection(Vector3.right); } }
        public Vector3 up { get { return TransformDirection(Vector3.up); } }
        public Vector3 forward { get { return TransformDirection(Vector3.forward); } }

        /// Turns a direction by the angles: about z, then x, then y.
        public Vector3 TransformDirection(Vector3 v)
        {
            var r = eulerAngles * Mathf.Deg2Rad;
            v = new Vector3(v.x * Mathf.Cos(r.z) - v.y * Mathf.Sin(r.z), v.x * Mathf.Sin(r.z) + v.y * Mathf.Cos(r.z), v.z);
            v = new Vector3(v.x, v.y * Mathf.Cos(r.x) - v.z * Mathf.Sin(r.x), v.y * Mathf.Sin(r.x) + v.z * Mathf.Cos(r.x));
            return new Vector3(v.x * Mathf.Cos(r.y) + v.z * Mathf.Sin(r.y), v.y, -v.x * Mathf.Sin(r.y) + v.z * Mathf.Cos(r.y));
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
    }

    /// Maps screen pixels to rays in one fixed way: straight along the camera's forward axis,
    /// 100 pixels to a unit, the screen's middle on the camera's position.
    public sealed class Camera : Behaviour
    {
        const float UnitsPerPixel = 0.01f;
        /// <summary>
        /// Only stored: neither ScreenPointToRay nor WorldToScreenPoint reads it. In Unity the
        /// field of view sets the perspective both methods use.
        /// </summary>
        public float fieldOfView = 60;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                    if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var t = transform;
            var origin = t.position + t.right * ((position.x - Screen.width / 2f) * UnitsPerPixel)
                         + t.up * ((position.y - Screen.height / 2f) * UnitsPerPixel);
            return new Ray(origin, t.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(Vector3.Dot(d, transform.right) / UnitsPerPixel + Screen.width / 2f,
                               Vector3.Dot(d, transform.up) / UnitsPerPixel + Screen.height / 2f,
                               Vector3.Dot(d, transform.forward));
        }
    }

    public sealed class AnimationState
    {
        public string name;
        public float time;
        public float speed = 1;
        public float length;
        public bool enabled;
    }

    /// Clips have a name and a length; a playing clip's time moves by its speed, within 0..length.
    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { AnimationState s; _states.TryGetValue(name, out s); return s; } }
        public IEnumerable<AnimationState> states { get { return _states.Values; } }

        public void AddClip(string name, float length) { _states[name] = new AnimationState { name = name, length = length }; }
        public bool Play(string name)
        {
            foreach (var s in _states.Values) s.enabled = s.name == name;
            return _states.ContainsKey(name);
        }

        internal void Advance(float deltaTime)
        {
            foreach (var s in _states.Values)
                if (s.enabled) s.time = Mathf.Clamp(s.time + s.speed * deltaTime, 0, s.length);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
        public Font font;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public sealed class AudioSource : Behaviour
    {
        /// <summary>
        /// Plays nothing, unlike Unity, which starts the source's clip.
        /// </summary>
        public void Play() { }
    }

    public sealed class GUITexture : Behaviour
    {
        public Rect pixelInset;
        /// The inset is in pixels from the transform's position, which is in viewport units.
        public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(new Vector2(screenPosition.x - transform.position.x * Screen.width, screenPosition.y - transform.position.y * Screen.height)); }
    }

    public sealed class ParticleEmitter : Component { }

    /// A box of one unit, turned and scaled with its transform.
    public class Collider : Component
    {
        public Bounds bounds
        {
            get
            {
                var t = transform;
                var h = t.localScale * 0.5f;
                var x = t.TransformDirection(new Vector3(h.x, 0, 0));
                var y = t.TransformDirection(new Vector3(0, h.y, 0));
                var z = t.TransformDirection(new Vector3(0, 0, h.z));
                return new Bounds(t.position, new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x),
                    Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z)) * 2);
            }
        }
    }

    public sealed class BoxCollider : Collider { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Mesh : Object { }
    public class Texture : Object { }
    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// Reads the text file Resources/PATH.txt beside the program, or returns null.
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        /// Every live component of the type in the scene, active or not.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (var go in PlayerLoop.Objects())
                found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
            return found.ToArray();
        }
    }

    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required components. Unity adds them along
        /// with the component.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
