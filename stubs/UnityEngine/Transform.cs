// Stands in for the Unity engine: Transform, a plain position/rotation/scale hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT)
            {
                return;
            }
            Vector3 pos = position, sc = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p != null ? p.lossyScale : Vector3.one;
                ls = new Vector3(D(sc.x, ps.x), D(sc.y, ps.y), D(sc.z, ps.z));
            }
            gameObject.RefreshTree();
        }
        static float D(float a, float b) => b == 0f ? a : a / b;
        internal void Attach(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public Transform root
        {
            get
            {
                var t = this;
                while (t.parentT != null)
                {
                    t = t.parentT;
                }
                return t;
            }
        }
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
            {
                var next = t.children.Find(c => c.name == part);
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);
        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentT)
            {
                if (t == p)
                {
                    return true;
                }
            }
            return false;
        }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 position
        {
            get => parentT != null ? parentT.TransformPoint(lp) : lp;
            set => lp = parentT != null ? parentT.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => parentT != null ? parentT.rotation * lr : lr;
            set => lr = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the scales up the chain component by component; Unity derives lossyScale from
        /// the whole world matrix, so under a rotated parent with uneven scale the two give
        /// different values.
        /// </summary>
        public Vector3 lossyScale => parentT != null ? Vector3.Scale(parentT.lossyScale, ls) : ls;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = lp + lr * Vector3.Scale(ls, p);
            return parentT != null ? parentT.TransformPoint(q) : q;
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(lr) * ((parentT != null ? parentT.InverseTransformPoint(p) : p) - lp);
            return new Vector3(D(q.x, ls.x), D(q.y, ls.y), D(q.z, ls.z));
        }
        public Vector3 TransformVector(Vector3 v) => TransformPoint(v) - TransformPoint(Vector3.zero);

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space relativeTo) => position += relativeTo == Space.Self ? rotation * v : v;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space relativeTo) => Turn(Quaternion.Euler(euler), relativeTo);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
        public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 axis, float angle) => Turn(Quaternion.AngleAxis(angle, axis), Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
        void Turn(Quaternion q, Space s)
        {
            if (s == Space.Self)
            {
                lr = lr * q;
            }
            else
            {
                rotation = q * rotation;
            }
        }
        public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(d, worldUp);
            }
        }
    }
}
