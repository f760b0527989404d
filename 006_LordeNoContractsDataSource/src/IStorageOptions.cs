/*
 * Per-channel flags, keyed by a channel id, for logging and serial output.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.DataSource
{
    public interface IStorageOptions
    {
        string ChannelId { get; }

        IFluxusProperty<bool> IsLogging { get; }

        IFluxusProperty<bool> IsSerialOut { get; }
    }
}
