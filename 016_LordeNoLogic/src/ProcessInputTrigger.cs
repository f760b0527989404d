/*
 * Holds the trigger settings of a process input, which may be a current/voltage input or a
 * temperature input, and maps them onto the process input's trigger fields. Threshold mode (Value,
 * Hysteresis) and window mode (WindowCenter, WindowWidth) share the stored TriggerValue and
 * TriggerHysteresis. The setters check the trigger state and condition so that only the pair
 * matching the current mode writes. For current and voltage measures, the stored numbers are
 * percentages of the device pin's NominalEnd and are converted on each read and write. The rules
 * form a chain from input activation through IsEnabled to the condition-specific pair.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup;
using System.Linq;

namespace LordeNo.Logic
{
    public class ProcessInputTrigger : TransmitterItemContainerBase, IProcessInputTrigger
    {
        private readonly CurrentVoltageInput m_CurrentVoltageInput;
        private readonly TemperatureInput m_TemperatureInput;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly ITransmitterValue<bool> m_IsInputActivated;
        private readonly IBoundProvider m_BoundProvider = new BoundProvider();
        private readonly IProcessInput m_ProcessInput;
        private readonly TransmitterValue<bool> m_IsTriggerEnabled;
        private readonly TransmitterValue<ETriggerCondition> m_Condition;
        private readonly TransmitterValue m_Value;
        private readonly TransmitterValue m_Hysteresis;
        private readonly TransmitterValue m_WindowCenter;
        private readonly TransmitterValue m_WindowWidth;
        private readonly TransmitterValue m_GlitchInterval;

        internal ProcessInputTrigger(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IProcessInput processInput,
            TransmitterUnitSelector unitSelector, ITransmitterValue<bool> isInputActivated) :
            base(container, nameLocalizationInfo, true)
        {
            // The container is kept under whichever input type its cast matches; a cast that does
            // not match leaves its field null, and the helpers below test m_CurrentVoltageInput
            // first.
            m_CurrentVoltageInput = container as CurrentVoltageInput;
            m_TemperatureInput = container as TemperatureInput;
            m_ProcessInput = processInput;
            m_UnitSelector = unitSelector;
            m_IsInputActivated = isInputActivated;

            m_IsTriggerEnabled = new TransmitterValue<bool>(this, Localization.ProcessInputTriggerIsEnabled, processInput.TriggerIsEnabled);
            m_Condition = new TransmitterValue<ETriggerCondition>(this, Localization.ProcessInputTriggerCondition, processInput.TriggerCondition);
            // Value and WindowCenter read the same stored TriggerValue, and Hysteresis and
            // WindowWidth read the same TriggerHysteresis; only their setters differ. Hysteresis
            // and WindowWidth take their bounds from GetMeasureOffsetBoundsFromGPP.
            m_Value = new TransmitterValue(this, Localization.ProcessInputTriggerValue, GetTriggerValue, SetTriggerValue,
                GetMeasureUnit, GetMeasureBoundsFromGPP);
            m_Hysteresis = new TransmitterValue(this, Localization.ProcessInputTriggerHysteresis, GetHysteresisValue, SetTriggerHysteresis,
                GetMeasureUnit, GetMeasureOffsetBoundsFromGPP, true);
            m_WindowCenter = new TransmitterValue(this, Localization.ProcessInputTriggerWindowCenter, GetTriggerValue, SetWindowCenter, GetMeasureUnit, GetMeasureBoundsFromGPP);
            m_WindowWidth = new TransmitterValue(this, Localization.ProcessInputTriggerWindowWidth, GetHysteresisValue, SetWindowWidth, GetMeasureUnit, GetMeasureOffsetBoundsFromGPP, true);
            m_GlitchInterval = new TransmitterValue(this, Localization.ProcessInputTriggerGlitchInterval, unitSelector, processInput.TriggerGlitchInterval, "");


            AddItem(m_IsTriggerEnabled);
            AddItem(m_Condition);
            AddItem(m_Value);
            AddItem(m_Hysteresis);
            AddItem(m_WindowCenter);
            AddItem(m_WindowWidth);
            AddItem(m_GlitchInterval);
        }

        #region IProcessInputTrigger

        public ITransmitterValue<bool> IsEnabled
        {
            get { return m_IsTriggerEnabled; }
        }

        public ITransmitterValue<ETriggerCondition> Condition
        {
            get { return m_Condition; }
        }

        public ITransmitterValue Value
        {
            get { return m_Value; }
        }

        public ITransmitterValue Hysteresis
        {
            get { return m_Hysteresis; }
        }

        public ITransmitterValue WindowCenter
        {
            get { return m_WindowCenter; }
        }

        public ITransmitterValue WindowWidth
        {
            get { return m_WindowWidth; }
        }

        public ITransmitterValue GlitchInterval
        {
            get { return m_GlitchInterval; }
        }

        #endregion

        #region IRuleSetProvider

        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// All four trigger values take their unit from GetMeasureUnit, which depends on the
        /// measure and, for a current/voltage input, on the user unit and precision; IsEnabled,
        /// Condition and GlitchInterval are not tied to the measure.
        /// </summary>
        internal void UpdateUnitsDependsOnMeasure()
        {
            m_Value.UpdateUnits();
            m_Hysteresis.UpdateUnits();
            m_WindowCenter.UpdateUnits();
            m_WindowWidth.UpdateUnits();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Bounds come from the current/voltage input's measure when that input is set, otherwise
        /// from the temperature input's measure.
        /// </summary>
        private IMinMaxContainer<double> GetMeasureBoundsFromGPP()
        {
            GPP value = m_CurrentVoltageInput != null ? m_CurrentVoltageInput.Measure.Value : m_TemperatureInput.Measure.Value;

            return m_BoundProvider.GetBounds(value);
        }

        /// <summary>
        /// Derives the bounds for hysteresis and window width from the measure bounds via
        /// ForOffsets.
        /// </summary>
        private IMinMaxContainer<double> GetMeasureOffsetBoundsFromGPP()
        {
            return GetMeasureBoundsFromGPP().ForOffsets();
        }

        /// <summary>
        /// Returns null when the container is neither input type; a temperature input asks the unit
        /// selector directly for the unit of its measure.
        /// </summary>
        private IUnit GetMeasureUnit()
        {
            if (m_CurrentVoltageInput != null)
            {
                GPP measureValue = m_CurrentVoltageInput.Measure.Value;
                string userUnit = m_CurrentVoltageInput.MeasureUserValue.Unit.Value;
                uint precision = m_CurrentVoltageInput.MeasureUserValue.Precision.Value;
                return Helpers.GetInputMeasureUnit(measureValue, userUnit, precision, m_UnitSelector);
            }
            if (m_TemperatureInput != null)
            {
                return m_UnitSelector.GetUnit(m_TemperatureInput.Measure.Value);
            }

            return null;
        }

        /// <summary>
        /// For a current/voltage input measuring current or voltage, the stored TriggerValue is a
        /// percentage and is scaled by NominalEnd / 100 into input units; temperature and other
        /// measures are returned unchanged.
        /// </summary>
        private double GetTriggerValue()
        {
            double outputValue = m_ProcessInput.TriggerValue.Value;

            if (m_CurrentVoltageInput != null)
            {
                if (new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    outputValue *= m_ProcessInput.DevicePin.NominalEnd / 100;
                }
            }

            return outputValue;
        }

        /// <summary>
        /// Same conversion as GetTriggerValue, applied to the stored hysteresis, which also backs
        /// WindowWidth.
        /// </summary>
        private double GetHysteresisValue()
        {
            double outputValue = m_ProcessInput.TriggerHysteresis.Value;

            if (m_CurrentVoltageInput != null)
            {
                if (new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    outputValue *= m_ProcessInput.DevicePin.NominalEnd / 100;
                }
            }

            return outputValue;
        }

        /// <summary>
        /// Writes are dropped when the trigger is disabled, when its condition is Off, or when a
        /// window condition is active. In window mode SetWindowCenter owns TriggerValue, so the two
        /// values backed by it do not overwrite each other.
        /// </summary>
        private void SetTriggerValue(double value)
        {
            if (!m_IsTriggerEnabled.Value || ETriggerCondition.Off == m_Condition.Value)
            {
                return;
            }
            if (ETriggerCondition.InputInsideWindow == m_Condition.Value || ETriggerCondition.InputOutsideWindow == m_Condition.Value)
            {
                return;
            }

            if (m_CurrentVoltageInput != null)
            {
                if (new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    // Inverse of the read conversion: multiplies by 100 / NominalEnd so that a
                    // percentage is stored.
                    value *= 100 / m_ProcessInput.DevicePin.NominalEnd;
                }
            }

            m_ProcessInput.TriggerValue.Value = value;
        }

        /// <summary>
        /// Same guards as SetTriggerValue, so Hysteresis writes TriggerHysteresis only in enabled
        /// conditions other than Off and the two window conditions.
        /// </summary>
        private void SetTriggerHysteresis(double value)
        {
            if (!m_IsTriggerEnabled.Value || ETriggerCondition.Off == m_Condition.Value)
            {
                return;
            }
            if (ETriggerCondition.InputInsideWindow == m_Condition.Value || ETriggerCondition.InputOutsideWindow == m_Condition.Value)
            {
                return;
            }


            if (m_CurrentVoltageInput != null)
            {
                if (new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    value *= 100 / m_ProcessInput.DevicePin.NominalEnd;
                }
            }

            m_ProcessInput.TriggerHysteresis.Value = value;
        }

        /// <summary>
        /// This writes TriggerValue only in window modes, with the same percentage conversion as
        /// the threshold setters.
        /// </summary>
        private void SetWindowCenter(double value)
        {
            if (!m_IsTriggerEnabled.Value || ETriggerCondition.Off == m_Condition.Value)
            {
                return;
            }
            if (ETriggerCondition.InputInsideWindow == m_Condition.Value || ETriggerCondition.InputOutsideWindow == m_Condition.Value)
            {
                // The percent conversion applies only to a current/voltage input measuring current
                // or voltage; a temperature input stores the value as entered.
                if (m_CurrentVoltageInput != null && new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    value *= 100 / m_ProcessInput.DevicePin.NominalEnd;
                }

                m_ProcessInput.TriggerValue.Value = value;
            }
        }

        /// <summary>
        /// This writes TriggerHysteresis only in window modes, with the same percentage conversion.
        /// </summary>
        private void SetWindowWidth(double value)
        {
            if (!m_IsTriggerEnabled.Value || ETriggerCondition.Off == m_Condition.Value)
            {
                return;
            }
            if (ETriggerCondition.InputInsideWindow == m_Condition.Value || ETriggerCondition.InputOutsideWindow == m_Condition.Value)
            {
                if (m_CurrentVoltageInput != null && new[] { GPP.Current, GPP.Voltage }.Contains(m_CurrentVoltageInput.Measure.Value))
                {
                    value *= 100 / m_ProcessInput.DevicePin.NominalEnd;
                }

                // Because of this guard, editing WindowWidth outside window mode changes nothing,
                // which leaves Hysteresis as the only writer there.
                m_ProcessInput.TriggerHysteresis.Value = value;
            }
        }

        #endregion

        #region Rules Definition

        private void AddAllRules()
        {
            // IsEnabled is relevant only while the input itself is activated; the later rules test
            // IsEnabled through IfRelevantAndTrue, so they depend on this one.
            this.Rule
                .IfRelevantAndTrue(m_IsInputActivated)
                    .SetRelevant(IsEnabled);

            this.Rule
                .IfRelevantAndTrue(IsEnabled)
                    .SetRelevant(Condition,GlitchInterval);

            // Threshold conditions show Value and Hysteresis, and the window conditions below show
            // WindowCenter and WindowWidth, so the two pairs that share stored fields are never
            // relevant together.
            this.Rule
                .IfRelevantAndTrue(IsEnabled)
                    .And
                    .IfRelevantAndEqualsAny(Condition, ETriggerCondition.InputLessThan, ETriggerCondition.InputGreaterThan)
                    .SetRelevant(Value, Hysteresis);

            this.Rule
                .IfRelevantAndTrue(IsEnabled)
                    .And
                    .IfRelevantAndEqualsAny(Condition, ETriggerCondition.InputInsideWindow, ETriggerCondition.InputOutsideWindow)
                    .SetRelevant(WindowCenter, WindowWidth);

        }

        #endregion

    }
}
