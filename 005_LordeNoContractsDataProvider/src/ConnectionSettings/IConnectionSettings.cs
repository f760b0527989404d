/*
 * Shared base of the settings interfaces here, carrying only the auto-read settings.
 */
namespace LordeNo.Contracts.DataProvider.ConnectionSettings
{
    public interface IConnectionSettings
    {
        IFluxusAutoReadSettings AutoReadSettings { get; }
    }
}
