/*
 * When snaps are read automatically: never, during monitoring, or always.
 */
namespace LordeNo.Contracts.DataProvider
{
    public enum EFluxusAutoReadSnaps
    {
        No,
        Monitoring,
        Always
    }
}
