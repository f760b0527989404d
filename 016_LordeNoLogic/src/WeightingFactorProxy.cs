/*
 * Holds one channel's weighting factor from the physical channel corrections as a single
 * transmitter value, together with the channel id it was built for.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class WeightingFactorProxy : TransmitterItemContainerBase
    {
        public WeightingFactorProxy(ITransmitterItemContainer container,
                                    LocalizationInfo nameLocalizationInfo,
                                    string channelId,
                                    IPhysicalChannelCorrections corrections)
            : base(container, nameLocalizationInfo, true)
        {
            ChannelId = channelId;
            // The unit lambda builds a new unit with an empty symbol on each call, so the factor
            // carries no unit symbol.
            Factor = new TransmitterValue(this, Localization.WeightingFactorFactor,
                                          corrections.ChannelWeightingFactor, () => new GPPUnit("", 1, 0, 4));

            AddItem(Factor);
        }

        #region properties

        public string ChannelId { get; private set; }

        public TransmitterValue Factor { get; private set; }

        #endregion properties
    }
}
