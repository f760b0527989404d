/*
 * Wraps one physical temperature process input as a logic pin with an active flag, a primary
 * measure, a read-only linkage text and two child containers, a temperature sensor and a trigger,
 * all built from the same physical input. The constructor sets the input kind and the linkage
 * value, then Initialize creates the other values and the children. The pin's only rule of its own
 * makes the measure and the linkage text relevant while the input is active.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class TemperatureInput : PinBase, ILogicTemperatureInput
    {
        #region Member Fields

        private readonly IProcessInput m_PhysicalProcessInput;
        private readonly TransmitterUnitSelector m_UnitSelector;
       
        private TransmitterValue<bool> m_IsActive;
        private TransmitterValue<LordeNo.Contracts.Common.GPP> m_Measure;
        private readonly TransmitterValueString m_ConnectedLinkages;

        private TemperatureSensor m_TemperatureSensor;
        private ProcessInputTrigger m_Trigger;

        #endregion
        
        #region Constructors

        /// <summary>
        /// The pin's name is taken from the physical input's device pin.
        /// </summary>
        public TemperatureInput(ITransmitterItemContainer container, IProcessInput physicalProcessInput, ILogicDisplayAndEdits displayAndEditsSettings, TransmitterUnitSelector unitSelector)
            :
            base(container, physicalProcessInput.DevicePin.Name)
        {
            m_PhysicalProcessInput = physicalProcessInput;
            m_UnitSelector = unitSelector;
            ProcessInputKind = m_PhysicalProcessInput.InputType;

            #pragma warning disable 1720

            // The linkage text's getter always returns an empty string, its setter ignores its
            // argument, and the value is marked read-only.
            m_ConnectedLinkages = new TransmitterValueString(this, Localization.ProcessInputLinkageMeasuredBy, () => string.Empty, v => { }) { IsReadOnly = true };

            #pragma warning restore 1720

            Initialize(displayAndEditsSettings);
        }

        #endregion

        #region ILogicProcessInput Implementation

        public EProcessInputType ProcessInputKind
        {
            get;
            private set;
        }

        public ITransmitterValueString ConnectedLinkages
        {
            get { return m_ConnectedLinkages; }
        }

        #endregion

        #region ILogicTemperatureInput Implementation

        public ITransmitterValue<bool> IsActive
        {
            get { return m_IsActive; }
        }

        public ITransmitterValue<LordeNo.Contracts.Common.GPP> Measure
        {
            get { return m_Measure; }
        }

        public ITemperatureSensor TemperatureSensor
        {
            get { return m_TemperatureSensor; }
        }

        public IProcessInputTrigger Trigger
        {
            get { return m_Trigger; }
        }

        /// <summary>
        /// Read again from the device pin on every access.
        /// </summary>
        public string Terminals
        {
            get { return Helpers.ReadTerminals(m_PhysicalProcessInput.DevicePin); }
        }

        #endregion

        #region ILogicPin Implementation / TransmitterItemContainerBase overrides

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        #endregion
        
        #region Helpers

        private void Initialize(ILogicDisplayAndEdits displayAndEditSettings)
        {
            // m_IsActive is created before the children because the trigger is handed IsActive,
            // which would still be null if the order were swapped; the sensor's rules also read it
            // through this input.
            m_IsActive = new TransmitterValue<bool>(this, Localization.IsActiveInput, m_PhysicalProcessInput.IsActive);
            m_Measure = new TransmitterValue<LordeNo.Contracts.Common.GPP>(this, Localization.PrimaryMeasure, m_PhysicalProcessInput.MeasureAsGPP);

            var temperatureSensorNameLocalization = new LocalizationInfo(() => Setup.InputTemperatureSensor);
            m_TemperatureSensor = new TemperatureSensor(this, temperatureSensorNameLocalization, m_PhysicalProcessInput, displayAndEditSettings, m_UnitSelector);

            var triggerNameLocalization = new LocalizationInfo(() => Setup.InputTrigger);
            m_Trigger = new ProcessInputTrigger(this, triggerNameLocalization, m_PhysicalProcessInput, m_UnitSelector, IsActive);

            AddItem(m_IsActive);
            AddItem(m_Measure);
            AddItem(m_TemperatureSensor);
            AddItem(m_Trigger);
        }

        private void AddAllRules()
        {
            // Measure and ConnectedLinkages stay irrelevant unless IsActive is relevant and true.
            Rule.IfRelevantAndTrue(IsActive).SetRelevant(Measure, ConnectedLinkages);
        }

        #endregion
    }
}
