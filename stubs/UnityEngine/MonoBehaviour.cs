// Stand-in for the game engine's MonoBehaviour: script callbacks, coroutines and Invoke; the yield
// instructions coroutines wait on.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_isAwoken;
        internal bool m_isEnabledState;
        internal bool m_isStarted;

        internal void ResetEngineState()
        {
            m_isAwoken = false;
            m_isEnabledState = false;
            m_isStarted = false;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            EngineLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_pOwner;
        internal readonly System.Collections.Generic.Stack<IEnumerator> m_stRoutines = new System.Collections.Generic.Stack<IEnumerator>();
        internal IEnumerator m_pRoot;
        internal bool m_isDone;
        internal int m_iWaitKind;
        internal int m_iResumeFrame;
        internal float m_fResumeTime;
        internal Coroutine m_pWaitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;

        public WaitForSeconds(float seconds)
        {
            m_fSeconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // An operation that runs beside the game (a web request); a coroutine that yields it goes on once it is
    // done. The loop waits for it, so it is done by the next frame.
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; protected set; }

        public virtual void WaitForCompletion()
        {
        }
    }
}
