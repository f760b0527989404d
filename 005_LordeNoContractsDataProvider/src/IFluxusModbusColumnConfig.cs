/*
 * Links one channel identifier to a logger column number.
 */
namespace LordeNo.Contracts.DataProvider
{
    public interface IFluxusModbusColumnConfig
    {
        string Channel { get; }
        uint LoggerCol { get; }
    }
}
