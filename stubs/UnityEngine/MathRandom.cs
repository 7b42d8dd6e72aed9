// Stand-in for the Unity engine (headless): math types: the Random class.
// A seedable xorshift128 generator: setting Random.seed restarts the same sequence.
namespace UnityEngine
{
    public sealed class Random
    {
        static int s_Seed;
        static uint s_X, s_Y, s_Z, s_W;

        static Random()
        {
            seed = System.Environment.TickCount;
        }

        public static int seed
        {
            get { return s_Seed; }
            set
            {
                s_Seed = value;
                s_X = (uint)value;
                s_Y = s_X * 1812433253u + 1u;
                s_Z = s_Y * 1812433253u + 1u;
                s_W = s_Z * 1812433253u + 1u;
            }
        }

        static uint Next()
        {
            uint t = s_X ^ (s_X << 11);
            s_X = s_Y; s_Y = s_Z; s_Z = s_W;
            s_W = s_W ^ (s_W >> 19) ^ t ^ (t >> 8);
            return s_W;
        }

        // A float in [0, 1], both ends included.
        static float NextFloat()
        {
            return (Next() & 0x7FFFFFu) / 8388607f;
        }

        // Between min (included) and max (excluded); min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + (long)(Next() % (uint)((long)max - min)));
            return (int)(min - (long)(Next() % (uint)((long)min - max)));
        }

        // Between min and max, both included.
        public static float Range(float min, float max)
        {
            float t = NextFloat();
            return min + (max - min) * t;
        }
    }
}
