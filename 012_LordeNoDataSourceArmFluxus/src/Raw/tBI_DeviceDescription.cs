/*
 * Native layout of the device description. It starts with identity data (firmware version, serial
 * number, dates, MAC bytes) and fixed tables of 8 channel, 12 process-input and 16 process-output
 * entries. After these come equipment flags, firmware config modes and inline info blocks for
 * boot, core, SD card, network, bus module, cards, DSP and firmware. Because the layout is
 * sequential with Pack = 1, each field's offset is the sum of all sizes before it. Inserting,
 * removing or resizing any field therefore moves every later field.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
	using System.Runtime.InteropServices;
	using System.Security;

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct tBI_DeviceDescription {
		internal uint InfoOptBits;
		internal uint FirmwareVersion;
		/// <summary>
		/// Kept as raw bytes, so any text form has to be decoded from them.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16))]
		internal byte[] SerialNumber;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(10))]
		internal byte[] ProductionDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(10))]
		internal byte[] ConfigDate;
		/// <summary>
		/// Six bytes, the length of an IEEE 802 MAC address.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(6))]
		internal byte[] MACAdresse;
		internal byte isPortableDevice;
		/// <summary>
		/// Channels takes 8 × 16 = 128 bytes, because each tBI_DevDesc_ChannelItem is 16 bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(8), ArraySubType = UnmanagedType.Struct)]
		internal tBI_DevDesc_ChannelItem[] Channels;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(12), ArraySubType = UnmanagedType.Struct)]
		internal tBI_DevDesc_ProcessInputItem[] ProcessInputs;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(16), ArraySubType = UnmanagedType.Struct)]
		internal tBI_DevDesc_ProcessOutputItem[] ProcessOutputs;
		internal BusModuleType_t BusModuleType;
		/// <summary>
		/// This flag and the flags after it are single bytes rather than bools, so each can carry
		/// any raw value from 0 to 255.
		/// </summary>
		internal byte InputsViaBusSupported;
		internal byte CanNotReadSensProms;
		internal byte isLowCostFluxus;
		internal byte isGASequipped;
		internal byte isWIJequipped;
		internal byte isKNZequipped;
		internal byte isBMSWaitEquipped;
		internal byte isNoiseTrekEquipped;
		internal tEnumHPIM_FwCfgMode HPIM_FwCfgMode;
		internal tEnumPIOX_FwCfgMode PIOX_FwCfgMode;
		internal uint SensorFreischaltung;
		internal tBI_DevDesc_RBibMaterialDesc RBibMaterialDesc;
		internal tBI_DevDesc_RBibFluidDesc RBibFluidDesc;
		internal byte OverAllMaxGainDB;
		/// <summary>
		/// A single uint; this struct does not split it into date and time parts.
		/// </summary>
		internal uint DateTimePacked;
		internal ushort CurrentYear;
		internal uint CommInterfaces;
		internal tBI_BootParams BootParams;
		internal sCoreParams_t CoreParams;
		internal tBI_SDCardInfo SDCardInfo;
		internal tBI_NetworkInfo NetworkInfo;
		internal tBI_BusModuleInfo BusModuleInfo;
		internal tBI_PTCardInfo PTCardInfo;
		internal tBI_APCardInfo APCardInfo;
		internal tBI_DSPInfo DSPInfo;
		internal tBI_FirmwareInfo FirmwareInfo;
		internal PowerSupplyType_t PowerSupplyType;
		internal DeviceType_t DeviceType;
		internal InnerDiameterLimit_t InnerDiameterLimit;
		internal ushort InnerDiameterLimitMin_mm;
		internal ushort InnerDiameterLimitMax_mm;
		internal ushort TransducerFrqDisabler;
		internal PowerSupplySource_t PowerSupplySource;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(10))]
		internal byte[] DeliveryDate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(4))]
		internal byte[] UpdateSchutzPinCode;
		internal ushort FixedFluidDesc;
		internal byte OtherTransduceNotEditable;
		internal byte HeatFlowMeasurementDisabled;
		internal tBI_BusModuleInfoExt BusModuleInfoExt;
		internal uint RealFlashSize_kByte;
		internal ushort FlashSectorSize_kByte;
		internal uint MiscInfoBits;
		internal uint UsableFieldbusses;
		internal uint FBsCanPropertySetting;
		internal byte BankStartedIdx1n;
		internal uint BootExecStartAddr;
		internal uint BootExecEndAddr;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)(5))]
		internal byte[] Reserved;
	}
}
