/*
 * A process pin reporting its output type and a physical output kind number.
 */
namespace LordeNo.Contracts.Logic
{
    using DataSource;

    public interface ILogicDeviceProcessOutput : ILogicProcessPin
    {
        EProcessOutputType OutputType { get; }
        uint OutKindPhysical { get; }
    }

}
