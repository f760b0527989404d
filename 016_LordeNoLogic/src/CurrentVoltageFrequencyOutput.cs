/*
 * Models an analog output pin of current, voltage or frequency kind and builds its child items
 * over one physical process output: an active flag, an inverted idle-state flag, a source and a
 * scaling. Initialize must run in the constructor before any rule touches Scaling, and AddRules
 * adds this class's rule before the base ones. GetKFactors turns the scaling of a frequency output
 * into a K-factor and its inverse in the source's unscaled total unit, each with display decimal
 * places.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using System;
using System.Linq;

namespace LordeNo.Logic
{
    public class CurrentVoltageFrequencyOutput : PinBase, ILogicCurrVoltFreqOutput
    {
        private readonly IProcessOutput m_PhysicalProcessOutput;
        private readonly TransmitterUnitSelector m_UnitSelector;

        /// <summary>
        /// True when the physical output is not normally closed; Initialize sets up the two-way
        /// inversion.
        /// </summary>
        private TransmitterValue<bool> m_IsNormallyMin;
        private TransmitterValue<bool> m_IsActive;
        private ProcessOutputSource m_Source;
        private ProcessOutputScaling m_Scaling;

        public CurrentVoltageFrequencyOutput(ITransmitterItemContainer container, IProcessOutput processOutput, LogicSetup logicSetup, ITransmitterValue<bool> isHpiMeasure, MeasurementTasksCollection measurementTasks)
            : base(container, processOutput.DevicePin.Name)
        {
            m_UnitSelector = logicSetup.TransmitterUnitSelector;
            m_PhysicalProcessOutput = processOutput;
            ProcessOutputKind = processOutput.OutputType;
            Initialize(isHpiMeasure, measurementTasks);
            // PulsesPerUnit starts irrelevant for every output kind; derived classes such as the
            // frequency output add rules that set it relevant under their own conditions.
            Rule.IfConstantlyTrue(true).SetIrrelevant(Scaling.PulsesPerUnit);
        }

        public EProcessOutputType ProcessOutputKind { get; private set; }

        public ITransmitterValue<bool> IsActive
        {
            get
            {
                return m_IsActive;
            }
        }

        public ITransmitterValue<bool> IdleStateIsNormallyMin
        {
            get
            {
                return m_IsNormallyMin;
            }
        }

        public IProcessOutputSource Source
        {
            get
            {
                return m_Source;
            }
        }

        public IProcessOutputScaling Scaling
        {
            get
            {
                return m_Scaling;
            }
        }

        public string Terminals
        {
            get
            {
                return Helpers.ReadTerminals(m_PhysicalProcessOutput.DevicePin);
            }
        }

        /// <summary>
        /// Throws NotSupportedException unless the pin is a frequency output. Returns false, with
        /// every out value zero or null, when the unit chosen for the source's category is neither
        /// a total unit for an impulse source nor a flow unit that has a matching total unit.
        /// </summary>
        public bool GetKFactors(
            out double kFactor,
            out double kFactorInverse,
            out IUnit kFactorUnit,
            out int kFactorInversePlaces,
            out int kFactorPlaces)
        {
            if (EProcessOutputType.Frequency != ProcessOutputKind)
            {
                throw new NotSupportedException("Only supported for frequency output");
            }

            kFactor = 0;
            kFactorInverse = 0;
            kFactorInversePlaces = 0;
            kFactorPlaces = 0;
            kFactorUnit = null;

            // The enum name of the selected source both picks the unit category and decides,
            // through the impulse list, which branch below applies.
            var srcName = Enum.GetName(typeof(EProcessOutputSourceRid), m_Source.ItemRid.Value);
            GPP gppUnitCategory = ColConversions.GetGPPIdFromRID(srcName);
            IUnit unit = m_UnitSelector.GetUnit(gppUnitCategory, "A");
            GPPTotalUnit totalUnit;

            if (ProcessOutputSources.Impulse.Contains(srcName))
            {
                totalUnit = unit as GPPTotalUnit;
            }
            else
            {
                var flowUnit = unit as GPPFlowUnit;
                if (null == flowUnit)
                {
                    return false;
                }

                totalUnit = Units.GetTotalUnit(unit);
            }

            if (null == totalUnit)
            {
                return false;
            }

            // Get OutputMax
            var valueOutput = m_Scaling.OutputMax;
            // OutputMax is taken in the default frequency unit; when that unit is kHz the value is
            // scaled to Hz, so 2 kHz becomes 2000.
            double outputMax = valueOutput.ValueInDefaultUnit;

            IUnit kHzUnit = Units.GetDefaultGPPUnit(GPP.Frequency);
            if ("khz" == kHzUnit.UnlocalizedName.ToLower())
            {
                outputMax *= 1000.0; // Hz
            }

            double inputMax;

            // For an impulse source the input maximum is outputMax divided by pulses per unit, so
            // the factor below reduces to 1 / pulses per unit; for example, 100 pulses per unit
            // gives 0.01.
            if (ProcessOutputSources.Impulse.Contains(srcName))
            {
                var pulsesPerUnit = m_Scaling.PulsesPerUnit;
                inputMax = outputMax / pulsesPerUnit.ValueInDefaultUnit;
            }
            else
            {
                var source = m_Scaling.SourceMax;
                inputMax = source.ValueInDefaultUnit;
            }

            // A zero output maximum yields a factor of 0 instead of a division by zero.
            double factor = Math.Abs(outputMax) > double.Epsilon
                        ? inputMax / outputMax
                        : 0;

            kFactorUnit = totalUnit.UnscaledUnit;
            kFactorInverse = kFactorUnit.FromDefaultValue(factor, false);

            // The number of decimal places is 6 minus the digit count of the value's magnitude,
            // clamped to 0..6, and values are floored at 1e-8 before the logarithm. Take a factor
            // of 0.05 that the unit conversion leaves unchanged: log10 is -1.30 and the ceiling of
            // its absolute value is 2, which gives 4 places, but the factor-below-1 check then
            // sets 6. The K-factor is 20 and log10 is 1.30, so kFactorPlaces is 4.
            double log = Math.Log10(Math.Max(kFactorInverse, 0.00000001));
            var posCount = (int)Math.Ceiling(Math.Abs(log));

            int digits = 6 - posCount;
            kFactorInversePlaces = Math.Min(6, Math.Max(0, digits));

            if (factor < 1.0)
            {
                kFactorInversePlaces = 6;
            }

            kFactor = kFactorInverse > 0 ? 1.0 / kFactorInverse : 0;

            log = Math.Log10(Math.Max(0.00000001, kFactor));
            posCount = (int)Math.Ceiling(Math.Abs(log));

            digits = 6 - posCount;
            kFactorPlaces = Math.Min(6, Math.Max(0, digits));
            return true;
        }

        public override void AddRules()
        {
            // The idle state is only shown for an active output whose source status-take setting
            // equals OutputSourceTakeStatus.
            Rule
                .IfRelevantAndTrue(IsActive)
                .And.IfRelevantAndEquals(Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeStatus)
                .SetRelevant(IdleStateIsNormallyMin)
                ;

            AddCommonRule(this, m_PhysicalProcessOutput.DevicePin.NominalEnd);
            base.AddRules();
        }
        private void Initialize(ITransmitterValue<bool> isHpiMeasure, MeasurementTasksCollection measurementTasks)
        {
            // IsActive is created first because Source and Scaling both receive it.
            m_IsActive = new TransmitterValue<bool>(this, Localization.IsActiveOutput, m_PhysicalProcessOutput.IsActive);
            // Getter and setter both invert IsNormallyClosed, so writing true stores false on the
            // physical output.
            m_IsNormallyMin = new TransmitterValue<bool>(
                this,
                Localization.ProcessOutputIdleState,
                () => !m_PhysicalProcessOutput.IsNormallyClosed.Value,
                f => m_PhysicalProcessOutput.IsNormallyClosed.Value = !f);

            LocalizationInfo sourceLocInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.CommonSource);
            m_Source = new ProcessOutputSource(
                container: this,
                nameLocalizationInfo: sourceLocInfo,
                processOutput: m_PhysicalProcessOutput,
                isHpiMeasure: isHpiMeasure,
                isActive: m_IsActive,
                canOnlyHandleStatus: false,
                measurementTasks: measurementTasks);

            LocalizationInfo scalingLocInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.InOutPinsScaling);
            m_Scaling = new ProcessOutputScaling(this, scalingLocInfo, m_UnitSelector, m_IsActive, m_PhysicalProcessOutput);

            AddItem(m_IsActive);
            AddItem(m_IsNormallyMin);
            AddItem(m_Source);
            AddItem(m_Scaling);
        }
    }
}
