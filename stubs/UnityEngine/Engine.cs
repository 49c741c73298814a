// Stand-in for the Unity engine, host side: the frame loop the host drives (Engine) and the scheduler behind it (Start/Update, Invoke, coroutines, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine stand-in: it runs frames and resets the scene.</summary>
    public static class Engine
    {
        /// <summary>Game time added by each frame, in seconds.</summary>
        public static float FrameStep = 0.02f;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;

        /// <summary>Runs one frame: time, Start, Update, due Invokes, coroutines, end of frame, Destroy.</summary>
        public static void Frame()
        {
            Scheduler.Frame();
        }

        /// <summary>Drops the whole scene (no callbacks), coroutines, invokes, input; time back to 0;
        /// PlayerPrefs re-read their file on next use.</summary>
        public static void Reset()
        {
            Scheduler.Reset();
            Time.Reset();
            Input.Reset();
            QuitRequested = false;
            PlayerPrefs.Reload();
            Resources.Reset();
        }

        /// <summary>A key pressed: Input.GetKeyDown sees it during the next frame.</summary>
        public static void KeyDown(KeyCode key)
        {
            Input.QueueKeyDown(key);
        }

        /// <summary>A key released: Input.GetKeyUp sees it during the next frame (and GetKeyDown too when
        /// no KeyDown came first: a tap within one frame).</summary>
        public static void KeyUp(KeyCode key)
        {
            Input.QueueKeyUp(key);
        }

        /// <summary>WWW requests still running.</summary>
        public static int PendingRequests { get { return WWW.Pending; } }
    }

    internal static class Scheduler
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
            public long order;
        }

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static long invokeOrder;
        static bool inEndOfFrame;

        internal static int FrameCount;

        internal static void Reset()
        {
            Scene.Clear();
            foreach (var c in coroutines) { c.finished = true; c.stopped = true; }
            coroutines.Clear();
            invokes.Clear();
            pendingStart.Clear();
            destroyQueue.Clear();
            FrameCount = 0;
            inEndOfFrame = false;
        }

        internal static void Frame()
        {
            FrameCount++;
            // Time always moves by the fixed FrameStep, 0.02 s by default, so 50 frames always
            // make one second. Unity advances by the real time each frame took.
            Time.Advance(Engine.FrameStep);
            Input.BeginFrame();
            RunStarts();
            RunUpdates();
            RunInvokes();
            StepCoroutines();
            RunEndOfFrame();
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        // ---- Start / Update ----

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (!Refs.Contains(pendingStart, mb)) pendingStart.Add(mb);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in batch)
                {
                    if (mb.destroyed || mb.started || !mb.enabledState) continue;
                    mb.started = true;
                    var result = LifeCycle.Send(mb, "Start");
                    if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy)
                        StartCoroutine(mb, routine, null);
                }
            }
        }

        static void RunUpdates()
        {
            var all = new List<MonoBehaviour>();
            Scene.Collect(all, true);
            foreach (var mb in all)
            {
                if (mb.destroyed || !mb.started || !mb.enabledState) continue;
                if (LifeCycle.FindMethod(mb.GetType(), "Update", 0) == null) continue;
                // Only Update is sent here. Unity also calls FixedUpdate, LateUpdate and OnGUI,
                // which this stub never calls.
                LifeCycle.Send(mb, "Update");
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.time + Math.Max(0f, delay), repeat = repeat, order = invokeOrder++ });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            var due = invokes.FindAll(e => e.due <= Time.time + 1e-5f);
            due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
            foreach (var e in due)
            {
                if (!invokes.Contains(e)) continue; // cancelled meanwhile
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (e.repeat > 0f) e.due += e.repeat;
                else invokes.Remove(e);
                MethodInfo m = LifeCycle.FindMethod(e.owner.GetType(), e.method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                LifeCycle.Call(e.owner, m, null);
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.destroyed || owner.gameObject == null || !owner.gameObject.InScene || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            if (coroutines.Count == 0) return;
            foreach (var c in coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, owner) && !c.finished && which(c))
                {
                    c.finished = true;
                    c.stopped = true;
                    coroutines.Remove(c);
                }
            }
        }

        // Runs the coroutine on to its next yield, and notes what it waits for.
        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                bool more;
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(c);
                    return;
                }
                if (c.finished) return; // stopped from inside
                if (!more)
                {
                    Finish(c);
                    return;
                }
                object y = c.routine.Current;
                c.other = null;
                c.condition = null;
                c.waitFrame = FrameCount;
                if (y is WaitForSeconds ws)
                {
                    c.wait = Coroutine.Wait.Seconds;
                    c.until = Time.time + ws.seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    c.wait = Coroutine.Wait.EndOfFrame;
                    c.waitFrame = inEndOfFrame ? FrameCount + 1 : FrameCount;
                }
                else if (y is Coroutine other)
                {
                    if (other.finished) continue; // already done: go straight on
                    c.wait = Coroutine.Wait.Other;
                    c.other = other;
                    other.waiters.Add(c);
                }
                else if (y is IEnumerator nested)
                {
                    var child = new Coroutine { owner = c.owner, routine = nested };
                    coroutines.Add(child);
                    Advance(child);
                    if (child.finished)
                    {
                        if (child.stopped) { Stop(c); return; }
                        continue; // done at once: go straight on
                    }
                    c.wait = Coroutine.Wait.Other;
                    c.other = child;
                    child.waiters.Add(c);
                }
                else if (y is WWW www)
                {
                    c.wait = Coroutine.Wait.Condition;
                    c.condition = () => www.isDone;
                }
                else
                {
                    // Unity resumes after an AsyncOperation only once it has completed. Here it
                    // resumes on the next frame, like any other unknown value.
                    c.wait = Coroutine.Wait.NextFrame; // null, 0, AsyncOperation, anything else
                }
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            coroutines.Remove(c);
            var waiters = c.waiters.ToArray();
            c.waiters.Clear();
            foreach (var w in waiters)
            {
                if (!w.finished && ReferenceEquals(w.other, c))
                {
                    w.other = null;
                    Advance(w);
                }
            }
        }

        // A coroutine that threw or was stopped: it ends, and so do those waiting for it.
        static void Stop(Coroutine c)
        {
            c.finished = true;
            c.stopped = true;
            coroutines.Remove(c);
            var waiters = c.waiters.ToArray();
            c.waiters.Clear();
            foreach (var w in waiters)
                if (!w.finished && ReferenceEquals(w.other, c)) Stop(w);
        }

        static void StepCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.finished) continue;
                bool ready;
                switch (c.wait)
                {
                    case Coroutine.Wait.NextFrame: ready = FrameCount > c.waitFrame; break;
                    case Coroutine.Wait.Seconds: ready = Time.time >= c.until - 1e-5f && FrameCount > c.waitFrame; break;
                    case Coroutine.Wait.Condition: ready = FrameCount > c.waitFrame && c.condition(); break;
                    default: ready = false; break;
                }
                if (ready) Advance(c);
            }
        }

        static void RunEndOfFrame()
        {
            inEndOfFrame = true;
            try
            {
                foreach (var c in coroutines.ToArray())
                    if (!c.finished && c.wait == Coroutine.Wait.EndOfFrame && c.waitFrame <= FrameCount) Advance(c);
            }
            finally
            {
                inEndOfFrame = false;
            }
        }

        // ---- Destroy ----

        internal static void QueueDestroy(Object target)
        {
            if (!Refs.Contains(destroyQueue, target)) destroyQueue.Add(target);
        }

        static void ProcessDestroyQueue()
        {
            var due = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var target in due)
            {
                if (target.destroyed) continue;
                if (target is GameObject go) DestroyGameObject(go);
                else if (target is Transform t) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
                else if (target is Component c) DestroyComponent(c);
                else target.destroyed = true;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            // Inactive first (OnDisable), then OnDestroy, children included; then it leaves the scene.
            var all = new List<GameObject>();
            CollectTree(go, all);
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) EndBehaviour(mb);
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            go.transform.AttachTo(null);
            Scene.RemoveRoot(go);
        }

        static void CollectTree(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var t in go.transform.children.ToArray()) CollectTree(t.gameObject, into);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb) EndBehaviour(mb);
            c.destroyed = true;
            if (c.gameObject != null) Refs.Remove(c.gameObject.components, c);
        }

        static void EndBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.enabledState)
            {
                mb.enabledState = false;
                LifeCycle.Send(mb, "OnDisable");
            }
            StopCoroutines(mb, c => true);
            CancelInvokes(mb, null);
            if (mb.awoken) LifeCycle.Send(mb, "OnDestroy");
            Refs.Remove(pendingStart, mb);
        }
    }
}
