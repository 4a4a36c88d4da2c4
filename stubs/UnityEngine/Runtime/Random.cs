// Stand-in for UnityEngine's Random: a generator seeded from the GAME_SEED setting (default 1), so
// runs repeat.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_rng;

        private static System.Random Rng
        {
            get
            {
                if (s_rng == null)
                {
                    string text = Environment.GetEnvironmentVariable("GAME_SEED");
                    int seed;
                    if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out seed))
                    {
                        seed = 1;
                    }
                    s_rng = new System.Random(seed);
                }
                return s_rng;
            }
        }

        // An int from minInclusive up to, not including, maxExclusive (minInclusive if the range is empty).
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return Rng.Next(minInclusive, maxExclusive);
        }

        public static float value => (float)Rng.NextDouble();
    }
}
