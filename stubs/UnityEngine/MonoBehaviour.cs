// Stand-in for UnityEngine.MonoBehaviour with its coroutines and Invoke (no Unity here). The
// frame loop that drives them is in Host.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Host.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Host.StartCoroutine(this, (IEnumerator)Host.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.m_done = true;
        }

        // Stops the coroutines started with StartCoroutine(methodName).
        public void StopCoroutine(string methodName)
        {
            Host.StopCoroutines(co => (object)co.m_owner == this && co.m_name == methodName);
        }

        // Stops the coroutine started with this very enumerator.
        public void StopCoroutine(IEnumerator routine)
        {
            Host.StopCoroutines(co => (object)co.m_owner == this && co.m_routine == routine);
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(co => (object)co.m_owner == this);
        }

        // Calls the method after `time` scaled seconds, even while the object is inactive.
        public void Invoke(string methodName, float time)
        {
            Host.s_invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.s_time + time });
        }

        public bool IsInvoking(string methodName)
        {
            return Host.s_invokes.Exists(i => (object)i.owner == this && i.method == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Host.s_invokes.RemoveAll(i => (object)i.owner == this && i.method == methodName);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_name;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>(); // nested enumerators
        internal bool m_done;
        internal int m_frame;       // resumes in a later frame than this one
        internal double m_until;    // and once the scaled time has reached this
        internal Coroutine m_waitFor;
    }
}
