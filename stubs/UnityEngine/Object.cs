// Stand-in for the Unity 4 engine (UnityEngine.dll), not the engine itself: objects, game objects,
// components and transforms with plain behaviour, enough for the game's scripts to run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Unity's fake null: a destroyed object equals null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name. Unity adds the type in parentheses, as in "Car1
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Unity clones any Object together with its whole hierarchy. This stub instead takes only
        /// a GameObject (another type throws on the cast) and copies none of its children. It also
        /// copies each field value as it is, so a copy's references to objects inside the source
        /// still point at the source.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActiveQuietly(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = copy.AddComponent(c.GetType(), false);
                for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(made, f.GetValue(c));
            }
            if (!Player.building && copy.activeInHierarchy)
                foreach (var b in copy.Scripts()) Player.Wake(b);
            return copy;
        }

        public static void Destroy(Object o) { Player.destroyQueue.Add(o); }

        public static Object FindObjectOfType(Type type)
        {
            return Player.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(type)).FirstOrDefault(c => c != null);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        /// <summary>
        /// Any string is accepted here. Unity throws when a tag is not defined in the project, and
        /// its tag lookups throw likewise.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            Player.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void SetActiveQuietly(bool value) { active = value; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var family = Player.objects.Where(o => o.transform.IsChildOf(transform)).ToList();
            var before = family.Select(o => o.activeInHierarchy).ToList();
            active = value;
            if (Player.building) return;
            for (int i = 0; i < family.Count; i++)
            {
                if (before[i] == family[i].activeInHierarchy) continue;
                foreach (var b in family[i].Scripts())
                {
                    if (value) Player.Wake(b);
                    else Player.Call(b, "OnDisable");
                }
            }
        }

        internal IEnumerable<MonoBehaviour> Scripts() { return components.OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList(); }

        internal Component AddComponent(Type type, bool wake)
        {
            Component c;
            Player.constructing = true;
            try { c = (Component)Activator.CreateInstance(type, true); }
            finally { Player.constructing = false; }
            c.owner = this;
            components.Add(c);
            if (wake && !Player.building && activeInHierarchy && c is MonoBehaviour) Player.Wake((MonoBehaviour)c);
            return c;
        }
        public Component AddComponent(Type type) { return AddComponent(type, true); }
        public Component AddComponent(string className) { return AddComponent(Player.FindType(className)); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        /// <summary>
        /// Compares whole names only, whereas Unity also reads a '/'-separated path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!Player.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        public GUITexture guiTexture { get { return owner.guiTexture; } }
        public AudioSource audio { get { return owner.audio; } }
        public Animation animation { get { return owner.animation; } }
        public Renderer renderer { get { return owner.renderer; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so clearing it calls no OnDisable, unlike Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        private Transform parentTransform;

        // Setting the parent keeps the world position, as in Unity.
        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        public Vector3 lossyScale { get { return parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parent ? parent.TransformPoint(q) : q;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = (parent ? parent.InverseTransformPoint(p) : p) - localPosition;
            q = Quaternion.Inverse(localRotation) * q;
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void Translate(Vector3 v) { position = position + rotation * v; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public bool IsChildOf(Transform t)
        {
            for (Transform p = this; p != null; p = p.parent) if (ReferenceEquals(p, t)) return true;
            return false;
        }
    }
}
