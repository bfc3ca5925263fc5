/*
 * Linear congruential generator: each Rand multiplies, adds and masks the seed to 31 bits, so
 * seeds and results stay non-negative.
 */
namespace Dravonix
{
    public class GLibcRandomGen: IRandomCore
    {
        uint seed = 1;

        public void SetSeed(int newseed)
        {
            seed = (uint)(newseed & int.MaxValue);
        }

        public int GetSeed()
        {
            return (int)seed;
        }

        public int Rand()
        {
            seed = seed * 1103515245 + 12345 & int.MaxValue;
            return (int)seed;
        }
    }
}
