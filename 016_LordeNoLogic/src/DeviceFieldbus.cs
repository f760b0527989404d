/*
 * Groups a device's fieldbus settings as transmitter values in a container, each reading and
 * writing a setting held in IDeviceConnections. The constructor takes the fieldbus module type and
 * the inputs-via-bus support flag from the communication equipment, then Initialize builds the
 * values and adds them to the container. AddRules registers rules that mark values as equipped by
 * fieldbus type, pin the Modbus TCP port to 502 when that port type is chosen, and report an error
 * for Hart with a disabled bus mode. The device address and the BacNet address share one stored
 * address, and their setters are guarded by fieldbus type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
	public class DeviceFieldbus : TransmitterItemContainerBase, ILogicFieldbusSettings, IEditState
	{
		private readonly IDeviceConnections m_DeviceConnections;
		private readonly ITransmitterValue<EFieldbusType> m_FieldbusType;
		private readonly ITransmitterValue<Boolean> m_IsInputsViaBusSupported;

		private TransmitterValue<EBusMode> m_BusMode;
		private TransmitterValue<EModbusTcpPortType> m_ModbusTcpPortType;
		private TransmitterValue<UInt32> m_DeviceAddress;
		private TransmitterValue<UInt32> m_ModbusTcpPort;
		private TransmitterValue<Boolean> m_IsInputsViaBusEnabled;
		private TransmitterValue<Boolean> m_IsWriteProtected;
		private TransmitterValue<Boolean> m_IsSimulationMode;
		private TransmitterValue<UInt32> m_BacNetAddress;
		private TransmitterValue<UInt32> m_BacNetInstance;
		private TransmitterValue<UInt32> m_BacNetMaxMaster;
		private TransmitterValue<UInt32> m_BacNetMaxFrames;


		public DeviceFieldbus(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IDeviceConnections deviceConnections, ILogicCommunicationEquipment communicationEquipment)
			: base(container, nameLocalizationInfo, true)
		{
			m_FieldbusType = communicationEquipment.FieldbusModule;
			m_IsInputsViaBusSupported = communicationEquipment.IsInputsViaFieldbusSupported;
			m_DeviceConnections = deviceConnections;
			// Initialize reads the connections from m_DeviceConnections, so that field must be
			// assigned before this call.
			Initialize();
		}


		public override Boolean DiffersFromDefaultValue
		{
			// A change from the defaults counts only while at least one fieldbus value is
			// equipped.
			get { return base.DiffersFromDefaultValue && IsFieldBusEquipped; }
		}


		public Boolean IsFieldBusEquipped
		{
			get
			{
				// The inputs-via-bus value is not part of this check, so a device where only that
				// value is equipped still reports false here.
				if(m_BusMode.IsNotEquipped
				&& m_BacNetInstance.IsNotEquipped
				&& m_BacNetAddress.IsNotEquipped
				&& m_BacNetMaxFrames.IsNotEquipped
				&& m_BacNetMaxMaster.IsNotEquipped
				&& m_DeviceAddress.IsNotEquipped
				&& m_ModbusTcpPort.IsNotEquipped
				&& m_ModbusTcpPortType.IsNotEquipped
				&& m_IsWriteProtected.IsNotEquipped
				&& m_IsSimulationMode.IsNotEquipped)
				{
					return false;
				}

				return true;
			}
		}


		public EFieldbusType FieldBusType
		{
			get { return m_FieldbusType.Value; }
		}


		public ITransmitterValue<EBusMode> BusMode
		{
			get { return m_BusMode; }
		}


		public ITransmitterValue<UInt32> DeviceAddress
		{
			get { return m_DeviceAddress; }
		}


		public ITransmitterValue<EModbusTcpPortType> ModbusTcpPortType
		{
			get { return m_ModbusTcpPortType; }
		}


		public ITransmitterValue<UInt32> ModbusTcpPort
		{
			get { return m_ModbusTcpPort; }
		}


		public ITransmitterValue<Boolean> IsInputsViaFieldbusEnabled
		{
			get { return m_IsInputsViaBusEnabled; }
		}


		public ITransmitterValue<Boolean> IsWriteProtectionEnabled
		{
			get { return m_IsWriteProtected; }
		}


		public ITransmitterValue<Boolean> IsSimulationModeEnabled
		{
			get { return m_IsSimulationMode; }
		}


		public ITransmitterValue<UInt32> BacNetMacAddress
		{
			get { return m_BacNetAddress; }
		}


		public ITransmitterValue<UInt32> BacNetDeviceInstance
		{
			get { return m_BacNetInstance; }
		}


		public ITransmitterValue<UInt32> BacNetMaxMaster
		{
			get { return m_BacNetMaxMaster; }
		}


		public ITransmitterValue<UInt32> BacNetMaxInfoFrames
		{
			get { return m_BacNetMaxFrames; }
		}


		public override void AddRules()
		{
			// The rules of this class are registered before the base class adds its own.
			AddAllRules();
			base.AddRules();
		}


		private void Initialize()
		{
			m_BusMode = new TransmitterValue<EBusMode>(
				this,
				Localization.CommunicationBusMode,
				m_DeviceConnections.FieldbusMode);

			// The lambdas below use the connection objects read here, rather than reading the
			// properties again on each get or set.
			var address      = m_DeviceConnections.DeviceAddress;
			var port         = m_DeviceConnections.BusPort;
			var maxMaster    = m_DeviceConnections.BacNetMaxMaster;
			var infoFrames   = m_DeviceConnections.BacNetMaxInfoFrames;
			// Both this value and the BacNet address read the same stored address, and each setter
			// writes only for its own fieldbus type.
			m_DeviceAddress  =
				new TransmitterValue<UInt32>(
					this,
					Localization.CommunicationDeviceAddress,
					() => address.Value,
					SetDeviceAddress,
					address.ToUint(),
					null);
			// The port type is not stored but derived from the port number, and its setter does
			// nothing. Choosing a type therefore only acts through the rules that fix the port.
			m_ModbusTcpPortType = new TransmitterValue<EModbusTcpPortType>(
				this,
				Localization.CommunicationPortType,
				GetPortType,
				e => { },
				null);
			// The write casts to UInt16, so values above 65535 wrap. For example, 70000 is stored
			// as 4464.
			m_ModbusTcpPort  =
				new TransmitterValue<UInt32>(
					this,
					Localization.CommunicationPort,
					GetPort,
					i => port.Value = (UInt16)i,
					port.ToUint(),
					null);
			m_IsInputsViaBusEnabled = new TransmitterValue<Boolean>(
				this,
				Localization.CommunicationIsInputsViaBusEnabled,
				m_DeviceConnections.IsInputsViaBusEnabled);
			m_IsWriteProtected      = new TransmitterValue<Boolean>(
				this,
				Localization.CommunicationIsWriteProtected,
				m_DeviceConnections.IsWriteProtectionEnabled);
			m_IsSimulationMode      = new TransmitterValue<Boolean>(
				this,
				Localization.CommunicationIsSimulationMode,
				m_DeviceConnections.IsSimulationModeEnabled);
			// This shares the stored address with the device address, but writes through
			// SetBacNetAddress, which only acts under Bacnet.
			m_BacNetAddress         =
				new TransmitterValue<UInt32>(
					this,
					Localization.CommunicationBacNetAddress,
					() => address.Value,
					SetBacNetAddress,
					address.ToUint(),
					null);
			m_BacNetInstance      = new TransmitterValue<UInt32>(
				this,
				Localization.CommunicationBacNetDeviceInstance,
				m_DeviceConnections.BacNetDeviceInstance);
			// The Byte cast wraps values above 255. For example, 300 is stored as 44. The same
			// applies to the max info frames value below.
			m_BacNetMaxMaster       =
				new TransmitterValue<UInt32>(
					this,
					Localization.CommunicationBacNetMaxMaster,
					() => maxMaster.Value,
					i => maxMaster.Value = (Byte)i,
					maxMaster.ToUint(),
					null);
			m_BacNetMaxFrames         =
				new TransmitterValue<UInt32>(
					this,
					Localization.CommunicationBacNetMaxInfoFrames,
					() => infoFrames.Value,
					i => infoFrames.Value = (Byte)i,
					infoFrames.ToUint(),
					null);

			AddItem(m_BusMode);
			AddItem(m_DeviceAddress);
			AddItem(m_ModbusTcpPortType);
			AddItem(m_ModbusTcpPort);
			AddItem(m_IsInputsViaBusEnabled);
			AddItem(m_IsWriteProtected);
			AddItem(m_IsSimulationMode);
			AddItem(m_BacNetAddress);
			AddItem(m_BacNetInstance);
			AddItem(m_BacNetMaxMaster);
			AddItem(m_BacNetMaxFrames);
		}


		/// <summary>
		/// Ignored under Bacnet, so there the shared address is written only through the BacNet
		/// address. The Byte cast keeps only the low 8 bits, so 258 becomes 2.
		/// </summary>
		private void SetDeviceAddress(UInt32 value)
		{
			if(EFieldbusType.Bacnet == m_FieldbusType.Value)
			{
				return;
			}

			m_DeviceConnections.DeviceAddress.Value = (Byte)value;
		}


		/// <summary>
		/// This is the reverse guard of SetDeviceAddress: it writes only when the fieldbus is
		/// Bacnet, with the same Byte truncation.
		/// </summary>
		private void SetBacNetAddress(UInt32 value)
		{
			if(EFieldbusType.Bacnet != m_FieldbusType.Value)
			{
				return;
			}

			m_DeviceConnections.DeviceAddress.Value = (Byte)value;
		}


		/// <summary>
		/// A stored port of 502 gives Port502, and any other number, such as 503, gives
		/// SpecialPort.
		/// </summary>
		private EModbusTcpPortType GetPortType()
		{
			return m_DeviceConnections.BusPort.Value == 502
					   ? EModbusTcpPortType.Port502
					   : EModbusTcpPortType.SpecialPort;
		}


		/// <summary>
		/// For Port502 this returns 502 whatever is stored. Otherwise it returns the stored port
		/// number.
		/// </summary>
		private UInt32 GetPort()
		{
			if(EModbusTcpPortType.Port502 == m_ModbusTcpPortType.Value)
			{
				return 502;
			}

			return m_DeviceConnections.BusPort.Value;
		}


		private void AddAllRules()
		{
			// The four BacNet values are equipped only when the fieldbus type is Bacnet.
			Rule.IfRelevantAndEquals(m_FieldbusType, EFieldbusType.Bacnet)
				.SetEquipped(BacNetDeviceInstance,
							 BacNetMacAddress,
							 BacNetMaxInfoFrames,
							 BacNetMaxMaster);
			// Bus mode is equipped for every type listed in HandledFieldBusTypes, and that list
			// does not include Bacnet.
			Rule.IfRelevantAndEqualsAny(m_FieldbusType, HandledFieldBusTypes.ToArray())
				.SetEquipped(BusMode);
			// The device address is equipped for MBus, Profibus, ModbusRtu and ModbusTcp only.
			// Under Bacnet the shared address appears as the BacNet address instead.
			Rule.IfRelevantAndEqualsAny(m_FieldbusType, EFieldbusType.MBus, EFieldbusType.Profibus, EFieldbusType.ModbusRtu, EFieldbusType.ModbusTcp)
				.SetEquipped(DeviceAddress);
			Rule.IfRelevantAndEquals(m_FieldbusType, EFieldbusType.ModbusTcp)
				.SetEquipped(ModbusTcpPort, ModbusTcpPortType);
			Rule.IfRelevantAndEqualsAny(m_FieldbusType, EFieldbusType.PA, EFieldbusType.ModbusRtu, EFieldbusType.Hart)
				.SetEquipped(IsWriteProtectionEnabled);
			Rule.IfRelevantAndEqualsAny(m_FieldbusType, EFieldbusType.PA, EFieldbusType.ModbusRtu)
				.SetEquipped(IsSimulationModeEnabled);
			// Inputs via the bus need both the support flag from the equipment and a fieldbus type
			// other than NotAvailable.
			Rule.IfRelevantAndTrue(m_IsInputsViaBusSupported)
				.And.IfRelevantAndEqualsNot(m_FieldbusType, EFieldbusType.NotAvailable)
				.SetEquipped(m_IsInputsViaBusEnabled);
			// With Port502 chosen, the port can't be edited, and the next rule sets it to 502.
			Rule.IfRelevantAndEquals(ModbusTcpPortType, EModbusTcpPortType.Port502)
				.SetReadOnly(ModbusTcpPort);
			Rule.IfRelevantAndEquals(ModbusTcpPortType, EModbusTcpPortType.Port502)
				.SetValue(ModbusTcpPort, 502u);
			// Hart with bus mode Disabled is reported as an error on BusMode, shown with the
			// tooltip text from UI.
			Rule.IfRelevantAndEquals(m_FieldbusType, EFieldbusType.Hart)
				.And.IfRelevantAndEquals(BusMode, EBusMode.Disabled)
				.SetError(() => UI.SetupViewToolTipErrorHartBusDisabledRule, BusMode);
		}


		/// <summary>
		/// Yields seven fieldbus types. AddAllRules turns them into an array when it registers the
		/// bus-mode rule.
		/// </summary>
		private IEnumerable<EFieldbusType> HandledFieldBusTypes
		{
			get
			{
				yield return EFieldbusType.FF;
				yield return EFieldbusType.MBus;
				yield return EFieldbusType.Profibus;
				yield return EFieldbusType.ModbusTcp;
				yield return EFieldbusType.PA;
				yield return EFieldbusType.ModbusRtu;
				yield return EFieldbusType.Hart;
			}
		}
	}
}
