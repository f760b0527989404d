/*
 * Presents the measure settings of one calculation channel as a setup tab. The constructor wraps
 * each setting of the logic measure object in a typed value view model. The primary result view
 * model is built from the measurement task definitions, the primary task type and the device
 * description. The logic object is kept so the header text can be read from it on each access.
 * UnsubscribeEvents releases the five value view models, then the base.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class CalculationChannelMeasureTabViewModel : TransmitterUnitViewModelBase
    {
        private readonly ILogicChannelMeasure m_logicMeasure;

        public CalculationChannelMeasureTabViewModel(ILogicChannelMeasure logicMeasure, IMeasurementTaskDefinitions measurementTaskDefinitions, string id, EPrimaryMeasurementTaskType measurementTaskType, ILogicDeviceDescription description)
            : base(logicMeasure)
        {
            m_logicMeasure = logicMeasure;
            // Name is the channel id passed in by the caller, not a localized text.
            Name = id;
            Localization = new TransmitterLocalization();
            MeasuringPointName = new TransmitterValueStringViewModel(logicMeasure.MeasuringPointName);
            MeasuringPointId = new TransmitterValueStringViewModel(logicMeasure.MeasuringPointId);
            var primaryMeasureResult = logicMeasure.PrimaryMeasureResult;
            PrimaryMeasureValue = new TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId>(primaryMeasureResult, measurementTaskDefinitions, measurementTaskType, description, false);
            DampingTime = new TransmitterValueGppViewModel(logicMeasure.DampingTime);
            DampingProcErrorDelay = new TransmitterValueGppViewModel(logicMeasure.DampingProcErrorDelay);
        }

        public TransmitterLocalization Localization { get; private set; }
        public string Name { get; private set; }

        public TransmitterValueMeasurementTaskTypeEnumViewModel<EPrimaryResultId> PrimaryMeasureValue { get; private set; }

        public TransmitterValueStringViewModel MeasuringPointName { get; private set; }
        public TransmitterValueStringViewModel MeasuringPointId { get; private set; }
        public TransmitterValueGppViewModel DampingTime { get; private set; }
        public TransmitterValueGppViewModel DampingProcErrorDelay { get; private set; }

        /// <summary>
        /// Read live from the logic object, so the header follows its current localized name rather
        /// than a value fixed at construction.
        /// </summary>
        public string MeasurementHeader
        {
            get
            {
                return m_logicMeasure.LocalizedName;
            }
        }

        public override void UnsubscribeEvents()
        {
            PrimaryMeasureValue.UnsubscribeEvents();
            MeasuringPointName.UnsubscribeEvents();
            MeasuringPointId.UnsubscribeEvents();
            DampingTime.UnsubscribeEvents();
            DampingProcErrorDelay.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
