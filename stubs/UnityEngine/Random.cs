// Stand-in for UnityEngine.Random: numbers from a System.Random with a fixed seed, so a run is the same every time.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random random = new System.Random(0);

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value { get { return (float)(random.Next(0, 16777217) / 16777216.0); } }

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float min, float max) { return min + (max - min) * value; }

        /// <summary>An int from min up to max, max left out; min when the range is empty.</summary>
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? random.Next(min, max) : random.Next(max + 1, min + 1);
        }
    }
}
