using System;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// A plain double without a unit. Two values count as equal within a relative tolerance, so
    /// rounding noise of the stored doubles is no difference.
    /// </summary>
    public class DoubleTransmitterValue : TransmitterValue<double>
    {
        public DoubleTransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<double> getValue, Action<double> setValue)
            : base(container, info, getValue, setValue)
        {
        }

        protected override bool ValueEquals(TransmitterValue<double> otherValue)
        {
            return this.IsEqual(otherValue);
        }
    }
}
