/*
 * Wraps a serial and logger channel setup record, exposing its ID read-only and its logging and
 * serial-output flags as properties whose getters and setters act on the stored record.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class StorageOptions : ModelBase, IStorageOptions
    {
        #region private fields

        private readonly GlobalSetupsSerialAndLoggerChannel m_Setups;

        #endregion

        #region ctor

        public StorageOptions(GlobalSetupsSerialAndLoggerChannel setups, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            this.m_Setups = setups;
            // The properties get null as their default argument.
            IsLogging = new FluxusProperty<bool>("IsLogging", (v) => { SetValue(ref m_Setups.isLogging, v); }, () => { return m_Setups.isLogging; }, null);
            IsSerialOut = new FluxusProperty<bool>("IsSerialOut", (v) => { SetValue(ref m_Setups.isSerialOut, v); }, () => { return m_Setups.isSerialOut; }, null);
        }

        #endregion

        #region IStorageOptions Members

        public string ChannelId
        {
            // Read from the record on each call, so it follows later changes to ID.
            get { return m_Setups.ID; }
        }

        public IFluxusProperty<bool> IsLogging { get; private set; }

        public IFluxusProperty<bool> IsSerialOut { get; private set; }

        #endregion
    }
}
