// Stand-in for the Unity engine: AnimationCurve and Keyframe, a curve of keys evaluated by Hermite interpolation.
using System;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] mKeys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys
        {
            get { return (Keyframe[])mKeys.Clone(); }
            set
            {
                mKeys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(mKeys, (a, b) => a.time.CompareTo(b.time));
            }
        }

        /// <summary>The curve's value at time; before the first key and after the last one it holds that key's value.</summary>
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
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
