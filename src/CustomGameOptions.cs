/*
 * Holds the option that decides whether one lover's death also kills the other.
 */
namespace LoveCoupleMod
{
    static class CustomGameOptions
    {
        public static bool BothLoversDie = true;
    }
}
