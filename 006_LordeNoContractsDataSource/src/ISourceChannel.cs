/*
 * Names a source channel by a settable id and holds its sign handling setting.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface ISourceChannel
    {
        string ChannelId { get; set; }

        IFluxusProperty<ESignHandlingType> SignHandling { get; }
    }
}
