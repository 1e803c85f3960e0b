// Stand-in for the Unity engine (GameObject), written for this project.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool kept;        // DontDestroyOnLoad (set on roots)
        internal bool prefabRoot;  // Engine.NewPrefab

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asRoot)
        {
            base.name = name;
            // Every object here gets a RectTransform as its first component; in Unity a new
            // GameObject gets a plain Transform.
            var tr = new RectTransform();
            tr.gameObject = this;
            components.Add(tr);
            if (asRoot) Engine.AddRoot(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject.prefabRoot;
        internal bool IsLive => !destroyed && !IsAsset;

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            bool now = activeInHierarchy;
            if (was == now || !IsLive) return;
            if (now) Engine.Activate(this); else Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            Component c = AddComponentQuiet(type);
            if (c is MonoBehaviour mb && IsLive && activeInHierarchy) Engine.ActivateComponent(mb);
            return c;
        }
        internal Component AddComponentQuiet(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();

        IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (Component c in components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (Transform child in transform.children.ToArray())
                if (includeInactive || child.gameObject.active)
                    foreach (Component c in child.gameObject.InChildren(type, includeInactive)) yield return c;
        }

        /// <summary>
        /// Matches the whole name only, so a string with '/' is compared as a name; Unity reads
        /// such a string as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.LiveActiveObjects().FirstOrDefault(g => g.name == name);
    }
}
