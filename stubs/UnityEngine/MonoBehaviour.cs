// Stand-in for Unity's MonoBehaviour (coroutines, Invoke, print) and the yield instructions.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Runs the routine at once up to its first yield, then once per frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        /// <summary>By method name (private too; a method that returns no IEnumerator is just called, as Unity does).</summary>
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }

        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, hasValue, value);
            if (m == null)
            {
                Host.Show("error", "Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = Host.Call(this, m, hasValue ? new[] { value } : null) as IEnumerator;
            return routine == null ? null : Begin(routine, methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Host.Show("error", "Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this, methodName = methodName };
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Host.coroutines)
                if (co.owner == (object)this) co.finished = true;
        }

        /// <summary>Calls methodName (private too) once time seconds from now.</summary>
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

        /// <summary>Calls methodName after time seconds, then every repeatRate seconds until CancelInvoke.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.PendingInvoke { owner = this, methodName = methodName, due = Host.clock + time, repeat = repeatRate });
        }

        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object)this); }

        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.methodName == methodName); }

        public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == (object)this && i.methodName == methodName); }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Returned by StartCoroutine; yielding it waits until that coroutine has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal bool finished;
        internal double resumeAt;
        internal int steppedFrame = -1;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
    }
}
