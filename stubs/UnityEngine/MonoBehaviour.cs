// Stands in for the Unity engine: MonoBehaviour (messages by name, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        object wait;
        int frame;
        float until;

        internal void Step()
        {
            wait = null;
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e) { done = true; Host.Report(e); return; }
            frame = Time.frameCount;
            wait = routine.Current;
            if (wait is WaitForSeconds w)
            {
                until = Time.time + w.seconds;
            }
            else if (wait is IEnumerator e)
            {
                wait = owner.StartCoroutine(e);
            }
        }

        // phase 0: fixed update, 1: after Update, 2: end of frame
        internal bool Ready(int phase)
        {
            switch (wait)
            {
                case WaitForEndOfFrame _: return phase == 2;
                case WaitForFixedUpdate _: return phase == 0 && Time.frameCount > frame;
                case WaitForSeconds _: return phase == 1 && Time.frameCount > frame && Time.time >= until;
                case Coroutine c: return phase == 1 && c.done;
                case AsyncOperation op: return phase == 1 && op.isDone;
                default: return phase == 1 && Time.frameCount > frame;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Method(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var m))
            {
                return m;
            }
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1).ToList();
                m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[(type, name, withArg)] = m;
        }

        // Calls a message by name; an exception is printed and kept in Host.Errors, as Unity logs it.
        internal bool Call(string name, object arg = null, bool withArg = false)
        {
            var m = Method(GetType(), name, withArg);
            if (m == null)
            {
                return false;
            }
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                    args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                if (m.Invoke(this, args) is IEnumerator e)
                {
                    StartCoroutine(e);
                }
            }
            catch (TargetInvocationException e) { Host.Report(e.InnerException); }
            catch (Exception e) { Host.Report(e); }
            return true;
        }

        internal override void Refresh()
        {
            if (destroyed || !go.inWorld)
            {
                return;
            }
            if (go.activeInHierarchy && !awoken)
            {
                awoken = true;
                Call("Awake");
                if (destroyed)
                {
                    return;
                }
            }
            bool should = on && go.activeInHierarchy;
            if (should && !live)
            {
                live = true;
                Call("OnEnable");
            }
            else if (!should && live)
            {
                live = false;
                Call("OnDisable");
            }
            if (!go.activeInHierarchy)
            {
                StopAllCoroutines();
            }
        }

        internal void Forget()
        {
            live = false;
            StopAllCoroutines();
            CancelInvoke();
            Host.behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Method(GetType(), methodName, value != null);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Run((IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
        }
        /// <summary>
        /// A start on an inactive or destroyed object logs the error but returns a Coroutine
        /// already marked done, not null as in Unity, so callers that test the result for null see
        /// a value here.
        /// </summary>
        Coroutine Run(IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = this, routine = routine, method = method };
            if (!go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                c.done = true;
                return c;
            }
            c.Step();
            if (!c.done)
            {
                Host.coroutines.Add(c);
            }
            return c;
        }
        public void StopCoroutine(IEnumerator routine) => Stop(c => c.routine == routine);
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }
        public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
        public void StopAllCoroutines() => Stop(c => true);
        void Stop(Predicate<Coroutine> which)
        {
            foreach (var c in Host.coroutines)
            {
                if (c.owner == this && which(c))
                {
                    c.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => Host.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public static void print(object message) => Debug.Log(message);
    }
}
