// Stand-in for the Unity engine: Random, the engine's shared random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random sRandom = new System.Random();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(sRandom.Next(0, 16777217) / 16777216.0); } }

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int in [min, max), max left out; min when max is not above it.</summary>
        public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
    }
}
