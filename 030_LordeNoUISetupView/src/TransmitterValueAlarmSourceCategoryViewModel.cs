/*
 * Offers the alarm source categories that fit the current measurement setup as a localized choice
 * list. SourceNoSource is never offered. SourceHpi is offered only while at least one measurement
 * point has an Hpi fluid. The calculation value is offered only for a calculation channel. The
 * view model subscribes to the fluid type of every measurement point, so a fluid change rebuilds
 * the list and reselects the current value. UnsubscribeEvents removes those handlers before the
 * base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueAlarmSourceCategoryViewModel : TransmitterValueAndListViewModelBase<EAlarmSourceValueType>
    {
        private readonly IEnumerable<ILogicMeasurementPoint> m_MeasurementPoints;
        /// <summary>
        /// Fixed at construction; it decides whether SourceValueType_CalculationValue appears in
        /// the list.
        /// </summary>
        private readonly bool m_IsCalculationChannel;

        public TransmitterValueAlarmSourceCategoryViewModel(ITransmitterValue<EAlarmSourceValueType> value, IEnumerable<ILogicMeasurementPoint> measurementPoints, bool isCalculationChannel) : base(value)
        {
            m_MeasurementPoints = measurementPoints;
            m_IsCalculationChannel = isCalculationChannel;
            // One handler per measurement point. UnsubscribeEvents walks the same stored sequence
            // to remove them again.
            foreach (var measurementPoint in measurementPoints)
            {
                measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.ValueChanged += OnMeasurementPointFluidTypeChanged;
            }

            // The list must be filled before SelectCurrentValue so the current value can be
            // matched against it.
            InitializeEnumValues();
            SelectCurrentValue();
        }

        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueAlarmSourceCategoryViewModel() : base(null)
        { }

        internal override void UnsubscribeEvents()
        {
            foreach (var measurementPoint in m_MeasurementPoints)
            {
                measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.ValueChanged -= OnMeasurementPointFluidTypeChanged;
            }

            base.UnsubscribeEvents();
        }

        /// <summary>
        /// A fluid change can add or remove the Hpi entry, so the list is rebuilt before the
        /// selection is restored.
        /// </summary>
        private void OnMeasurementPointFluidTypeChanged(object sender, System.EventArgs e)
        {
            InitializeEnumValues();
            SelectCurrentValue();
        }

        private void InitializeEnumValues()
        {
            EnumValues.Clear();

            // With no measurement points the list stays empty, but bindings are still notified of
            // the cleared list.
            if (m_MeasurementPoints == null)
            {
                OnPropertyChanged(() => EnumValues);
                return;
            }

            var isMeasurementPointHpiMeasure = IsMeasurementPointHpiMeasure(m_MeasurementPoints);
            // Entries follow the enum's declaration order. Each label is looked up in the Alarm
            // category by the enum member's name.
            foreach (EAlarmSourceValueType value in System.Enum.GetValues(typeof(EAlarmSourceValueType)))
            {
                if (value == EAlarmSourceValueType.SourceNoSource)
                {
                    continue;
                }

                if (EAlarmSourceValueType.SourceHpi == value && !isMeasurementPointHpiMeasure)
                {
                    continue;
                }

                if (EAlarmSourceValueType.SourceValueType_CalculationValue == value && !m_IsCalculationChannel)
                {
                    continue;
                }

                var localValue = Localizator.GetText(ECategory.Alarm, System.Enum.GetName(typeof(EAlarmSourceValueType), value));
                var commonValue = new CommonValue(localValue, value);
                EnumValues.Add(commonValue);
            }

            OnPropertyChanged(() => EnumValues);
        }

        /// <summary>
        /// True as soon as any one point uses an Hpi fluid. For example, points with fluids {Water,
        /// Hpi} give true, and an empty sequence gives false.
        /// </summary>
        private static bool IsMeasurementPointHpiMeasure(IEnumerable<ILogicMeasurementPoint> measurementPoints)
        {
            return measurementPoints.Any(measurementPoint => EFluidType.Hpi == measurementPoint.MeasurementAndFluid.SelectedFluid.FluidType.Value);
        }
    }
}
