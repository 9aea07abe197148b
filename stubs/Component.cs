// Stand-in for the engine's Component, Behaviour and MonoBehaviour (not the engine itself), with the
// engine's coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject.transform; }
        }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = m_GameObject.GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool m_Started;
    }

    public class MonoBehaviour : Behaviour
    {
        private List<Coroutine> m_Routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This starts the routine even on an inactive object. Unity refuses to start a
            // coroutine there and logs an error.
            var coroutine = new Coroutine(routine);
            if (coroutine.MoveNext()) m_Routines.Add(coroutine);
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            m_Routines.Clear();
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine coroutine in m_Routines.ToArray())
            {
                if (m_Routines.Contains(coroutine) && coroutine.Tick()) m_Routines.Remove(coroutine);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class Coroutine : YieldInstruction
    {
        private IEnumerator m_Routine;
        private float m_WaitLeft;

        internal Coroutine(IEnumerator routine)
        {
            m_Routine = routine;
        }

        /// <summary>Runs to the next yield; false when the routine has ended.</summary>
        internal bool MoveNext()
        {
            if (!m_Routine.MoveNext()) return false;
            WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
            m_WaitLeft = wait != null ? wait.m_Seconds : 0;
            return true;
        }

        /// <summary>One frame: true when the routine has ended.</summary>
        internal bool Tick()
        {
            if (m_Routine.Current is WaitForSeconds)
            {
                m_WaitLeft -= Time.deltaTime;
                if (m_WaitLeft > 0) return false;
            }
            // A yielded Coroutine is not waited for here, and the routine goes on the next frame.
            // Unity resumes it only after the yielded coroutine has ended.
            AsyncOperation operation = m_Routine.Current as AsyncOperation;
            if (operation != null && !operation.isDone) return false;
            return !MoveNext();
        }
    }
}
