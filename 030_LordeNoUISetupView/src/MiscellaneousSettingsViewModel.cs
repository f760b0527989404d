/*
 * Backs the miscellaneous measuring settings tab. Signal processing options are wrapped as usage
 * values and two further options as bool values. Each entry of OffsetDeltaTCalibrations becomes an
 * OffsetCalibrationData row. MeasuringTabViewModel sets whether the tab is editable on the
 * settings object, and this class does not change it.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class MiscellaneousSettingsViewModel : SetupViewModelBase
    {
        /// <summary>
        /// Filled only in the constructor, in the order of OffsetDeltaTCalibrations; an empty
        /// source gives an empty calibration table.
        /// </summary>
        private readonly ObservableCollection<OffsetCalibrationData> m_ChannelOffsetCalibrations;

        public MiscellaneousSettingsViewModel(ILogicMeasuringMiscellaneous misc)
            : base(misc)
        {
            m_ChannelOffsetCalibrations = new ObservableCollection<OffsetCalibrationData>();
            // Each wrapper is created once and kept for the life of this view model;
            // UnsubscribeEvents releases them.
            HardwareCheck = new TransmitterValueUsageViewModel(misc.HardwareCheck);
            SmallPipePerLambda = new TransmitterValueUsageViewModel(misc.SmallPipePerLambda);
            KvrCorrection = new TransmitterValueUsageViewModel(misc.KvrCorrection);
            LambdaWaveAdvance = new TransmitterValueUsageViewModel(misc.LambWaveAdvance);
            LambdaWave2Point0 = new TransmitterValueUsageViewModel(misc.LambWave2Point0);
            AlphaCorrection = new TransmitterValueUsageViewModel(misc.AlphaCorrection);
            UseWedgeTemp = new TransmitterValueUsageViewModel(misc.UseWedgeTemp);
            // IsVeryLowFlow and IsTransitTimeStatistics are plain on/off switches, so they use the
            // bool wrapper instead of the usage wrapper.
            IsVeryLowFlow = new TransmitterValueBoolViewModel(misc.IsVeryLowFlowEnabled);
            IsTransitTimeStatistics = new TransmitterValueBoolViewModel(misc.IsTransitTimeStatisticsEnabled);

            foreach (ILogicChannelOffset offsetDeltaTCalibration in misc.OffsetDeltaTCalibrations)
            {
                m_ChannelOffsetCalibrations.Add(new OffsetCalibrationData(offsetDeltaTCalibration));
            }
        }

        public TransmitterValueUsageViewModel HardwareCheck { get; private set; }
        public TransmitterValueUsageViewModel SmallPipePerLambda { get; private set; }
        public TransmitterValueUsageViewModel KvrCorrection { get; private set; }
        public TransmitterValueUsageViewModel LambdaWaveAdvance { get; private set; }
        public TransmitterValueUsageViewModel LambdaWave2Point0 { get; private set; }
        public TransmitterValueUsageViewModel AlphaCorrection { get; private set; }
        public TransmitterValueUsageViewModel UseWedgeTemp { get; private set; }
        public TransmitterValueBoolViewModel IsVeryLowFlow { get; private set; }
        public TransmitterValueBoolViewModel IsTransitTimeStatistics { get; private set; }

        public ObservableCollection<OffsetCalibrationData> ChannelOffsetCalibrations { get { return m_ChannelOffsetCalibrations; } }

        public string SignalProcessingHeader { get { return LordeNo.Localization.UI.UI.SetupViewDeviceSettingsMeasureSignalProcessing; } }
        public string OffsetDeltaCalibrationsHeader { get { return LordeNo.Localization.Setup.Setup.MeasuringOffsetDeltaTCalibrations; } }

        /// <summary>
        /// Calibration rows are detached first, then the wrappers in constructor order, then the
        /// base; a wrapper added to the constructor must also be detached here.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (OffsetCalibrationData data in ChannelOffsetCalibrations)
            {
                data.UnsubscribeEvents();
            }
            HardwareCheck.UnsubscribeEvents();
            SmallPipePerLambda.UnsubscribeEvents();
            KvrCorrection.UnsubscribeEvents();
            LambdaWaveAdvance.UnsubscribeEvents();
            LambdaWave2Point0.UnsubscribeEvents();
            AlphaCorrection.UnsubscribeEvents();
            UseWedgeTemp.UnsubscribeEvents();
            IsVeryLowFlow.UnsubscribeEvents();
            IsTransitTimeStatistics.UnsubscribeEvents();
            base.UnsubscribeEvents();
        }
    }
}
