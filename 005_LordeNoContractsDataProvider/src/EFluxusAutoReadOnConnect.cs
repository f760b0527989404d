/*
 * How much device data is read automatically on connect, from nothing to everything.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EFluxusAutoReadOnConnect
    {
        No,
        Setup,
        SetupAndSnaps,
        Everything
    }
}
