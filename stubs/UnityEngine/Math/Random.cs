// Stand-in for Unity's Random: a shared random stream with Unity's range rules.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Integer range: max is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return (int)generator.NextInt64(min, max);
        }

        // Float range: both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * Value01();
        }

        // 0..1, both ends included.
        static float Value01()
        {
            return generator.Next(0, 16777217) / 16777216f;
        }
    }
}
