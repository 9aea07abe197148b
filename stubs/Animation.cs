// Stand-in for the engine's Animator and legacy Animation (not the engine itself): states are clips with a
// length (1 s unless the example sets one) and animation events sent by name to the object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length = 1;
        internal List<KeyValuePair<float, string>> m_Events = new List<KeyValuePair<float, string>>();

        /// <summary>Stand-in only: an event sent at a normalized time of the clip.</summary>
        public void AddEvent(float normalizedTime, string method)
        {
            m_Events.Add(new KeyValuePair<float, string>(normalizedTime, method));
        }

        /// <summary>Sends the events whose time lies in [before, after), both in seconds.</summary>
        internal void SendEvents(GameObject target, float before, float after)
        {
            foreach (KeyValuePair<float, string> e in m_Events)
            {
                float at = e.Key * length;
                if (before <= at && at < after) Engine.Send(target, e.Value);
            }
        }
    }

    public enum AnimatorUpdateMode
    {
        Normal, UnscaledTime
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime;

        public bool IsName(string name) { return m_Name == name; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        public float speed = 1;
        public AnimatorUpdateMode updateMode;
        [NonSerialized] private string m_State = "";
        [NonSerialized] private float m_Time;

        /// <summary>Stand-in only: the clip a state of that name plays.</summary>
        public void AddClip(AnimationClip clip)
        {
            m_Clips[clip.name] = clip;
        }

        /// <summary>Playing the current state again does not restart it.</summary>
        public void Play(string state)
        {
            if (state == m_State) return;
            // Any state name is taken here, even one with no clip, and Clip() then gives it an
            // empty clip of 1 s. Unity's Animator instead logs that the state could not be found
            // and keeps its current state.
            m_State = state;
            m_Time = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { m_Name = m_State, normalizedTime = m_Time / Clip().length };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer)
        {
            return new[] { new AnimatorClipInfo { clip = Clip() } };
        }

        private AnimationClip Clip()
        {
            AnimationClip clip;
            if (!m_Clips.TryGetValue(m_State, out clip)) m_Clips[m_State] = clip = new AnimationClip { name = m_State };
            return clip;
        }

        internal void Advance()
        {
            float before = m_Time;
            m_Time += (updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime) * speed;
            Clip().SendEvents(gameObject, before, m_Time);
        }

        internal void Rewind()
        {
            m_State = "";
            m_Time = 0;
        }
    }

    public class AnimationState
    {
        public float time;
        public bool enabled;
        internal AnimationClip m_Clip;
    }

    /// <summary>Legacy animation: a played state runs on scaled time until its clip's length, then stops.</summary>
    public class Animation : Behaviour
    {
        internal Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        internal string m_Default;
        [NonSerialized] private Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        [NonSerialized] private string m_Last;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips[newName] = clip;
            if (m_Default == null) m_Default = newName;
        }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!m_States.TryGetValue(name, out state) && m_Clips.ContainsKey(name))
                {
                    m_States[name] = state = new AnimationState { m_Clip = m_Clips[name] };
                }
                return state;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_States.Values)
                {
                    if (state.enabled) return true;
                }
                return false;
            }
        }

        /// <summary>Stand-in only: the state played last and its time, for reading the screen.</summary>
        public string Describe()
        {
            return m_Last == null ? "none" : m_Last + "@" + this[m_Last].time.ToString("0.##");
        }

        public bool Play()
        {
            return m_Default != null && Play(m_Default);
        }

        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null) return false;
            Stop();
            state.time = 0;
            state.enabled = true;
            m_Last = name;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in m_States.Values) state.enabled = false;
        }

        /// <summary>
        /// This is an empty body: the stub has no poses to apply. Unity's Animation.Sample applies
        /// the enabled states at their current times.
        /// </summary>
        public void Sample()
        {
        }

        internal void Advance()
        {
            foreach (AnimationState state in m_States.Values)
            {
                if (!state.enabled) continue;
                float before = state.time;
                // There is no wrap mode here, so every state plays once and holds its time at the
                // clip's length. Unity follows the wrap mode of the clip or the component, such as
                // Loop.
                state.time = Math.Min(before + Time.deltaTime, state.m_Clip.length);
                state.m_Clip.SendEvents(gameObject, before, state.time == state.m_Clip.length ? float.MaxValue : state.time);
                if (state.time >= state.m_Clip.length) state.enabled = false;
            }
        }
    }
}
