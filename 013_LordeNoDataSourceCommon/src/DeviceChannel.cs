/*
 * Read-only wrapper over a generated channel record that exposes its identifier and whether it is
 * a calculation channel. Both read the record on every access, so they follow later changes to it.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DeviceChannel : ModelBase, IDeviceChannel
    {
        private readonly Generated.DeviceChannel m_Channel;

        public DeviceChannel(
            Generated.DeviceChannel deviceChannel,
            DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Channel = deviceChannel;
        }

        public string Id { get { return m_Channel.ID; } }

        public bool IsCalculationChannel { get { return m_Channel.isCalcChan; } }
    }
}
