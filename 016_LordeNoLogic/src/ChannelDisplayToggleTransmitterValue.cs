using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// The interval in which the display toggles between the channels.
    /// </summary>
    public class ChannelDisplayToggleTransmitterValue : TransmitterValue<EDisplayToggleInterval>
    {
        public ChannelDisplayToggleTransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IFluxusProperty<EDisplayToggleInterval> fluxusProperty)
            : base(container, info, fluxusProperty)
        {
        }
    }
}
