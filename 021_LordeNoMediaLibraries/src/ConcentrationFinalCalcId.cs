/*
 * Four identifiers with explicit values 0 to 3, with Tunnel first.
 */
namespace LordeNo.MediaLibraries
{
    internal enum ConcentrationFinalCalcId
    {
        Tunnel = 0,
        Final1 = 1,
        Final2 = 2,
        Final3 = 3,
    }
}
