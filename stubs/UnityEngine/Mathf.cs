// Stand-in for the Unity engine: Mathf, float math with the engine's rounding and clamping rules.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public const float Epsilon = float.Epsilon;

        internal const float Deg2Rad = PI / 180f;

        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }

        public static int Abs(int value) { return Math.Abs(value); }

        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }

        public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }

        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Max(float a, float b) { return a > b ? a : b; }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Max(params float[] values)
        {
            float m = values.Length > 0 ? values[0] : 0f;
            foreach (float v in values) if (v > m) m = v;
            return m;
        }

        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }

        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

        public static float Sin(float f) { return (float)Math.Sin(f); }

        public static float Log10(float f) { return (float)Math.Log10(f); }

        public static float Ceil(float f) { return (float)Math.Ceiling(f); }

        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        /// <summary>Rounds to the nearest integer, halves to the even one, as the engine does.</summary>
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360f);
            if (delta > 180f) delta -= 360f;
            return a + delta * Clamp01(t);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            if (Math.Abs(target - current) <= maxDelta) return target;
            return current + Math.Sign(target - current) * maxDelta;
        }

        internal static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }
    }
}
