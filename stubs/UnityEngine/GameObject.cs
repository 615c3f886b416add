// Stands in for the Unity engine: GameObject, Component, Behaviour, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal static int building;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inWorld, keep;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddRaw(typeof(Transform));
            if (building == 0)
            {
                inWorld = true;
                Host.world.Add(this);
            }
            foreach (var t in components)
            {
                AddComponent(t);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Compares the strings only, so a tag that is not defined just gives false. Unity also
        /// logs an error for a tag missing from the project's tag list.
        /// </summary>
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            RefreshTree();
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var c in transform.children.ToArray())
            {
                foreach (var g in c.gameObject.Tree())
                {
                    yield return g;
                }
            }
        }

        internal void RefreshTree()
        {
            if (!inWorld)
            {
                return;
            }
            foreach (var g in Tree().ToList())
            {
                foreach (var c in g.components.ToArray())
                {
                    c.Refresh();
                }
            }
        }

        // Puts a built tree (a clone) into the world: Awake and OnEnable where active.
        internal void Enter()
        {
            var all = Tree().ToList();
            foreach (var g in all)
            {
                g.inWorld = true;
                Host.world.Add(g);
                foreach (var c in g.components)
                {
                    if (c is MonoBehaviour m)
                    {
                        Host.behaviours.Add(m);
                    }
                }
            }
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    c.Refresh();
                }
            }
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform t && components.Count > 0)
            {
                var old = transform;
                t.lp = old.lp; t.lr = old.lr; t.ls = old.ls;
                t.children.AddRange(old.children);
                foreach (var ch in t.children)
                {
                    ch.parentT = t;
                }
                if (old.parentT != null)
                {
                    old.parentT.children[old.parentT.children.IndexOf(old)] = t;
                }
                t.parentT = old.parentT;
                old.destroyed = true;
                components[0] = t;
            }
            else
            {
                components.Add(c);
            }
            return c;
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            var c = AddRaw(type);
            if (inWorld)
            {
                if (c is MonoBehaviour m)
                {
                    Host.behaviours.Add(m);
                }
                c.Refresh();
            }
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c)).ToArray();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(components.OfType<T>()); }

        IEnumerable<GameObject> Found(bool includeInactive) => Tree().Where(g => includeInactive || g.activeInHierarchy);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            Found(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
            Found(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Found(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        /// <summary>
        /// Walks up the parents without checking whether they are active, so a component on an
        /// inactive object can be returned. Unity's GetComponentInParent(Type) skips inactive
        /// GameObjects.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            int stop = name.StartsWith("/") ? 1 : 0;
            foreach (var g in Host.world)
            {
                if (g.destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                var t = g.transform;
                int i = parts.Length - 1;
                for (; i >= stop && t != null && t.name == parts[i]; i--)
                {
                    t = t.parent;
                }
                if (i < stop && (stop == 0 || t == null))
                {
                    return g;
                }
            }
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour m && !m.destroyed)
                {
                    got |= m.Call(methodName, value, true);
                }
            }
            if (!got && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Destroys the whole tree: OnDisable, then OnDestroy, then fake null.
        internal override void Kill()
        {
            if (destroyed)
            {
                return;
            }
            var all = Tree().ToList();
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.live)
                    {
                        m.live = false;
                        m.Call("OnDisable");
                    }
                }
            }
            foreach (var g in all)
            {
                foreach (var c in g.components.ToArray())
                {
                    if (c is MonoBehaviour m && m.awoken && !m.destroyed)
                    {
                        m.Call("OnDestroy");
                    }
                }
            }
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m)
                    {
                        m.Forget();
                    }
                }
                Host.world.Remove(g);
            }
            transform.Attach(null);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        internal virtual void Refresh() { }

        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(string type) => go.GetComponent(type);
        public Component[] GetComponents(Type type) => go.GetComponents(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => go.GetComponents(results);
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
        public Component GetComponentInParent(Type type) => go.GetComponentInParent(type);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);

        internal override void Kill()
        {
            if (destroyed)
            {
                return;
            }
            if (this is Transform)
            {
                go.Kill();
                return;
            }
            if (this is MonoBehaviour m)
            {
                if (m.live)
                {
                    m.live = false;
                    m.Call("OnDisable");
                }
                if (m.awoken)
                {
                    m.Call("OnDestroy");
                }
                m.Forget();
            }
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (go != null && go.inWorld)
                {
                    Refresh();
                }
            }
        }
    }
}
