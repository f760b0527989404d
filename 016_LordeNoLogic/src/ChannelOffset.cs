/*
 * Wraps one channel's delta-T calibration offset as a single transmitter value in picoseconds that
 * reads and writes the channel's DtOffset_ps, and carries that channel's id.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class ChannelOffset : TransmitterItemContainerBase, ILogicChannelOffset
    {
        private readonly TransmitterValue m_DeltaTCalibrations;

        public ChannelOffset(LordeNo.Logic.Contracts.ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IChannelOffset channelOffset, bool isIrrelevant)
            : base(container, nameLocalizationInfo)
        {
            // The id is copied once here, so ChannelId keeps the value the data source object had
            // at construction.
            ChannelId = channelOffset.ChannelId;
            // The setter casts to int, which drops the fraction, so 3.9 ps is stored as 3.
            m_DeltaTCalibrations = new TransmitterValue(this, new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelOffsetDeltaTCalibration),
                () => { return channelOffset.DtOffset_ps.Value; },
                d => { channelOffset.DtOffset_ps.Value = (int)d; },
                () => { return new GPPUnit("ps", 1, 0, 0); },
                channelOffset.DtOffset_ps.ToDouble());

            AddItem(m_DeltaTCalibrations);
            m_DeltaTCalibrations.IsIrrelevant = isIrrelevant;
        }

        #region Implement ILogicChannelOffset
        public string ChannelId { get; private set; }

        public ITransmitterValue DeltaTCalibration { get { return m_DeltaTCalibrations; } }
        #endregion Implement ILogicChannelOffset
    }
}
