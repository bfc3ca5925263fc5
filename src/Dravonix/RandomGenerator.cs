namespace Dravonix
{
    /// <summary>
    /// A source of 31-bit random numbers that can be seeded, so a fight can be played again.
    /// </summary>
    public interface IRandomCore
    {
        void SetSeed(int seed);
        int GetSeed();
        int Rand();
    }

    public interface IRandomGenerator
    {
        /// <summary>
        /// In [min, max).
        /// </summary>
        int RandomIntRange(int min, int max);
    }

    /// <summary>
    /// The fight's random numbers, drawn from a seeded core.
    /// </summary>
    public class RandomGenerator : IRandomGenerator
    {
        private readonly IRandomCore core;

        public RandomGenerator(IRandomCore core)
        {
            this.core = core;
        }

        public int RandomIntRange(int min, int max)
        {
            return max <= min ? min : min + core.Rand() % (max - min);
        }
    }
}
