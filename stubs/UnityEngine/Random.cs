// Stand-in for Unity's Random: pseudo-random numbers from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random Rng = new System.Random();

        // In [0, 1].
        public static float value { get { lock (Rng) return (float)Rng.NextDouble(); } }

        // Max is exclusive; returns min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            lock (Rng) return Rng.Next(min, max);
        }

        // Both ends inclusive.
        public static float Range(float min, float max) { return min + (max - min) * value; }
    }
}
