/*
 * Stores one channel's storage rate, in seconds, as a read-only qualified property with a default
 * of 0. It has no change handler; both values are fixed when the object is built.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common.Models.Setup.GlobalSetup
{
    internal class ChannelStorageRate : IChannelStorageRate
    {
        public ChannelStorageRate(string channelId, ushort storageRate)
        {
            ChannelId = channelId;
            StorageRate = new QualifiedReadOnlyFluxusProperty<ushort>("ChannelStorageRate", storageRate, Time.Seconds0Prec,
            new CustomDefaultContainer<ushort>(0));
        }
        public string ChannelId { get; private set; }

        public IQualifiedReadOnlyFluxusProperty<ushort> StorageRate { get; private set; }
    }
}
