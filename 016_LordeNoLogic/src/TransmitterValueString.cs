/*
 * A string transmitter value that also carries a maximum length, taken from the underlying
 * property when one is given.
 */
namespace LordeNo.Logic
{
    using System;

    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    public class TransmitterValueString : TransmitterValue<string>, ITransmitterValueString
    {
        #region C'tor

        /// <summary>
        /// MaxChars is copied once from the property at construction.
        /// </summary>
        public TransmitterValueString(ITransmitterItemContainer container, LocalizationInfo info, IFluxusPropertyWithString fluxusProperty)
            : base(container, info, fluxusProperty)
        {
            this.MaxChars = fluxusProperty.MaxChars;
        }

        /// <summary>
        /// Values built from delegates have no length source, so MaxChars keeps the uint default of
        /// 0.
        /// </summary>
        public TransmitterValueString(ITransmitterItemContainer container, LocalizationInfo info, Func<string> getValue, Action<string> setValue)
            : base(container, info, getValue, setValue)
        {
        }

        #endregion // C'tor

        #region ITransmitterValueString

        public uint MaxChars { get; private set; }

        #endregion
    }
}
