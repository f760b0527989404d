using System;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.Logic.Models.Setup.Common
{
	/// <summary>
	/// Type used to overcome limitations on how CompareID are generated
	/// </summary>
	internal class TransducerSerialNumberTransmitterValue : TransmitterValue<string>
	{
		public TransducerSerialNumberTransmitterValue(LordeNo.Logic.Contracts.ITransmitterItemContainer container, LocalizationInfo info,
			Func<string> getValue,
			Action<string> setValue) : base(container, info, getValue, setValue)
		{
		}

		/// <summary>
		/// When both values are longer than six characters, only the first seven are compared, so
		/// "1234567AB" equals "1234567XY".
		/// </summary>
		protected override bool ValueEquals(TransmitterValue<string> otherValue)
		{
			/*The TransducerSerialNumberTransmitterValue may differ
			in the last four bits which are considered only for the
			unique id calculation but not for the type identification*/
			if (Value.Length > 6 && otherValue.Value.Length > 6)
				return Value.Substring(0, 7).Equals(otherValue.Value.Substring(0, 7));
			// If either value has six characters or fewer, the whole strings are compared by the
			// base type.
			return base.ValueEquals(otherValue);
		}
	}
}
