// Stand-in for the Unity engine type Random, written from how the game uses it.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();
        static int _seed;

        // Setting the seed restarts the sequence (tests use it for repeatable runs).
        public static int seed { get => _seed; set { _seed = value; rng = new System.Random(value); } }

        // min inclusive, max exclusive; min when the range is empty.
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        // min and max both inclusive.
        public static float Range(float min, float max) => min + (max - min) * (rng.Next(0, (1 << 24) + 1) / (float)(1 << 24));
    }
}
