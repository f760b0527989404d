/*
 * Unsigned compile-time limits for Knz name length, unit length, coefficient count and maximum
 * entries.
 */
namespace LordeNo.MediaLibraries
{
    static class ConcentrationConstants
    {
        public const uint UbibKnzNameLength = 25;
        public const uint UbibKnzUnitLength = 9;
        public const uint UbibKnzCoeffsNumber = 4;
        public const uint UbibMaxNoOfKnz = 16;
    }
}
