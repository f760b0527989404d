/*
 * Exposes the linear scaling of a current or voltage input. The input range and the error value
 * are stored in the process input as percentages of the device pin's NominalEnd, and the getters
 * and setters here convert them to and from absolute input units. MeasureMin and MeasureMax bind
 * straight to the stored scaling values and take their unit and bounds from the input's current
 * measure. Rules hide every field while the measure equals the input's own electrical quantity and
 * show ErrorValue only when error detection is on. They also flag an input range whose max is not
 * above min, and an error value that lies inside that range.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization;
using LordeNo.Logic.Models.Setup;

namespace LordeNo.Logic
{
    public class ProcessInputScaling : TransmitterItemContainerBase, IProcessInputScaling
    {
        private readonly CurrentVoltageInput m_CurrentVoltageInput;
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly ITransmitterValue<GPP> m_Measure;
        /// <summary>
        /// Supplies the default min/max bounds for a measure; MeasureMin and MeasureMax both use it
        /// through GetMeasureBoundsFromGPP.
        /// </summary>
        private readonly IBoundProvider m_BoundProvider = new BoundProvider();
        private readonly TransmitterValue m_InputMin;
        private readonly TransmitterValue m_InputMax;
        private readonly TransmitterValue m_MeasureMin;
        private readonly TransmitterValue m_MeasureMax;
        private readonly TransmitterValue m_ErrorValue;
        private readonly TransmitterValue<bool> m_IsErrorDetection;
        private readonly IProcessInput m_ProcessInput;

        internal ProcessInputScaling(CurrentVoltageInput container, LocalizationInfo nameLocalizationInfo, IProcessInput processInput,
            TransmitterUnitSelector unitSelector, ITransmitterValue<GPP> measure)
            : base(container, nameLocalizationInfo, true)
        {
            m_CurrentVoltageInput = container;
            m_ProcessInput = processInput;

            m_UnitSelector = unitSelector;
            m_Measure = measure;
            // The input-side values pass getter and setter delegates, so the user edits absolute
            // units while the percentage field stays the stored value; their unit comes from the
            // input kind, not from the measure.
            m_InputMin = new TransmitterValue(this, Localization.ProcessInputScalingInputMinInfo, GetInputMin, SetInputMin, GetInputUnit,
                m_ProcessInput.ScalingInputFromPer );
            m_InputMax = new TransmitterValue(this, Localization.ProcessInputScalingInputMaxInfo, GetInputMax, SetInputMax, GetInputUnit,
                m_ProcessInput.ScalingInputToPer);
            m_ErrorValue = new TransmitterValue(this, Localization.ProcessInputScalingErrorValue, GetInputError, SetInputError, GetInputUnit,
                m_ProcessInput.ScalingErrorValuePer);
            // The measure-side values bind to the stored fields directly, and their unit and
            // bounds are evaluated from the current measure.
            m_MeasureMin = new TransmitterValue(this, Localization.ProcessInputScalingMeasureMinInfo,
                processInput.ScalingPropertyFrom, GetMeasureUnit, GetMeasureBoundsFromGPP);
            m_MeasureMax = new TransmitterValue(this, Localization.ProcessInputScalingMeasureMaxInfo,
                processInput.ScalingPropertyTo, GetMeasureUnit, GetMeasureBoundsFromGPP);
            m_IsErrorDetection = new TransmitterValue<bool>(this, Localization.ProcessInputScalingIsErrorDetection, processInput.ScalingIsErrorDetection);


            AddItem(m_InputMin);
            AddItem(m_InputMax);
            AddItem(m_MeasureMin);
            AddItem(m_MeasureMax);
            AddItem(m_ErrorValue);
            AddItem(m_IsErrorDetection);
        }

        #region IProcessInputScaling

        public ITransmitterValue InputMin
        {
            get { return m_InputMin; }
        }

        public ITransmitterValue InputMax
        {
            get { return m_InputMax; }
        }

        public ITransmitterValue MeasureMin
        {
            get { return m_MeasureMin; }
        }

        public ITransmitterValue MeasureMax
        {
            get { return m_MeasureMax; }
        }

        public ITransmitterValue<bool> IsErrorDetection
        {
            get { return m_IsErrorDetection; }
        }

        public ITransmitterValue ErrorValue
        {
            get { return m_ErrorValue; }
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
        /// GetMeasureUnit reads the measure and the user unit and precision, so only MeasureMin and
        /// MeasureMax are refreshed here; the input-side values use the input kind's unit.
        /// </summary>
        internal void UpdateUnitsDependsOnMeasure()
        {
            m_MeasureMin.UpdateUnits();
            m_MeasureMax.UpdateUnits();
        }

        #endregion

        #region Private methods

        private IMinMaxContainer<double> GetMeasureBoundsFromGPP()
        {
            GPP value = m_CurrentVoltageInput.Measure.Value;

            return m_BoundProvider.GetBounds(value);
        }

        /// <summary>
        /// Passes the measure together with the user's unit text and precision to
        /// Helpers.GetInputMeasureUnit, which picks the unit.
        /// </summary>
        private IUnit GetMeasureUnit()
        {
            GPP measureValue = m_CurrentVoltageInput.Measure.Value;
            string userUnit = m_CurrentVoltageInput.MeasureUserValue.Unit.Value;
            uint precision = m_CurrentVoltageInput.MeasureUserValue.Precision.Value;
            
            return Helpers.GetInputMeasureUnit(measureValue, userUnit, precision, m_UnitSelector);
        }

        private IUnit GetInputUnit()
        {
            return Helpers.GetDefaultGppUnitForProcessInputType(m_CurrentVoltageInput.ProcessInputKind);
        }

        /// <summary>
        /// Converts the stored percentage to absolute units: with NominalEnd 20 and
        /// ScalingInputFromPer 20, the result is 20 * 20 / 100 = 4.
        /// </summary>
        private double GetInputMin()
        {
            return m_ProcessInput.DevicePin.NominalEnd * m_ProcessInput.ScalingInputFromPer.Value / 100;
        }

        /// <summary>
        /// Inverse of GetInputMin: entering 4 with NominalEnd 20 stores 4 * 100 / 20 = 20 percent.
        /// </summary>
        private void SetInputMin(double value)
        {
            m_ProcessInput.ScalingInputFromPer.Value = value * 100 / m_ProcessInput.DevicePin.NominalEnd;
        }

        private double GetInputMax()
        {
            return m_ProcessInput.DevicePin.NominalEnd * m_ProcessInput.ScalingInputToPer.Value / 100;
        }

        private void SetInputMax(double value)
        {
            m_ProcessInput.ScalingInputToPer.Value = value * 100 / m_ProcessInput.DevicePin.NominalEnd;
        }

        /// <summary>
        /// The error value uses the same percent-of-NominalEnd conversion as the range limits, so
        /// the rules below compare all three in the same unit.
        /// </summary>
        private double GetInputError()
        {
            return m_ProcessInput.DevicePin.NominalEnd * m_ProcessInput.ScalingErrorValuePer.Value / 100;
        }

        private void SetInputError(double value)
        {
            m_ProcessInput.ScalingErrorValuePer.Value = value * 100 / m_ProcessInput.DevicePin.NominalEnd;
        }

        /// <summary>
        /// True when the measure is the input's own quantity, that is a voltage input measuring
        /// voltage or a current input measuring current. &amp;&amp; binds tighter than ||, so each
        /// pair is checked together.
        /// </summary>
        private bool IsGenericInput(ITransmitterValue<GPP> measure)
        {
            return m_ProcessInput.InputType == EProcessInputType.Voltage && measure.Value == GPP.Voltage ||
                   m_ProcessInput.InputType == EProcessInputType.Current && measure.Value == GPP.Current;
        }

        #endregion

        #region Rules Definition

        private void AddAllRules()
        {
            // Scaling only matters when the measure differs from the raw input quantity, for
            // example a current input reporting a user value; for a plain current measure on a
            // current input, the five fields are hidden.
            Rule
                .IfRelevantAndFalse(m_Measure, IsGenericInput)
                .SetRelevant(InputMin, InputMax, MeasureMin, MeasureMax, IsErrorDetection);

            Rule
                .IfRelevantAndTrue(IsErrorDetection)
                .SetRelevant(ErrorValue);

            // Flags both limits when max is not strictly above min; min 4 and max 4 fails, because
            // 4 > 4 is false.
            Rule
                .IfRelevantAndFalse(InputMin, InputMax, (ITransmitterValue<double> min, ITransmitterValue<double> max) => max.Value > min.Value)
                .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorMinMaxRule, InputMin.LocalizedName, InputMax.LocalizedName),
                    InputMin, InputMax);

            // The error is set while the predicate is false, that is while the error value lies
            // within [min, max]. With min 4 and max 20, an error value of 2 passes because 4 > 2,
            // but 10 is flagged. So the error value has to lie outside the normal range.
            Rule
                .IfRelevantAndFalse(ErrorValue, InputMin, InputMax, (ITransmitterValue<double> error, ITransmitterValue<double> min, ITransmitterValue<double> max) =>
                    max.Value < error.Value || min.Value > error.Value)
                .SetError(() => string.Format(LordeNo.Localization.UI.UI.SetupViewToolTipErrorErrorValueRule, ErrorValue.LocalizedName,
                    InputMin.LocalizedName, InputMax.LocalizedName),
                    ErrorValue, InputMin, InputMax);
        }

        #endregion
    }
}
