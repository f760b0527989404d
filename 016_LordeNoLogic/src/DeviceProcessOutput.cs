/*
 * Wraps one process output pin of a device as a container of three numeric values: minimum,
 * maximum and nominal end. The base constructor receives the pin's name and its terminals from
 * Helpers.ReadTerminals. Initialize creates each TransmitterValue with getter and setter lambdas
 * on the pin and the unit lookup GetOutputUnit, then passes them to AddItem. OutputType and
 * OutKindPhysical pass through from the source.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceProcessOutput : DevicePinBase, ILogicDeviceProcessOutput
    {
        private readonly IDeviceProcessOutput m_ProcessOutput;
        private TransmitterValue m_MinValue;
        private TransmitterValue m_MaxValue;
        private TransmitterValue m_NominalEnd;

        /// <summary>
        /// The base arguments are evaluated first, so a null processOutput or DevicePin throws
        /// before m_ProcessOutput is assigned.
        /// </summary>
        public DeviceProcessOutput(ITransmitterItemContainer container, IDeviceProcessOutput processOutput)
            : base(container, processOutput.DevicePin.Name, Helpers.ReadTerminals(processOutput.DevicePin))
        {
            m_ProcessOutput = processOutput;
            Initialize();
        }

        public EProcessOutputType OutputType => m_ProcessOutput.OutputType;

        /// <summary>
        /// This is read from the output source on every access; this class neither stores nor
        /// interprets it.
        /// </summary>
        public uint OutKindPhysical => m_ProcessOutput.OutKindPhysical;

        public ITransmitterValue MinValue => m_MinValue;

        public ITransmitterValue MaxValue => m_MaxValue;

        public ITransmitterValue NominalEnd => m_NominalEnd;

        private void Initialize()
        {
            // The lambdas go through m_ProcessOutput.DevicePin on every call rather than capturing
            // its current numbers, so reads show the pin's latest state and writes change the pin
            // directly.
            m_MinValue = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinMinValue, () => m_ProcessOutput.DevicePin.MinValue, d => { m_ProcessOutput.DevicePin.MinValue = d; }, GetOutputUnit, false);
            m_MaxValue = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinMaxValue, () => m_ProcessOutput.DevicePin.MaxValue, d => { m_ProcessOutput.DevicePin.MaxValue = d; }, GetOutputUnit, false);
            m_NominalEnd = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinNominalEnd, () => m_ProcessOutput.DevicePin.NominalEnd, d => { m_ProcessOutput.DevicePin.NominalEnd = d; }, GetOutputUnit, false);

            AddItem(m_MinValue);
            AddItem(m_MaxValue);
            AddItem(m_NominalEnd);
        }

        /// <summary>
        /// The unit is looked up from OutputType at call time, so all three values report the
        /// default unit for the output type.
        /// </summary>
        private IUnit GetOutputUnit()
        {
            return Helpers.GetDefaultGppUnitForProcessOutputType(OutputType);
        }
    }
}
