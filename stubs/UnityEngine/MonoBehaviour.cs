// Stand-in for the Unity engine's MonoBehaviour, Coroutine and WaitForSeconds (UnityEngine).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnableCalled;

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.InvokeEntry { Target = this, Method = methodName, Due = Engine.Time + time });
        }

        public void CancelInvoke()
        {
            Engine.Invokes.RemoveAll(i => ReferenceEquals(i.Target, this));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(i => ReferenceEquals(i.Target, this) && i.Method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.Invokes.Exists(i => ReferenceEquals(i.Target, this) && i.Method == methodName);
        }

        /// <summary>
        /// There is no active-state check: unlike Unity, which refuses with an error on an inactive
        /// GameObject, this stub starts the coroutine anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { Owner = this, Routine = routine };
            Engine.Coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal int ResumeFrame;
        internal double ResumeTime;
    }
}
