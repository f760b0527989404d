/*
 * A pin that is also a process input, adding its input kind and the linkages connected to it.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
    public interface ILogicProcessInput : ILogicPin
    {
        EProcessInputType ProcessInputKind { get; }
        ITransmitterValueString ConnectedLinkages { get; }
    }
}
