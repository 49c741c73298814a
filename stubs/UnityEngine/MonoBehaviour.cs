// Stand-in for the Unity engine: MonoBehaviour (life cycle messages, coroutines, Invoke) and its yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal bool enabledState;
        [NonSerialized] internal bool awakening;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Scheduler.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = LifeCycle.FindMethod(GetType(), methodName, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = LifeCycle.Call(this, m, null) as IEnumerator;
            if (routine == null) return null;
            return Scheduler.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Scheduler.StopCoroutines(this, c => c.methodName == methodName); }

        public void StopAllCoroutines() { Scheduler.StopCoroutines(this, c => true); }

        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Scheduler.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { Scheduler.CancelInvokes(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        public WaitForEndOfFrame() { }
    }

    // Finished at once: a coroutine that yields one resumes on the next frame.
    public class AsyncOperation : YieldInstruction { }

    /// <summary>
    /// A ResourceRequest here holds no loaded object, unlike Unity's, whose asset property gives
    /// the object that was loaded.
    /// </summary>
    public class ResourceRequest : AsyncOperation { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Other, Condition }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal bool finished;
        internal bool stopped;
        internal Wait wait;
        internal int waitFrame;
        internal float until;
        internal Coroutine other;
        internal Func<bool> condition;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();

        internal Coroutine() { }
    }

    // Finds and calls the messages Unity sends to scripts (private methods found by name).
    internal static class LifeCycle
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        // Calls a parameterless message if the script has it; a script exception is logged, as Unity does.
        internal static object Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            return Call(mb, m, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        // Brings one behaviour in line with its object's state: Awake once it is live, OnEnable / OnDisable
        // when it starts or stops being active and enabled; coroutines stop when its object goes inactive.
        internal static void Refresh(MonoBehaviour mb)
        {
            var go = mb.gameObject;
            if (go == null || mb.destroyed || mb.awakening) return; // the Awake under way finishes first
            bool live = go.InScene && go.activeInHierarchy;
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                mb.awakening = true;
                try { Send(mb, "Awake"); }
                finally { mb.awakening = false; }
                if (mb.destroyed || mb.gameObject == null) return;
                live = go.InScene && go.activeInHierarchy;
            }
            bool enable = live && mb.awoken && mb.enabled;
            if (enable && !mb.enabledState)
            {
                mb.enabledState = true;
                if (!mb.started) Scheduler.QueueStart(mb);
                Send(mb, "OnEnable");
            }
            else if (!enable && mb.enabledState)
            {
                mb.enabledState = false;
                Send(mb, "OnDisable");
            }
            if (!(go.InScene && go.activeInHierarchy)) Scheduler.StopCoroutines(mb, c => true);
        }
    }
}
