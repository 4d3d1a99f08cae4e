// Stand-in for the Unity engine: AnimationCurve and Keyframe, a curve of keys evaluated by Hermite interpolation with flat tangents.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] mKeys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys
        {
            get { return (Keyframe[])mKeys.Clone(); }
            set
            {
                mKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        /// <summary>The curve's value at time, eased between the keys (their tangents are flat); before the first key and after the last one it holds that key's value.</summary>
        public float Evaluate(float time)
        {
            if (mKeys.Length == 0) return 0f;
            if (time <= mKeys[0].time) return mKeys[0].value;
            Keyframe last = mKeys[mKeys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (mKeys[i].time < time) i++;
            Keyframe a = mKeys[i - 1], b = mKeys[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt, h = t * t * (3f - 2f * t);
            return a.value + (b.value - a.value) * h;
        }
    }
}
