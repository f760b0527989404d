/*
 * Holds a temperature input's sensor settings: the sensor type, whether an offset is enabled, and
 * the offset value, each bound to a property of the physical process input. The rules make the
 * offset flag relevant only when the owning input is active and Pt100/Pt1000 correction is enabled
 * in the display-and-edit settings. The offset value is relevant only when that flag is relevant
 * and true.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class TemperatureSensor : TransmitterItemContainerBase, ITemperatureSensor
    {
        #region Member Fields

        private readonly TemperatureInput m_TemperatureInput;
        private readonly ILogicDisplayAndEdits m_DisplayAndEditsSettings;

        private readonly TransmitterValue<ETemperatureSensorType> m_Type;
        private readonly TransmitterValue<bool> m_IsOffsetEnabled;
        private readonly TransmitterValue m_OffsetValue;

        #endregion

        #region Constructors

        /// <summary>
        /// The container is typed as TemperatureInput rather than a general container, so the rules
        /// can reach its IsActive value.
        /// </summary>
        public TemperatureSensor(TemperatureInput container, LocalizationInfo nameLocalizationInfo, IProcessInput processInput, ILogicDisplayAndEdits displayAndEditsSettings, TransmitterUnitSelector unitSelector)
            :
            base(container, nameLocalizationInfo)
        {
            m_TemperatureInput = container;
            m_DisplayAndEditsSettings = displayAndEditsSettings;

            #pragma warning disable 1720
            
            m_Type = new TransmitterValue<ETemperatureSensorType>(this, Localization.TemperatureSensorType, processInput.TemperatureSensorType);
            m_IsOffsetEnabled = new TransmitterValue<bool>(this, Localization.TemperatureSensorIsOffsetEnabled, processInput.TempOffsetIsEnabled);
            // Unlike the other two values, the offset is bound to the unit selector as well as to
            // the input's offset property.
            m_OffsetValue = new TransmitterValue(this, Localization.TemperatureSensorOffset, unitSelector, processInput.TempOffsetValue);

            #pragma warning restore 1720

            AddItem(m_Type);
            AddItem(m_IsOffsetEnabled);
            AddItem(m_OffsetValue);
        }

        #endregion

        #region ITemperatureSensor Implementation

        public ITransmitterValue<ETemperatureSensorType> Type
        {
            get { return m_Type; }
        }

        public ITransmitterValue<bool> OffsetIsEnabled
        {
            get { return m_IsOffsetEnabled; }
        }

        public ITransmitterValue OffsetValue
        {
            get { return m_OffsetValue; }
        }

        #endregion

        #region ITransmitterItemContainer Implementation / TransmitterItem overrides

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        #endregion
       
        #region Methods

        private void AddAllRules()
        {
            //TemperatureSensorOffset related Rules
            Rule.IfRelevantAndTrue(m_TemperatureInput.IsActive).And.IfRelevantAndTrue(m_DisplayAndEditsSettings.IsPt100Pt1000CorrectionEnabled).SetRelevant(OffsetIsEnabled);
            // Chains on the previous rule: while the flag is irrelevant, the offset value is
            // irrelevant too.
            Rule.IfRelevantAndTrue(OffsetIsEnabled).SetRelevant(OffsetValue);
        }

        #endregion
    }
}
