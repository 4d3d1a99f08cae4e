// Stand-in for the Unity engine: MonoBehaviour, the game's script base, with coroutines and InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool mAwoken, mStarted, mOnEnableCalled;
        [NonSerialized] internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
        [NonSerialized] internal readonly List<Engine.Invocation> mInvokes = new List<Engine.Invocation>();

        /// <summary>Runs the routine up to its first yield now, then on by the frame loop; an inactive object runs none.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            mCoroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            Coroutine co = StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
            if (co != null) co.mMethod = methodName;
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in mCoroutines.ToArray()) if (co.mRoutine == routine) co.Stop();
        }

        /// <summary>Stops the coroutines that StartCoroutine started by this method's name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in mCoroutines.ToArray()) if (co.mMethod == methodName) co.Stop();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.mOwner == this) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in mCoroutines.ToArray()) co.Stop();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mInvokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { mInvokes.RemoveAll(i => i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }

        internal override void DestroyNow()
        {
            if (mDestroyed) return;
            if (mOnEnableCalled) { mOnEnableCalled = false; Engine.Call(this, "OnDisable"); }
            if (mAwoken) Engine.Call(this, "OnDestroy");
            StopAllCoroutines();
            mInvokes.Clear();
            base.DestroyNow();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour mOwner;
        internal readonly IEnumerator mRoutine;
        internal bool mDone;
        internal string mMethod;
        object mWaitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { mOwner = owner; mRoutine = routine; }

        internal void Stop()
        {
            mDone = true;
            mOwner.mCoroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (mWaitingOn)
            {
                case null: return !endOfFrame;
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds w: return !endOfFrame && Time.time >= w.mUntil;
                case Coroutine c: return !endOfFrame && c.mDone;
                case CustomYieldInstruction y: return !endOfFrame && !y.keepWaiting;
                default: return !endOfFrame;
            }
        }

        internal void Step()
        {
            if (mDone) return;
            bool more;
            try { more = mRoutine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { Stop(); return; }
            object y = mRoutine.Current;
            if (y is IEnumerator nested) y = mOwner.StartCoroutine(nested);
            if (y is WaitForSeconds w) w.mUntil = Time.time + w.mSeconds;
            mWaitingOn = y;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        internal float mUntil;

        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public void Reset() { }
    }
}
