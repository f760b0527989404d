/*
 * A process pin that also reports its fixed process input type.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicDeviceProcessInput : ILogicProcessPin
    {
        EProcessInputType InputType { get; }
    }

}
