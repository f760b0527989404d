/*
 * Wraps one calculation node. The channel id and the sign-handling enum are read from and written
 * to the node directly, with the enum stored as a uint field and cast in each direction.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class SourceChannel : ModelBase, ISourceChannel
    {
        private readonly CalculationChannelCalculationNode m_Node;

        internal SourceChannel(CalculationChannelCalculationNode node)
        {
            m_Node = node;
            SignHandling = new FluxusProperty<ESignHandlingType>(
                   "SignHandling",
                   v => SetValue(ref m_Node.SignHandling_ENUM, (uint)v),
                   () => (ESignHandlingType)m_Node.SignHandling_ENUM,
                   new CustomDefaultContainer<ESignHandlingType>(default(ESignHandlingType)));
        }

        /// <summary>
        /// A plain string property rather than a property object, though its setter still writes
        /// through SetValue.
        /// </summary>
        public string ChannelId { get => m_Node.SourceChannel; set => SetValue(ref m_Node.SourceChannel, value); }

        public IFluxusProperty<ESignHandlingType> SignHandling { get; private set; }
    }
}
