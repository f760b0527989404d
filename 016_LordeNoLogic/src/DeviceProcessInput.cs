/*
 * Wraps one process input pin of a device as a container of three numeric values: minimum, maximum
 * and nominal end. The base constructor receives the pin's name and the terminals read by
 * Helpers.ReadTerminals. Initialize then creates the three TransmitterValue items, each with
 * getter and setter lambdas bound to the pin and the shared unit lookup GetInputUnit, and passes
 * them to AddItem.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class DeviceProcessInput : DevicePinBase, ILogicDeviceProcessInput
    {
        private readonly IDeviceProcessInput m_ProcessInput;
        private TransmitterValue m_MinValue;
        private TransmitterValue m_MaxValue;
        private TransmitterValue m_NominalEnd;

        /// <summary>
        /// The base arguments are evaluated before the body runs, so a null processInput or
        /// DevicePin throws here, before m_ProcessInput is set.
        /// </summary>
        public DeviceProcessInput(ITransmitterItemContainer container, IDeviceProcessInput processInput)
            : base(container, processInput.DevicePin.Name, Helpers.ReadTerminals(processInput.DevicePin))
        {
            m_ProcessInput = processInput;
            Initialize();
        }

        public EProcessInputType InputType => m_ProcessInput.InputType;

        public ITransmitterValue MinValue => m_MinValue;

        public ITransmitterValue MaxValue => m_MaxValue;

        public ITransmitterValue NominalEnd => m_NominalEnd;

        private void Initialize()
        {
            // The lambdas do not copy the pin's values: they read and write
            // m_ProcessInput.DevicePin each time they are invoked, so a set through MinValue,
            // MaxValue or NominalEnd is stored on the pin itself.
            m_MinValue = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinMinValue, () => m_ProcessInput.DevicePin.MinValue, d => { m_ProcessInput.DevicePin.MinValue = d; }, GetInputUnit, false);
            m_MaxValue = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinMaxValue, () => m_ProcessInput.DevicePin.MaxValue, d => { m_ProcessInput.DevicePin.MaxValue = d; }, GetInputUnit, false);
            m_NominalEnd = new TransmitterValue(this, Localization.DeviceDescriptionProcessPinNominalEnd, () => m_ProcessInput.DevicePin.NominalEnd, d => { m_ProcessInput.DevicePin.NominalEnd = d; }, GetInputUnit, false);

            AddItem(m_MinValue);
            AddItem(m_MaxValue);
            AddItem(m_NominalEnd);
        }

        /// <summary>
        /// Resolved from InputType on each call, so all three values share the default unit for the
        /// pin's current input type.
        /// </summary>
        private IUnit GetInputUnit()
        {
            return Helpers.GetDefaultGppUnitForProcessInputType(InputType);
        }
    }
}
