/*
 * Wraps a generated process output as an output kind, a physical kind number and a pin view that
 * shares the same generated object. A current-output subtype is computed once, at construction.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DeviceProcessOutput : ModelBase,IDeviceProcessOutput
    {
        private readonly Generated.DeviceProcessOutput m_DeviceProcessOutput;
        private readonly IDevicePin m_DevicePin;

        public DeviceProcessOutput(Generated.DeviceProcessOutput deviceProcessOutput, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            this.m_DeviceProcessOutput = deviceProcessOutput;
            this.m_DevicePin = new DevicePinOut(deviceProcessOutput, dataChangedHandler);
            // This has to come after m_DeviceProcessOutput is assigned, because OutputType reads
            // from it.
            var isCurrentOutput = this.OutputType == EProcessOutputType.CurrentLoop;
            // The subtype is always computed from Specs, but the Optional marks it present only
            // for current-loop outputs. Other kinds carry a value flagged as absent.
            this.CurrentOutputType = new Optional<ECurrentOutputType>(ArmFlxConstants.CurrentOutputSpecs.GetCurrentOutputType((byte)deviceProcessOutput.Specs), isCurrentOutput);
        }

        public IDevicePin DevicePin { get { return this.m_DevicePin; } }

        public EProcessOutputType OutputType { get { return (EProcessOutputType) this.m_DeviceProcessOutput.ProcOutKind_ENUM; } }

        public uint OutKindPhysical { get { return this.m_DeviceProcessOutput.ProcOutKindPhys; } }

        /// <summary>
        /// The setter is public, so this value can later differ from what Specs would give.
        /// </summary>
        public Optional<ECurrentOutputType> CurrentOutputType { get; set; }
    }
}
