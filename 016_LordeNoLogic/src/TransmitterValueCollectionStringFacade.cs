/*
 * Presents a collection of proxies as one string transmitter value whose length limit comes from
 * the first proxy. Value handling is left to the base facade.
 */
namespace LordeNo.Logic
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    internal class TransmitterValueCollectionStringFacade<P> : TransmitterValueCollectionFacade<P, string>, ITransmitterValueString
        where P : class, ITransmitterItemContainer
    {
        public TransmitterValueCollectionStringFacade(ITransmitterItemContainer container, ObservableCollection<P> proxies, Func<P, TransmitterValueString> getTransmitterValue)
            : base(container, proxies, getTransmitterValue)
        {
            m_GetTransmitterValue = getTransmitterValue;
        }

        #region Attributes

        private readonly Func<P, TransmitterValueString> m_GetTransmitterValue;

        #endregion // Attributes

        #region ITransmitterValueString

        /// <summary>
        /// Reads MaxChars from the first proxy's value on every call, so it follows changes to the
        /// proxy collection. With no proxies, the limit is 0.
        /// </summary>
        public uint MaxChars
        {
            get
            {
                P proxy = Proxies.FirstOrDefault();
                if (proxy != null)
                {
                    TransmitterValueString value = m_GetTransmitterValue(proxy);
                    return value.MaxChars;
                }
                return 0;
            }
        }

        #endregion
    }
}
