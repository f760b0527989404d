/*
 * Wraps one channel's storage options as two on/off transmitter items, logging and serial output,
 * each bound directly to the matching member of the given IStorageOptions. The class defines no
 * rules of its own.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    public class StorageOptions : TransmitterItemContainerBase, LordeNo.Contracts.Logic.ILogicStorageOptions
    {
        private readonly IStorageOptions m_StorageOptions;

        private TransmitterValue<bool> m_IsLogging;

        private TransmitterValue<bool> m_IsSerialOut;


        public StorageOptions(LordeNo.Logic.Contracts.ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo, IStorageOptions storageOptions)
            : base(container, nameLocalizationInfo)
        {
            m_StorageOptions = storageOptions;
            // Initialize reads m_StorageOptions, so it has to run after that field is set.
            Initialize();
        }

        #region implement ILogicStorageOptions
        /// <summary>
        /// The id is read from the data source on each call rather than copied at construction.
        /// </summary>
        public string ChannelId { get { return m_StorageOptions.ChannelId; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsLogging { get { return m_IsLogging; } }

        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsSerialOut { get { return m_IsSerialOut; } }
        #endregion implement ILogicStorageOptions

        #region fields
        private void Initialize()
        {
            m_IsLogging = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsLogging,
                m_StorageOptions.IsLogging);
            m_IsSerialOut = new TransmitterValue<bool>(this, Localization.LoggerSettingsIsSerialOut,
                m_StorageOptions.IsSerialOut);

            AddItem(m_IsLogging);
            AddItem(m_IsSerialOut);
        }
        #endregion
    }
}
