/*
 * Host and port pair used by every TCP-based settings interface here.
 */
namespace LordeNo.Contracts.DataProvider
{
	public interface IFluxusTcpConfig
	{
		string Host { get; }
        int Port { get; }
    }
}
