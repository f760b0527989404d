/*
 * One row of the offset calibration table: the channel id is copied at construction and the
 * delta-T value is wrapped for editing; UnsubscribeEvents detaches that wrapper.
 */
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class OffsetCalibrationData : ViewModelBase
    {
        public OffsetCalibrationData(ILogicChannelOffset offset) : base("")
        {
            ChannelId = offset.ChannelId;
            DeltaTCalibrationValue = new TransmitterValueGppViewModel(offset.DeltaTCalibration);
        }

        public string ChannelId { get; private set; }
        public TransmitterValueGppViewModel DeltaTCalibrationValue { get; private set; }

        public void UnsubscribeEvents()
        {
            DeltaTCalibrationValue.UnsubscribeEvents();
        }
    }
}
