/*
 * Exposes the measurement performance settings as per-value view models in four sections: pipe
 * signal detection, modes, noise trek and HPI batch detection. Each section has a header taken
 * from its localized name. The constructor wraps every transmitter value once and subscribes last.
 * The only live logic is this: a change of either the start measure mode or the measure settings'
 * IsFastFoodModeEnabled value asks the StartMeasureMode view model to refresh its source values.
 * UnsubscribeEvents detaches those two handlers, releases all seventeen child view models, then
 * calls the base class.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

#endregion

namespace LordeNo.UI.SetupView
{
    public class PerformanceTabViewModel : SetupViewModelBase
    {
        private readonly ILogicMeasurementPerformance m_MeasurementPerformance;
        /// <summary>
        /// This field is kept so Unsubscribe can detach from IsFastFoodModeEnabled. Its
        /// IsFastFoodModeEnabled value is also handed to StartMeasureMode at construction.
        /// </summary>
        private readonly ILogicMeasure m_MeasureSettings;

        public PerformanceTabViewModel(ILogicMeasurementPerformance measurementPerformance, ILogicMeasure measureSettings) : base(measurementPerformance)
        {
            m_MeasurementPerformance = measurementPerformance;
            m_MeasureSettings = measureSettings;

            var pipeSignalDetection = measurementPerformance.PipeSignalDetection;
            PipeSignalDetectionUsage = new TransmitterValueUsageViewModel(pipeSignalDetection.Usage);
            ThresholdAbsolute = new TransmitterValueGppViewModel(pipeSignalDetection.ThresholdAbsolute);
            ThresholdRelative = new TransmitterValueGppViewModel(pipeSignalDetection.ThresholdRelative);

            var modes = measurementPerformance.Modes;
            TurbolenceModeUsage = new TransmitterValueUsageViewModel(modes.TurbolenceMode);
            // This is the only enum view model given a second source value. The
            // IsFastFoodModeEnabled value it receives is the same value whose changes trigger
            // OnStartMeasureChanged.
            StartMeasureMode = new TransmitterValueEnumViewModel<EStartMeasureMode>(modes.StartMeasureMode, measureSettings.IsFastFoodModeEnabled);
            IsOnlyThisStartMeasureMode = new TransmitterValueBoolViewModel(modes.IsOnlyThisStartMeasureMode);

            var noiseTrek = measurementPerformance.NoiseTrek;
            NoiseTrekUsage = new TransmitterValueUsageViewModel(noiseTrek.Usage);
            // The cast gives the null argument the type IEnumerable<CommonValue>, which fixes
            // which constructor overload is chosen. No extra value list is supplied here or for
            // HpiWatch.
            NoiseTrekMode = new TransmitterValueEnumViewModel<ENoiseTrekMode>(noiseTrek.NoiseTrekMode, (IEnumerable<CommonValue>)null);
            NoiseTrekToTransitTime = new TransmitterValueGppViewModel(noiseTrek.NoiseTrekToTransitTime);
            TransitTimeToNoiseTrek = new TransmitterValueGppViewModel(noiseTrek.TransitTimeToNoiseTrek);
            CheckTransitTime = new TransmitterValueGppViewModel(noiseTrek.CheckTransitTime);
            KeepChecking = new TransmitterValueGppViewModel(noiseTrek.KeepCheckingTime);

            var hpiBatchDetection = measurementPerformance.HpiBatchDetection;
            HpiWatch = new TransmitterValueEnumViewModel<EHpiSourceType>(hpiBatchDetection.Watch, (IEnumerable<CommonValue>)null);
            HpiSlopeDamping = new TransmitterValueGppViewModel(hpiBatchDetection.SlopeDamping);
            HpiSlopeThreshold = new TransmitterValueGppViewModel(hpiBatchDetection.SlopeThreshold);
            HpiGlitchInterval = new TransmitterValueGppViewModel(hpiBatchDetection.GlitchInterval);
            HpiMinDuration = new TransmitterValueGppViewModel(hpiBatchDetection.MinDuration);

            // Subscribe runs only after StartMeasureMode is assigned, so OnStartMeasureChanged can
            // never meet a null StartMeasureMode.
            Subscribe();
        }

        public TransmitterValueUsageViewModel TurbolenceModeUsage { get; private set; }
        public TransmitterValueUsageViewModel PipeSignalDetectionUsage { get; private set; }
        public TransmitterValueGppViewModel ThresholdAbsolute { get; private set; }
        public TransmitterValueGppViewModel ThresholdRelative { get; private set; }
        public TransmitterValueEnumViewModel<EStartMeasureMode> StartMeasureMode { get; private set; }
        public TransmitterValueBoolViewModel IsOnlyThisStartMeasureMode { get; private set; }
        public TransmitterValueUsageViewModel NoiseTrekUsage { get; private set; }
        public TransmitterValueEnumViewModel<ENoiseTrekMode> NoiseTrekMode { get; private set; }
        public TransmitterValueGppViewModel NoiseTrekToTransitTime { get; private set; }
        public TransmitterValueGppViewModel TransitTimeToNoiseTrek { get; private set; }
        public TransmitterValueGppViewModel CheckTransitTime { get; private set; }
        public TransmitterValueGppViewModel KeepChecking { get; private set; }
        public TransmitterValueEnumViewModel<EHpiSourceType> HpiWatch { get; private set; }
        public TransmitterValueGppViewModel HpiSlopeDamping { get; private set; }
        public TransmitterValueGppViewModel HpiSlopeThreshold { get; private set; }
        public TransmitterValueGppViewModel HpiGlitchInterval { get; private set; }
        public TransmitterValueGppViewModel HpiMinDuration { get; private set; }
        /// <summary>
        /// Each header reads LocalizedName on every get rather than caching it. No property change
        /// is raised here, so a bound view picks up a new name only when it reads the property
        /// again.
        /// </summary>
        public string PipeSignalDetectionHeader { get { return m_MeasurementPerformance.PipeSignalDetection.LocalizedName; } }
        public string HpiBatchDetectionHeader { get { return m_MeasurementPerformance.HpiBatchDetection.LocalizedName; } }
        public string ModesHeader { get { return m_MeasurementPerformance.Modes.LocalizedName; } }
        public string NoiseTrekHeader { get { return m_MeasurementPerformance.NoiseTrek.LocalizedName; } }

        /// <summary>
        /// The own handlers are detached first, so neither source can call OnStartMeasureChanged on
        /// a StartMeasureMode that has already been released. Every one of the seventeen child
        /// properties is listed, and a new property needs its own line here.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            Unsubscribe();
            HpiMinDuration.UnsubscribeEvents();
            HpiGlitchInterval.UnsubscribeEvents();
            HpiSlopeThreshold.UnsubscribeEvents();
            HpiSlopeDamping.UnsubscribeEvents();
            HpiWatch.UnsubscribeEvents();
            TurbolenceModeUsage.UnsubscribeEvents();
            StartMeasureMode.UnsubscribeEvents();
            IsOnlyThisStartMeasureMode.UnsubscribeEvents();
            PipeSignalDetectionUsage.UnsubscribeEvents();
            ThresholdAbsolute.UnsubscribeEvents();
            ThresholdRelative.UnsubscribeEvents();
            NoiseTrekUsage.UnsubscribeEvents();
            NoiseTrekMode.UnsubscribeEvents();
            NoiseTrekToTransitTime.UnsubscribeEvents();
            TransitTimeToNoiseTrek.UnsubscribeEvents();
            CheckTransitTime.UnsubscribeEvents();
            KeepChecking.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }

        private void Subscribe()
        {
            // Detaching first does nothing on the first call. It prevents a double attachment,
            // which would refresh StartMeasureMode twice per change.
            Unsubscribe();
            m_MeasurementPerformance.Modes.StartMeasureMode.ValueChanged += OnStartMeasureChanged;
            m_MeasureSettings.IsFastFoodModeEnabled.ValueChanged += OnStartMeasureChanged;
        }

        private void Unsubscribe()
        {
            m_MeasureSettings.IsFastFoodModeEnabled.ValueChanged -= OnStartMeasureChanged;
            m_MeasurementPerformance.Modes.StartMeasureMode.ValueChanged -= OnStartMeasureChanged;
        }

        /// <summary>
        /// Both events share this handler and the sender is ignored, so a change of either value
        /// produces the same refresh.
        /// </summary>
        private void OnStartMeasureChanged(object sender, EventArgs e)
        {
            StartMeasureMode.UpdateSourceValues();
        }
    }
}
