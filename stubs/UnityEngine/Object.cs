// Stands in for the Unity engine: the base object (fake null, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objName = "";
        internal bool destroyed;

        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => id;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        internal virtual void Kill() => destroyed = true;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Host.doomed.Add((obj, Time.time + t));
            }
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (obj)
            {
                obj.Kill();
            }
        }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            var all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        public static Object[] FindObjectsOfType(Type type)
        {
            var r = new List<Object>();
            foreach (var g in Host.world)
            {
                if (g.destroyed || !g.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(g))
                {
                    r.Add(g);
                }
                foreach (var c in g.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        r.Add(c);
                    }
                }
            }
            return r.ToArray();
        }

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            // A null original passes this test and then fails in MemberwiseClone with a
            // NullReferenceException, unlike Unity, which throws an ArgumentException for a null
            // original.
            if (src == null)
            {
                // Assets that are not part of a GameObject get a shallow copy of every field,
                // private and non-serialized ones included, whereas Unity copies only their
                // serialized data.
                var o = (Object)original.MemberwiseClone();
                o.id = ++lastId;
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject.building++;
            GameObject root;
            try { root = CloneTree(src, map); }
            finally { GameObject.building--; }
            foreach (var kv in map)
            {
                if (kv.Key is Component c)
                {
                    CopyFields(c, (Component)kv.Value, map);
                }
            }
            root.name = src.name + "(Clone)";
            root.transform.localPosition = pos ?? src.transform.position;
            root.transform.localRotation = rot ?? src.transform.rotation;
            root.Enter();
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            g.active = src.active;
            map[src] = g;
            foreach (var c in src.components)
            {
                var n = c is Transform && c.GetType() == typeof(Transform) ? g.transform : g.AddComponent(c.GetType());
                map[c] = n;
            }
            var t = g.transform;
            t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
            foreach (var child in src.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(t);
            }
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b)
            {
                ((Behaviour)dst).on = b.on;
            }
            var stubs = typeof(Object).Assembly;
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == stubs)
                    {
                        f.SetValue(dst, Remap(f.GetValue(src), map, 0));
                    }
                }
            }
        }

        // Copies a serialized value as Unity does: references into the cloned tree point at the clones.
        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out var c) ? c : o;
            }
            var t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                var r = (Array)a.Clone();
                if (!t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        r.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                    }
                }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v)
                {
                    l.Add(Remap(x, map, depth + 1));
                }
                return l;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate) && depth < 8)
            {
                var r = RuntimeHelpers.GetUninitializedObject(t);
                for (var k = t; k != null; k = k.BaseType)
                    foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(r, Remap(f.GetValue(v), map, depth + 1));
                return r;
            }
            // Structs, dictionaries and other values not handled above come back as they are. A
            // struct's references into the cloned tree therefore still point at the originals, and
            // a public dictionary field is shared with the source. Unity, by contrast, remaps
            // references inside serializable structs and leaves unserializable fields at the
            // values the new component starts with.
            return v;
        }
    }
}
