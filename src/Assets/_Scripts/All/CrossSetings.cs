/*
 * Settings shared across the scenes. The match is played against the computer Dolphins, without the
 * under-four simplification.
 */
namespace Assets._Scripts.All
{
    public static class CrossSetings
    {
        public static class MenuSetings
        {
            public static bool IsSingle = true;
            public static bool UnderFour = false;
        }
    }
}
