/*
 * Two choices: what is read on connect, and when snaps are read.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IFluxusAutoReadSettings
    {
        EFluxusAutoReadOnConnect AutoReadConnect { get; }
        EFluxusAutoReadSnaps AutoReadSnaps { get; }
    }
}
