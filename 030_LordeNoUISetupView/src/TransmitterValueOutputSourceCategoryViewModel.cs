/*
 * Offers the source categories a process output can draw from, filtered to what the current device
 * setup supports, and keeps the selection in step with that list. The list is rebuilt, and the
 * current value reselected, at construction, when Update is called, and whenever the fluid type of
 * any measurement point subscribed at construction changes. The filtering depends on the output's
 * kind, on whether the tasks contain a Hpi fluid, and on the calculation-channel flag.
 */
using System;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueOutputSourceCategoryViewModel : TransmitterValueAndListViewModelBase<ESourceCategory>
    {
        private readonly ILogicProcessOutput m_ProcessOutput;
        private readonly ILogicMeasurementTasks m_MeasurementTasks;
        /// <summary>
        /// Not readonly because Update replaces it, which changes whether
        /// CalculationChannelActiveId is offered.
        /// </summary>
        private bool m_IsCalculationChannelSource;

        public TransmitterValueOutputSourceCategoryViewModel(ITransmitterValue<ESourceCategory> value, ILogicProcessOutput processOutput, ILogicMeasurementTasks measurementTasks, bool isCalculationChannelSource)
            : base(value)
        {
            m_ProcessOutput = processOutput;
            m_MeasurementTasks = measurementTasks;
            m_IsCalculationChannelSource = isCalculationChannelSource;

            // is necessary to initialize HPI category list when any task FluidType change
            foreach (ILogicMeasurementTask measurementTask in measurementTasks.MeasurementTasks)
            {
                foreach (ILogicMeasurementPoint measurementPoint in measurementTask.MeasurementPoints)
                {
                    // Only points present at construction are subscribed here, so a fluid type
                    // change on any of them rebuilds the list and can show or hide SourceHpi.
                    measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.ValueChanged += OnFluidTypeChanged;
                }
            }

            // Runs after the subscriptions, so the first list already reflects the current fluid
            // types.
            Initialize();
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueOutputSourceCategoryViewModel()
            : base(null)
        {
        }

        internal void Update(bool isCalculationChannel)
        {
            // The flag must be stored before Initialize, because InitializeEnumValues reads it
            // when deciding on CalculationChannelActiveId.
            m_IsCalculationChannelSource = isCalculationChannel;
            Initialize();
        }

        private void OnFluidTypeChanged(object sender, EventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// The list is rebuilt before reselecting, so the selection is matched against the new
        /// entries.
        /// </summary>
        private void Initialize()
        {
            InitializeEnumValues();
            SelectCurrentValue();
        }

        private void InitializeEnumValues()
        {
            EnumValues.Clear();
            if (null == m_MeasurementTasks)
            {
                // Without measurement tasks the list stays empty, but bindings are still told it
                // changed.
                OnPropertyChanged(() => EnumValues);
                return;
            }
            bool isHpiMeasure = IsHpiMeasure(m_MeasurementTasks);

            foreach (ESourceCategory enumValue in Enum.GetValues(typeof (ESourceCategory)))
            {
                if (ESourceCategory.SourceNoSource == enumValue) continue;
                // hide undefined
                if (ESourceCategory.SourceImpulse == enumValue)
                {
                    // hide impulse
                    bool canHandleImpulse = false;
                    // Impulse is kept for a Binary or BinaryCombi output whose ILogicBinaryOutput
                    // reports CanHandleImpulse, or for any Frequency output. For example, a Binary
                    // output that does not implement ILogicBinaryOutput leaves canHandleImpulse
                    // false, so impulse is hidden.
                    if (EProcessOutputType.Binary == m_ProcessOutput.ProcessOutputKind ||
                        EProcessOutputType.BinaryCombi == m_ProcessOutput.ProcessOutputKind)
                    {
                        var binaryOutput = m_ProcessOutput as ILogicBinaryOutput;
                        if (binaryOutput != null)
                        {
                            canHandleImpulse = binaryOutput.CanHandleImpulse;
                        }
                    }

                    if (!canHandleImpulse && EProcessOutputType.Frequency != m_ProcessOutput.ProcessOutputKind)
                    {
                        //hide impulse
                        continue;
                    }
                }

                if (ESourceCategory.SourceHpi == enumValue && !isHpiMeasure)
                {
                    // hide hpi
                    continue;
                }

                // Calculation-channel sources appear only when the flag from the constructor or
                // from Update is true.
                if (ESourceCategory.CalculationChannelActiveId == enumValue && !m_IsCalculationChannelSource)
                {
                    continue;
                }

                // The display text is looked up by the enum member's name, while the enum value
                // itself is kept as the stored value.
                string text = Localizator.GetText(ECategory.IPMonitorApp, Enum.GetName(typeof (ESourceCategory), enumValue));
                var value = new CommonValue(text, enumValue);
                EnumValues.Add(value);
            }

            OnPropertyChanged(() => EnumValues);
        }

        /// <summary>
        /// Returns true at the first measurement point in any task whose selected fluid is Hpi, and
        /// false when there are no tasks or points.
        /// </summary>
        private static bool IsHpiMeasure(ILogicMeasurementTasks measurementTasks)
        {
            foreach (ILogicMeasurementTask measurementTask in measurementTasks.MeasurementTasks)
            {
                if (measurementTask.MeasurementPoints.Any(
                    measurementPoint => EFluidType.Hpi == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
