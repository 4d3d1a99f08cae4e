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
        // serialized, as Unity keeps a curve's keys (a copy Instantiate makes has them)
        [SerializeField] Keyframe[] m_Curve;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Curve.Clone(); }
            set
            {
                m_Curve = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                Array.Sort(m_Curve, (a, b) => a.time.CompareTo(b.time));
            }
        }

        /// <summary>The curve's value at time, eased between the keys (their tangents are flat); before the first key and after the last one it holds that key's value.</summary>
        public float Evaluate(float time)
        {
            if (m_Curve.Length == 0) return 0f;
            if (time <= m_Curve[0].time) return m_Curve[0].value;
            Keyframe last = m_Curve[m_Curve.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Curve[i].time < time) i++;
            Keyframe a = m_Curve[i - 1], b = m_Curve[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt, h = t * t * (3f - 2f * t);
            return a.value + (b.value - a.value) * h;
        }
    }
}
