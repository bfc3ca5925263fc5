using System.Collections.Generic;
using System.Linq;

namespace Dravonix
{
    /// <summary>
    /// Random numbers for the client's own show and offline answers; fights use their own seeded
    /// generator.
    /// </summary>
    public static class Rand
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// In [0, 1).
        /// </summary>
        public static float Random()
        {
            return (float)random.NextDouble();
        }

        /// <summary>
        /// In [min, max).
        /// </summary>
        public static int RandomInt(int min, int max)
        {
            return random.Next(min, max);
        }

        public static T RandomSelect<T>(IEnumerable<T> items)
        {
            List<T> list = items.ToList();
            return list[RandomInt(0, list.Count)];
        }
    }

    public static class MathUtil
    {
        /// <summary>
        /// 0..count-1 in random order.
        /// </summary>
        public static List<int> GetRandList(int count)
        {
            List<int> list = Enumerable.Range(0, count).ToList();
            for (int i = count - 1; i > 0; i--)
            {
                int j = Rand.RandomInt(0, i + 1);
                int t = list[i];
                list[i] = list[j];
                list[j] = t;
            }
            return list;
        }
    }
}
