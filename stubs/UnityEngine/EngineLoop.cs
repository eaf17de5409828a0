// Part of the engine's stand-in (Unity can't be had here): the player's frame loop, which the host
// program and the tests run in place of the Unity player. One frame: Start for new behaviours,
// Update, due Invokes, coroutines, LateUpdate, end-of-frame coroutines, then due Destroys; Time moves
// on by a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameStep = 1f / 30f;

        /// <summary>When set, each frame takes its time step in real time too (the host does this).</summary>
        public static bool Paced;

        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds - FrameStep / 2f;
            while (Time.time < end) Frame();
        }

        /// <summary>Runs frames until the condition holds or the real time runs out; true when it held.</summary>
        public static bool RunUntil(Func<bool> condition, float realSeconds)
        {
            long end = clock.ElapsedMilliseconds + (long)(realSeconds * 1000);
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > end) return false;
                Frame();
                Thread.Sleep(2);
            }
            return true;
        }

        public static void Frame()
        {
            long frameStart = clock.ElapsedMilliseconds;
            Time.Advance(FrameStep);

            foreach (MonoBehaviour mb in live.ToArray())
            {
                if (mb.started || !Runs(mb)) continue;
                mb.started = true;
                object r = Call(mb, "Start", null);
                if (r is IEnumerator routine) StartCoroutine(mb, routine, "Start");
            }
            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "Update", null);

            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time < e.due) continue;
                if (!e.owner || !e.owner.gameObject.activeInHierarchy)
                {
                    if (!e.owner) invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f) e.due += e.repeat;
                else invokes.Remove(e);
                Call(e.owner, e.method, null);
            }

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.AtEndOfFrame) Resume(c);

            foreach (MonoBehaviour mb in live.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null);

            foreach (Coroutine c in coroutines.ToArray())
                if (c.AtEndOfFrame) { c.AtEndOfFrame = false; c.Wait = null; Resume(c); }

            // Unity finishes a Destroy before rendering, so before end-of-frame coroutines resume;
            // here objects that are due go only after LateUpdate and those coroutines have run.
            foreach (KeyValuePair<Object, float> d in doomed.ToArray())
            {
                if (d.Value > Time.time) continue;
                doomed.Remove(d);
                d.Key.DestroyNow();
            }

            if (Paced)
            {
                long left = (long)(FrameStep * 1000) - (clock.ElapsedMilliseconds - frameStart);
                if (left > 0) Thread.Sleep((int)left);
            }
        }

        /// <summary>Unloads the scene and everything the loop holds: a fresh start for the next test.</summary>
        public static void Reset()
        {
            GameObject.ClearScene();
            live.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        // ---- lifecycle ----

        internal static void Activate(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                live.Add(mb);
                Call(mb, "Awake", null);
                if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.enableCalled)
            {
                mb.enableCalled = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(Behaviour b)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Call(mb, "OnDisable", null);
            }
            // Unity stops a behaviour's coroutines when its object goes inactive, not when it is disabled.
            if (mb.gameObject == null || !mb.gameObject.activeInHierarchy || mb.destroyed)
                StopCoroutines(mb, c => true);
        }

        internal static void Destroyed(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            Deactivate(mb);
            if (mb.awoken) Call(mb, "OnDestroy", null);
            live.Remove(mb);
            StopCoroutines(mb, c => true);
            invokes.RemoveAll(e => e.owner == (object)mb);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            c.Stack.Push(routine);
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Owner == (object)owner && which(c)) Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.Done = true;
            coroutines.Remove(c);
        }

        static void Resume(Coroutine c)
        {
            if (c.Done) return;
            if (!c.Owner || !c.Owner.gameObject.activeInHierarchy) { Finish(c); return; }
            if (Time.frameCount < c.NotBefore || !Ready(c.Wait)) return;
            c.Wait = null;
            while (c.Stack.Count > 0)
            {
                IEnumerator top = c.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.Done) return;
                if (!more) { c.Stack.Pop(); continue; }
                object y = top.Current;
                if (!(y is WaitForEndOfFrame)) c.NotBefore = Time.frameCount + 1;
                if (y is IEnumerator nested) { c.Stack.Push(nested); continue; }
                // The half-step margin lets a wait end up to half a frame early, while Unity waits
                // the full time. At a 1/30 s step, a 0.04 s wait ends on the next frame, after
                // about 0.033 s; Unity needs two frames, about 0.067 s.
                if (y is WaitForSeconds w) c.Wait = Time.time + w.seconds - FrameStep / 2f;
                else if (y is WaitForEndOfFrame) c.AtEndOfFrame = true;
                else c.Wait = y;
                return;
            }
            Finish(c);
        }

        static bool Ready(object wait)
        {
            switch (wait)
            {
                case null: return true;
                case float until: return Time.time >= until;
                case Coroutine other: return other.Done;
                case CustomYieldInstruction custom: return !custom.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            // Invoke gets the same half-step margin, so a 0.04 s delay fires on the next frame,
            // where Unity needs two.
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + time - FrameStep / 2f, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        // ---- calling scripts by name ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
                    .OrderBy(x => x.GetParameters().Length)
                    .FirstOrDefault();
            methods[(type, name)] = m;
            return m;
        }

        static object Call(MonoBehaviour mb, string name, object arg)
        {
            return CallByName(mb, name, arg, false);
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg, bool rethrow)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>SendMessage's call: true when the behaviour has a method of that name.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg)
        {
            if (Find(mb.GetType(), name) == null) return false;
            Call(mb, name, arg);
            return true;
        }
    }
}
