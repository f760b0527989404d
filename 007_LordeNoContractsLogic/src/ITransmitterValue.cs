using System;

using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// A numeric value with a unit; ValueInDefaultUnit reads and writes it independently of the
	/// displayed unit.
	/// </summary>
	public interface ITransmitterValue : ITransmitterValue<double>, ITransmitterValueBase, IEditState
	{
		IUnit Unit { get; }

		double ValueInDefaultUnit { get; set; }
		event EventHandler UnitChanged;
	}

	public interface ITransmitterValueBase : IEditState
	{
		/// <summary>
		/// Can be used by the application to act type dependent.
		/// </summary>
		Type ValueType { get; }

		/// <summary>
		/// Each state flag has a matching change event below, so views can follow it without
		/// polling.
		/// </summary>
		bool IsReadOnly { get; }
		bool IsIrrelevant { get; }
		bool IsNotEquipped { get; }

		/// <summary>
		/// IsEquipped and IsNotEquipped are separate members, so implementers must keep them
		/// consistent.
		/// </summary>
		bool IsEquipped { get; }
		/// <summary>
		/// Check these flags before reading DefaultValue, MinValue or MaxValue.
		/// </summary>
		bool HasDefaultValue { get; }
		bool HasMinMaxValues { get; }

		event EventHandler ValueChanged;
		event EventHandler ReadOnlyChanged;
		event EventHandler IrrelevantChanged;
		event EventHandler NotEquippedChanged;
	}

	public interface ITransmitterValueString : ITransmitterValue<string>, ITransmitterValueBase, IEditState
	{
		/// <summary>
		/// Limits the string length accepted by the device.
		/// </summary>
		uint MaxChars { get; }
	}

	public interface ITransmitterValue<T> : ITransmitterValueBase, IEditState
	{
		T Value { get; set; }
		T DefaultValue { get; }
		T MinValue { get; }
		T MaxValue { get; }

		/// <summary>
		/// Lists the allowed values for enumerated types.
		/// </summary>
		System.Collections.Generic.IEnumerable<T> SupportedValues { get; }

		/// <summary>
		/// Gibt den übersetzten Enum-Wert zurück falls T ein Enum ist. Gibt sonst value als string zurück.
		/// --
		/// Localized string representation of this value. Binary values will
		/// be represented as "Ja/Nein", numeric values as parsable decimal values.
		/// Enums will be represented by their normalized value (given by IEnumMapper) as parsable string.
		/// </summary>
		string LocalizedValue { get; }

		string LocalizedDefaultValue { get; }
	}
}
