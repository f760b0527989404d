/*
 * Holds the global length unit id as a uint setting with a fixed default and a function that gives
 * the display text of a unit id; editing, applying and comparing work as in TransmitterValue.
 */
using System;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// The unit id of the global length unit.
    /// </summary>
    public class LengthUnitTransmitterValue : TransmitterValue<uint>
    {
        public LengthUnitTransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<uint> getValue, Action<uint> setValue,
                                          uint defaultValue, Func<uint, string> getLocalizedValue)
            : base(container, info, getValue, setValue, defaultValue, getLocalizedValue)
        {
        }
    }
}
