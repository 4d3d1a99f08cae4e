// Stand-in for the Unity engine: Animation, AnimationState, AnimationClip and Animator. They record the clip
// that plays and its time (by the frame clock), so isPlaying, length and time read back; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>A clip here holds no keys, so it lasts no time.</summary>
        internal float length { get { return 0f; } }

        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        internal float mStartedAt;
        internal bool mPlaying;

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        internal AnimationClip clip { get; }

        public float speed { get; set; } = 1f;

        public float length { get { return clip.length; } }

        /// <summary>Seconds into the clip, by the frame clock and the state's speed.</summary>
        public float time
        {
            get { return mPlaying ? (Time.time - mStartedAt) * speed : 0f; }
            set { mStartedAt = Time.time - (speed != 0f ? value / speed : 0f); }
        }

        internal bool Running
        {
            get
            {
                return mPlaying && (clip.wrapMode == WrapMode.ClampForever || time < length);
            }
        }
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        public AnimationClip clip;
        [System.NonSerialized] readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        /// <summary>The state of the clip of that name; a clip not set on the animation gets a blank one of no length.</summary>
        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            if (!mStates.TryGetValue(name, out AnimationState s))
            {
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                mStates[name] = s = new AnimationState(c);
            }
            return s;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in mStates.Values) if (s.Running) return true;
                return false;
            }
        }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Plays the clip from its start, stopping the others.</summary>
        public bool Play(string animation)
        {
            Stop();
            AnimationState s = State(animation);
            s.mPlaying = true;
            s.mStartedAt = Time.time;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in mStates.Values) s.mPlaying = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in mStates.Values) s.mStartedAt = Time.time;
        }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] readonly Dictionary<string, int> mIntegers = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;

        /// <summary>The state last played.</summary>
        internal string playing { get; private set; }

        public void Play(string stateName) { playing = stateName; }

        public void Stop() { playing = null; }

        public void Rebind() { playing = null; mIntegers.Clear(); }

        public void SetInteger(string name, int value) { mIntegers[name] = value; }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        ClampForever = 8
    }
}
