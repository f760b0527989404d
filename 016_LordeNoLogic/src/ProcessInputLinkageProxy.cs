/*
 * Represents one process input linkage of a channel. It keeps its linkage type as plain data and
 * wraps the linkage's enabled flag and measured-by text as transmitter values, which are passed to
 * AddItem.
 */
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Common;

namespace LordeNo.Logic
{
    public class ProcessInputLinkageProxy : TransmitterItemContainerBase
    {
        #region Constructors

        public ProcessInputLinkageProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
                                        LordeNo.Contracts.Logic.EInputLinkageType type,
                                        LordeNo.Contracts.DataSource.IInputLinkage inputLinkage)
            : base(container, nameLocalizationInfo, true)
        {
            // Type is stored as a plain property and is not added as an item.
            // ProcessInputLinkagesCollectionProxy matches on it to find a linkage by type.
            Type = type;
            m_IsEnabled = new TransmitterValue<bool>(this, Localization.IsEnabled, inputLinkage.IsEnabled);

            m_MeasuredByInput = new TransmitterValueString(this, Localization.ProcessInputLinkageMeasuredBy, inputLinkage.MeasuredBy);

            AddItem(m_IsEnabled);
            AddItem(m_MeasuredByInput);
        }

        #endregion

        #region Public Properties

        public LordeNo.Contracts.Logic.EInputLinkageType Type { get; private set; }
       
        public TransmitterValue<bool> IsEnabled
        {
            get { return m_IsEnabled; }
        }

        public TransmitterValueString MeasuredByInput
        {
            get { return m_MeasuredByInput; }
        }
        #endregion

        #region Private Members

        private readonly TransmitterValue<bool> m_IsEnabled;
        private readonly TransmitterValueString m_MeasuredByInput;
        #endregion
    }
}
