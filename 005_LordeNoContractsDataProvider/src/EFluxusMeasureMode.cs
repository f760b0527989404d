/*
 * Per-channel measuring modes. The explicit numbers keep each value fixed even if members are
 * reordered.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EFluxusMeasureMode
    {
        Idle = 0,
        Startup = 1,
        TransitTime = 2,
        NotUsed = 3,
        NoiseTrek = 4,
        WallThickness = 5,
        Calculation = 6
    }
}
