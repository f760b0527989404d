/*
 * Exposes one measuring channel's time offset, in picoseconds, as an editable qualified property
 * with an identifier. The property only forwards reads and writes to the wrapped channel object,
 * so that object stays the one place the value is stored.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class ChannelOffset : ModelBase, IChannelOffset
    {
        private readonly GlobalSetupsDspMeasureChannel m_Channel;
        public ChannelOffset(GlobalSetupsDspMeasureChannel channel, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            this.m_Channel = channel;
            // The getter and setter lambdas capture this rather than a copy of the value, so each
            // read returns the channel's current Offset_ps. Each write passes a ref to that field
            // into the base SetValue.
            this.DtOffset_ps = new QualifiedFluxusProperty<int>("DtOffset",
                v => this.SetValue(ref this.m_Channel.Offset_ps, v),
                () => this.m_Channel.Offset_ps,
                ArmFluxusDefaults.MinMax.User.Int,
                new GPPUnit("ps", 1d, 0d, 0),
                ArmFluxusDefaults.Values.User.IntZero);
        }

        public string ChannelId { get { return this.m_Channel.ID; } }
        public IQualifiedFluxusProperty<int> DtOffset_ps { get; private set; }
    }
}
