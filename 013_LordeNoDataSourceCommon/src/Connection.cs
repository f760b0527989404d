/*
 * Wraps a generated connection record as a model of serial-port settings. Each of four settings
 * (baud rate, data bits, stop bits and parity) is exposed as a property object. That object reads
 * and writes the matching enum field of the record through SetValue, and carries the values
 * allowed for this port type plus a default. The port type is fixed at construction, and the
 * supported-value iterators read it lazily, each time they are enumerated. GetFieldbusPortType
 * turns a fieldbus device type into the port type passed to the constructor.
 */
namespace LordeNo.DataSource.Common
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	using LordeNo.Contracts.Common;
	using LordeNo.Contracts.DataSource;
	using LordeNo.DataSource.ArmFluxus;
	using LordeNo.DataSource.Common.Generated;
	using LordeNo.DataSource.Common.Models;

	internal class Connection : ModelBase, ISerialInterface
	{
		private readonly SerialPortType m_PortType;
		private readonly Generated.Connection m_Connection;

		public Connection(Generated.Connection connection, DataChangedHandler dataChangedHandler, SerialPortType portType)
			: base(dataChangedHandler)
		{
			m_PortType = portType;
			// A null record is replaced by a new generated instance, so every getter and setter
			// below always has a field to target.
			m_Connection = connection ?? new Generated.Connection();
			// Runs last in the constructor because the lambdas capture m_Connection, which must
			// already hold the record they read and write.
			InitializeFluxusProperties();
		}

		private void InitializeFluxusProperties()
		{
			// The setter casts the enum to uint and hands SetValue a ref to the record's field.
			// The getter casts the stored uint back, so a number outside the enum comes back as an
			// unnamed enum value instead of failing.
			Baudrate = new FluxusPropertySupportedValues<EBaudrate>(
				"Baudrate",
				v => SetValue(ref m_Connection.Baudrate_ENUM, (uint)v),
				() => (EBaudrate)m_Connection.Baudrate_ENUM,
				GetSupportedBaudrates(),
				new CustomDefaultContainer<EBaudrate>(EBaudrate.Baudrate50));

			DataBits = new FluxusPropertySupportedValues<EDataBits>(
				"DataBits",
				v => SetValue(ref m_Connection.Databits_ENUM, (uint)v),
				() => (EDataBits)m_Connection.Databits_ENUM,
				GetSupportedDataBits(),
				new CustomDefaultContainer<EDataBits>(EDataBits.DataBits8));

			StopBits = new FluxusPropertySupportedValues<EStopBits>(
				"StopBits",
				v => SetValue(ref m_Connection.Stopbits_ENUM, (uint)v),
				() => (EStopBits)m_Connection.Stopbits_ENUM,
				GetSupportedStopBits(),
				new CustomDefaultContainer<EStopBits>(EStopBits.StopBits1));

			Parity = new FluxusPropertySupportedValues<EParity>(
				"Parity",
				v => SetValue(ref m_Connection.Parity_ENUM, (uint)v),
				() => (EParity)m_Connection.Parity_ENUM,
				GetSupportedParities(),
				new CustomDefaultContainer<EParity>(EParity.None));
		}

		/// <summary>
		/// Baudrate50, the default, is offered for every port type, so the default always stays
		/// selectable. M-Bus stops at 4800 and has no 9600 or faster.
		/// </summary>
		private IEnumerable<EBaudrate> GetSupportedBaudrates()
		{
			yield return EBaudrate.Baudrate50;
			// The first value is yielded before the switch, so an unknown port type still produces
			// Baudrate50 before the exception; the throw happens on enumeration, not when the
			// iterator is created.
			switch (m_PortType)
			{
				case SerialPortType.FieldbusMBus:
					// Starts at 300, a rate the other port types do not list, since they start at
					// 600.
					yield return EBaudrate.Baudrate300;
					yield return EBaudrate.Baudrate600;
					yield return EBaudrate.Baudrate1200;
					yield return EBaudrate.Baudrate2400;
					yield return EBaudrate.Baudrate4800;
					break;
				case SerialPortType.AnyOtherFieldbus:
					// This list skips 38400 but includes 115200. Compared with the
					// Debug/Output/RS485 list, it also has no rate above 115200.
					yield return EBaudrate.Baudrate600;
					yield return EBaudrate.Baudrate1200;
					yield return EBaudrate.Baudrate2400;
					yield return EBaudrate.Baudrate4800;
					yield return EBaudrate.Baudrate9600;
					yield return EBaudrate.Baudrate19200;
					yield return EBaudrate.Baudrate115200;
					break;
				case SerialPortType.Debug:
				case SerialPortType.Output:
				case SerialPortType.FieldbusRS485:
					yield return EBaudrate.Baudrate600;
					yield return EBaudrate.Baudrate1200;
					yield return EBaudrate.Baudrate2400;
					yield return EBaudrate.Baudrate4800;
					yield return EBaudrate.Baudrate9600;
					yield return EBaudrate.Baudrate19200;
					yield return EBaudrate.Baudrate38400;
					yield return EBaudrate.Baudrate115200;
					yield return EBaudrate.Baudrate230400;
					yield return EBaudrate.Baudrate460800;
					yield return EBaudrate.Baudrate921600;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// DataBits8, the default, is always offered. Only Output and RS485 ports also allow 6 bits.
		/// </summary>
		private IEnumerable<EDataBits> GetSupportedDataBits()
		{
			yield return EDataBits.DataBits8;
			switch (m_PortType)
			{
				case SerialPortType.Debug:
				case SerialPortType.FieldbusMBus:
				case SerialPortType.AnyOtherFieldbus:
					yield return EDataBits.DataBits7;
					break;
				case SerialPortType.Output:
				case SerialPortType.FieldbusRS485:
					yield return EDataBits.DataBits6;
					yield return EDataBits.DataBits7;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// StopBits1, the default, is always offered. Debug ports add only 2 stop bits, while every
		/// other known type also adds 1.5. An unknown type throws once enumeration reaches the
		/// switch.
		/// </summary>
		private IEnumerable<EStopBits> GetSupportedStopBits()
		{
			yield return EStopBits.StopBits1;
			switch (m_PortType)
			{
				case SerialPortType.Output:
				case SerialPortType.FieldbusMBus:
				case SerialPortType.FieldbusRS485:
				case SerialPortType.AnyOtherFieldbus:
					yield return EStopBits.StopBits2;
					yield return EStopBits.StopBits1point5;
					break;
				case SerialPortType.Debug:
					yield return EStopBits.StopBits2;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Parity None, the default, is yielded first for every type. Debug adds only Odd, and the
		/// other four types add Odd, Even and Mark. An unknown type throws during enumeration, as
		/// in the other lists.
		/// </summary>
		private IEnumerable<EParity> GetSupportedParities()
		{
			yield return EParity.None;
			switch (m_PortType)
			{
				case SerialPortType.Output:
				case SerialPortType.FieldbusMBus:
				case SerialPortType.FieldbusRS485:
				case SerialPortType.AnyOtherFieldbus:
					yield return EParity.Odd;
					yield return EParity.Even;
					yield return EParity.Mark;
					break;
				case SerialPortType.Debug:
					yield return EParity.Odd;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Decides which value lists the four properties offer. Members take the implicit values 0
		/// to 4 in declaration order.
		/// </summary>
		public enum SerialPortType
		{
			Debug,
			Output,
			FieldbusMBus,
			FieldbusRS485,
			AnyOtherFieldbus
		}

		[SuppressMessage("Gendarme.Rules.BadPractice", "OverrideLessDerivedMembersRule", Justification = "Override all properties from base")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IFluxusPropertyWithSupportedValues<EBaudrate> Baudrate { get; private set; }

		[SuppressMessage("Gendarme.Rules.BadPractice", "OverrideLessDerivedMembersRule", Justification = "Override all properties from base")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IFluxusPropertyWithSupportedValues<EDataBits> DataBits { get; private set; }

		[SuppressMessage("Gendarme.Rules.BadPractice", "OverrideLessDerivedMembersRule", Justification = "Override all properties from base")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IFluxusPropertyWithSupportedValues<EStopBits> StopBits { get; private set; }

		[SuppressMessage("Gendarme.Rules.BadPractice", "OverrideLessDerivedMembersRule", Justification = "Override all properties from base")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public IFluxusPropertyWithSupportedValues<EParity> Parity { get; private set; }

		/// <summary>
		/// Only MBus and Rs485 get their own port types. Every other fieldbus value falls through
		/// to AnyOtherFieldbus, so this mapping never throws, unlike the value lists it feeds.
		/// </summary>
		internal static SerialPortType GetFieldbusPortType(EFieldbusType deviceType)
		{
			switch (deviceType)
			{
				case EFieldbusType.MBus:
					return SerialPortType.FieldbusMBus;
				case EFieldbusType.Rs485:
					return SerialPortType.FieldbusRS485;
				default:
					return SerialPortType.AnyOtherFieldbus;
			}
		}
	}
}
