/*
 * Groups the name, unit and precision that a user gives to a custom measured quantity of a
 * current/voltage input, each bound to its matching field of the process input. The three values
 * are children of this container. One rule makes them relevant only for an active input whose
 * measure is the user value. ProcessInputScaling and ProcessInputTrigger read Unit and Precision
 * through the input's MeasureUserValue to build their measure unit.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Logic.Models.Setup;

namespace LordeNo.Logic
{
    public class MeasureUserValue : TransmitterItemContainerBase, IMeasureUserValue
    {
        private readonly CurrentVoltageInput m_LogicInput;
        private readonly TransmitterValueString m_Name;
        private readonly TransmitterValueString m_Unit;
        private readonly TransmitterValue<uint> m_Precision;

        /// <summary>
        /// Wraps each process input field in a transmitter value owned by this container and
        /// registers it with AddItem, so the base class handles the three as children.
        /// </summary>
        internal MeasureUserValue(CurrentVoltageInput logicInput, LocalizationInfo nameLocalizationInfo, IProcessInput processInput)
            : base(logicInput, nameLocalizationInfo, true)
        {
            m_LogicInput = logicInput;

            m_Name = new TransmitterValueString(this, Localization.MeasureUserName, processInput.UserMeasureName);
            m_Unit = new TransmitterValueString(this, Localization.MeasureUserUnit, processInput.UserMeasureUnit);
            m_Precision = new TransmitterValue<uint>(this, Localization.MeasureUserPrecision, processInput.UserMeasureDigits);

            AddItem(m_Name);
            AddItem(m_Unit);
            AddItem(m_Precision);
        }

        #region IMeasureUserValue

        public ITransmitterValueString Name
        {
            get => m_Name;
        }

        public ITransmitterValueString Unit
        {
            get => m_Unit;
        }

        public ITransmitterValue<uint> Precision
        {
            get => m_Precision;
        }

        #endregion

        #region ITransmitterRuleSet

        /// <summary>
        /// Registers this container's relevance rule before the base class adds its own rules.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();

            base.AddRules();
        }

        #region Rules Definition

        private void AddAllRules()
        {
            // Name, Unit and Precision become relevant only when the input is active and its
            // measure equals GPP.UserValue. Otherwise they stay hidden.
            this.Rule
                .IfRelevantAndTrue(m_LogicInput.IsActive)
                    .And
                .IfRelevantAndEquals(m_LogicInput.Measure, GPP.UserValue)
                .SetRelevant(Name, Unit, Precision);
        }

        #endregion

        #endregion
    }
}
