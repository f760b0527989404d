/*
 * Holds the device-setup part of a measurement blob as one raw marshalled structure followed by a
 * fixed run of reserved bytes, and converts it to and from the GlobalSetups transfer object.
 * FromBuffer reads the structure and the reserved bytes after the blob header, and ToBuffer writes
 * header, structure and reserved bytes back in that same order. GetData builds a GlobalSetups
 * group by group from the raw sub-structures. Update copies a GlobalSetups back into those same
 * sub-structures in place, so a later ToBuffer serializes the edits. AfterLoadAdjustment can
 * switch on the gas or HPI measure flag to match the fluid. Several groups do not round-trip
 * symmetrically: some fields are only read, and some are normalized on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Definitions;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.ArmFluxus
{
	/// <summary>
	/// A Blob whose own state is the raw device-setup structure and the reserved tail. The header
	/// lives in the base class and ToBuffer writes it back through Header.
	/// </summary>
	internal class DeviceSetupBlob : Blob
	{
		/// <summary>
		/// Update and AfterLoadAdjustment change this structure's nested groups in place through
		/// ref arguments. ToBuffer serializes whatever state it holds at the time of the call.
		/// </summary>
		private tBI_DeviceSetup m_DeviceSetup;
		/// <summary>
		/// The bytes read right after the structure. Nothing in this class changes them; ToBuffer
		/// writes them back so the blob keeps the layout it was loaded with.
		/// </summary>
		private readonly byte[] m_Reserved;

		#region construction

		/// <summary>
		/// Private, so instances are only created by FromBuffer after the buffer has been parsed.
		/// </summary>
		private DeviceSetupBlob( BlobHeader header, ref tBI_DeviceSetup deviceSetup, byte[] reserved ) : base( header )
		{
			this.m_DeviceSetup = deviceSetup;
            this.m_Reserved = reserved;
		}

		#endregion construction


		#region Measure-BLOB I/O access

		/// <summary>
		/// Parses one device-setup blob whose header has already been read. offset points at the
		/// start of the blob, where the header is, not at its data.
		/// </summary>
		public static DeviceSetupBlob FromBuffer( BlobHeader header, byte[] buffer, int offset )
		{
			// Returns null instead of throwing when the header's used size would run past the
			// buffer. Example: a buffer of 100 bytes, offset 10, DataOffset 8 and UsedSize 90 give
			// 108 > 100, so the result is null.
			if ( offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length ) return null;
			offset += BlobHeader.DataOffset;

			tBI_DeviceSetup deviceSetup = new tBI_DeviceSetup( );
			// ReadStructure advances offset past the marshalled structure, so the reserved bytes
			// below are taken from where the structure ends.
			Marshalling.ReadStructure( buffer, ref offset, ref deviceSetup );

            // A fixed 32*31 = 992 bytes follow the structure. This count is not derived from
            // header.UsedSize, which is only used in the bound check above.
            byte[] reserved = ReadBytes( buffer, ref offset, 32*31 );

			return new DeviceSetupBlob( header, ref deviceSetup, reserved );
		}

		/// <summary>
		/// Mirrors FromBuffer: header, structure, then the reserved bytes, with each call advancing
		/// offset. The return value is the header's BlobSize, not a count of the bytes just
		/// written.
		/// </summary>
		public override int ToBuffer( byte[] buffer, int offset )
		{
			Header.ToBuffer( buffer, ref offset );

			Marshalling.WriteStructure( this.m_DeviceSetup, buffer, ref offset );
            WriteBytes( this.m_Reserved, buffer, ref offset );

			return Header.BlobSize;
		}

		#endregion Measure-BLOB I/O access

		#region Nominal size adjustments

		/// <summary>
		/// Only ever switches a measure flag on; it never clears one. The gas check and the HPI
		/// check are independent, so a fluid that satisfies both can enable both. Example: a gas
		/// fluid with isGasAvailiable true and GasMeasureEnabled false ends with GasMeasureEnabled
		/// true. If isGasAvailiable is false, nothing changes.
		/// </summary>
		public void AfterLoadAdjustment( bool isGasAvailiable, bool isHpiAvailiable, uint fluidProperties )
		{
			bool isGasFluid = Constants.Fluid.IsGas( fluidProperties );
			bool isHpiFluid = Constants.Fluid.IsHpi( fluidProperties );
			// Used only together with isHpiFluid; either one is enough to reach the HPI branch
			// below.
			bool isPigFluid = Constants.Fluid.IsHpiAllFluids( fluidProperties );

			if ( isGasFluid )
			{
				if ( isGasAvailiable )
				{
					if ( !Bool8ToBool( this.m_DeviceSetup.MainDeviceModeBI.GasMeasureEnabled ))
					{
						// fix that we can operate it properly on gas channel
						this.m_DeviceSetup.MainDeviceModeBI.GasMeasureEnabled = BoolToBool8( true );
					}
				}
			}

			if ( isHpiFluid || isPigFluid )
			{
				if ( isHpiAvailiable )
				{
					if ( !Bool8ToBool( this.m_DeviceSetup.MainDeviceModeBI.HPIMeasureEnabled ))
					{
						// fix that we can operate it properly on HPI/PIG channel
						this.m_DeviceSetup.MainDeviceModeBI.HPIMeasureEnabled = BoolToBool8( true );
					}
				}
			}
		}

		#endregion Nominal size adjustments

		#region explicit VIEW TransferObject convert

		/// <summary>
		/// Copies each GlobalSetups group into its matching raw group, with nothing written to a
		/// buffer until ToBuffer. The diameter-limit and 6108 handlers are empty, so those raw
		/// groups keep their loaded values. The V25 handler receives the whole structure because it
		/// patches the V25Legacy byte array directly.
		/// </summary>
		public void Update( GlobalSetups globalSetup )
		{
			this.m_DeviceSetup.InfoOptBits = globalSetup.InfoOptBits;
			UpdateUnits( ref this.m_DeviceSetup.GlobalUnitsBI, globalSetup.Units );
			UpdateConnections( ref this.m_DeviceSetup.COMandFieldbusBI, globalSetup.Connections );
			UpdateMainModes( ref this.m_DeviceSetup.MainDeviceModeBI, globalSetup.MainModes );
			UpdateDiameterLimits( ref this.m_DeviceSetup.DiameterLimitsBI, globalSetup.DiameterLimits );
			UpdateFlowAndCalc( ref this.m_DeviceSetup.FlowAndCalculationBI, globalSetup.FlowAndCalc );
			UpdateDspMeasure( ref this.m_DeviceSetup.DSPbitsUndSetupsBI, globalSetup.DspMeasure );
			UpdateTotalizer( ref this.m_DeviceSetup.TotalizerBI, globalSetup.Totalizer );
			UpdateEditAndShows( ref this.m_DeviceSetup.EditAndShowsBI, globalSetup.EditAndShows );
			UpdateSerialAndLogger( ref this.m_DeviceSetup.SerialAndLoggerBI, ref this.m_DeviceSetup.DSPSnapsBI, globalSetup.SerialAndLogger );
			UpdateSetups6108( ref this.m_DeviceSetup.GST6108SetupsBI, globalSetup.Setups6108 );
			UpdateChannelPipeConfig( ref this.m_DeviceSetup.ChannelPipeConfigBI, globalSetup.ChannelPipeConfig );
			UpdateV25Legacy( ref this.m_DeviceSetup, globalSetup.V25Settings );
		}

		/// <summary>
		/// The reverse of Update, building a new GlobalSetups on each call. GetUnits reads the
		/// field itself. GetDiameterLimits and GetSetups6108 take no raw input and return empty
		/// groups.
		/// </summary>
		public GlobalSetups GetData( )
		{
			return new GlobalSetups
					{
						InfoOptBits = this.m_DeviceSetup.InfoOptBits,

						Connections = GetConnections( ref this.m_DeviceSetup.COMandFieldbusBI ),
						Units = GetUnits( ),
						MainModes = GetMainModes( ref this.m_DeviceSetup.MainDeviceModeBI ),
						DiameterLimits = GetDiameterLimits( ),
						FlowAndCalc = GetFlowAndCalc( ref this.m_DeviceSetup.FlowAndCalculationBI ),
						DspMeasure = GetDspMeasure( ref this.m_DeviceSetup.DSPbitsUndSetupsBI ),
						Totalizer = GetTotalizer( ref this.m_DeviceSetup.TotalizerBI ),
						EditAndShows = GetEditAndShows( ref this.m_DeviceSetup.EditAndShowsBI ),
						SerialAndLogger = GetSerialAndLogger( ref this.m_DeviceSetup.SerialAndLoggerBI, ref this.m_DeviceSetup.DSPSnapsBI ),
						Setups6108 = GetSetups6108( ),
						ChannelPipeConfig = GetChannelPipeConfig( ref this.m_DeviceSetup.ChannelPipeConfigBI ),
						V25Settings = GetV25Settings( ref this.m_DeviceSetup.V25Legacy )
					};
		}


		#region individual group adaption
 
		/// <summary>
		/// Each *_ENUM value goes into the AsIntXX view of its raw unit field. GetUnits reads the
		/// same views, so these values round-trip unchanged. VolumeFlowUnitPrefix_ENUM is stored in
		/// NormStdModePrefix.
		/// </summary>
		private static void UpdateUnits( ref tGS_GlobalUnitsBI raw, GlobalSetupsUnits units )
		{
			raw.InfoOptBits = units.InfoOptBits;
			raw.NormStdModePrefix.AsIntXX = units.VolumeFlowUnitPrefix_ENUM;
			raw.UnitTemperature.AsIntXX = units.UnitTemperature_ENUM;
			raw.UnitPressure.AsIntXX = units.UnitPressure_ENUM;
			raw.UnitLength.AsIntXX = units.UnitLength_ENUM;
			raw.UnitSoundSpeed.AsIntXX = units.UnitSoundspeed_ENUM;
			raw.UnitDensity.AsIntXX = units.UnitDensity_ENUM;
			raw.UnitViscosityKIN.AsIntXX = units.UnitViscosityKIN_ENUM;
			raw.UnitViscosityDYN.AsIntXX = units.UnitViscosityDYN_ENUM;
			raw.UnitDamping.AsIntXX = units.UnitDamping_ENUM;
			raw.UnitConductance.AsIntXX = units.UnitConductance_ENUM;
		}

		/// <summary>
		/// COM0 maps to the bus-module port, COM1 to the serial output and Debug to the debug port;
		/// GetConnections uses the same pairing. IP_UseDHCP has no field of its own and survives a
		/// round trip only inside InfoOptBits, which is copied first.
		/// </summary>
		private static void UpdateConnections( ref tGS_COMandFieldbusBI raw, GlobalSetupsConnections connections )
		{
			raw.InfoOptBits = connections.InfoOptBits;
			UpdateConnection( ref raw.COMsetup_BusModule, connections.COM0 );
			UpdateConnection( ref raw.COMsetup_SerialOutput, connections.COM1 );
			UpdateConnection( ref raw.COMsetup_Debug, connections.Debug );
			raw.BusModuleMode.AsIntXX = connections.FieldbusMode_ENUM;
			raw.DeviceAddress = connections.DeviceAddress;
			raw.BusIP4Port = connections.BusPort;
			// Address and gateway are written byte by byte into the existing raw arrays, while the
			// network mask and the ports are copied as single values.
			UpdateIP4( ref raw.IP4Address, connections.IP4Adress );
			UpdateIP4( ref raw.IP4Gateway, connections.IP4Gateway );
			raw.IP4NetworkMask = connections.IP4NetworkMask;
			raw.IP4Port = connections.IP4Port;

			raw.BacNetDeviceInstance = connections.BacNetDeviceInstace;
			raw.BacNetMaxMaster = connections.BacNetMaxMaster;
			raw.BacNetMaxInfoFrames = connections.BacNetMaxInfoFrames;
			// The HART write protection and FF simulation flags go to fields named only
			// WriteProtectionEnabled and SimulationModeEnabled. GetConnections reads them back
			// from those same fields.
			raw.WriteProtectionEnabled = BoolToBool8( connections.isHARTWriteProtection );
			raw.SimulationModeEnabled = BoolToBool8( connections.isFFsimulationMode );
		}

		/// <summary>
		/// The enum values are narrowed with explicit ushort casts into the 16-bit union view.
		/// GetConnection reads the same AsInt16XX view back.
		/// </summary>
		private static void UpdateConnection( ref tCOMsetupBI raw, Connection connection )
		{
			raw.Baudrate.Union1.AsInt16XX = (ushort)connection.Baudrate_ENUM;
			raw.DataBits.Union1.AsInt16XX = (ushort)connection.Databits_ENUM;
			raw.StopBits.Union1.AsInt16XX = (ushort)connection.Stopbits_ENUM;
			raw.Parity.Union1.AsInt16XX = (ushort)connection.Parity_ENUM;
		}
			
		/// <summary>
		/// Writes into the array already in the raw structure instead of replacing it. The array
		/// must hold at least four elements, or indexing throws IndexOutOfRangeException. Parts _0_
		/// to _3_ go to indices 0 to 3 in order.
		/// </summary>
		private static void UpdateIP4( ref byte[] raw, IP4 ip4 )
		{
			raw[ 0 ] = ip4._0_;
			raw[ 1 ] = ip4._1_;
			raw[ 2 ] = ip4._2_;
			raw[ 3 ] = ip4._3_;
		}

		/// <summary>
		/// Writes the three norm-condition pairs, then the mode flags, then the protection code.
		/// Each flag passes through BoolToBool8, and GetMainModes decodes it with Bool8ToBool.
		/// </summary>
		private static void UpdateMainModes( ref tGS_MainDeviceModeBI raw, GlobalSetupsMainModes globalSetupsMainModes )
		{
			UpdateNormConditions( ref raw.NormConditionsGas, globalSetupsMainModes.GasNormConditions );
			UpdateNormConditions( ref raw.NormConditionsHPI, globalSetupsMainModes.HpiNormConditions );
			UpdateNormConditions( ref raw.NormConditionsAnalytics, globalSetupsMainModes.AnalyticsNormConditions );
			raw.AskForBMSWaitEnabled = BoolToBool8( globalSetupsMainModes.isDelayedMeasureEnab );
			raw.AutoLightOffEnabled = BoolToBool8( globalSetupsMainModes.isAutoLightOffEnab );
			raw.ConcentrationMeasEnabled = BoolToBool8( globalSetupsMainModes.isKNZmeasEnab );
			raw.CurrentLoopsActiveEnabled = BoolToBool8( globalSetupsMainModes.isCurrentLoopsActive );
			raw.FastFoodEnabled = BoolToBool8( globalSetupsMainModes.isFastFoodMeasEnab );
			raw.FlowDirectionModeEnabled = BoolToBool8( globalSetupsMainModes.isFlowDirModeEnab );
			raw.GasMeasureEnabled = BoolToBool8( globalSetupsMainModes.isGASmeasEnab );
			raw.HPIMeasureEnabled = BoolToBool8( globalSetupsMainModes.isHPImeasEnab );
			raw.MeasureOnPowerOnEnabled = BoolToBool8( globalSetupsMainModes.isMeasureOnPowerOnEnab );
			raw.PigDetectionEnabled = BoolToBool8( globalSetupsMainModes.isPIGdetectionEnab );
			// Copies the code string into the fixed raw character array via StringToAnsiArray.
			// GetMainModes turns it back into a string with ArrayToString.
			StringToAnsiArray( globalSetupsMainModes.ProgramProtectionCode, ref raw.ProgProtectCode );
			raw.ProgProtectEnabled = BoolToBool8( globalSetupsMainModes.isProgramProtection );
			raw.WaveInjectorEnabled = BoolToBool8( globalSetupsMainModes.isWIJEnab );
		}

		/// <summary>
		/// Narrows both values to float. GetNormConditions widens them again, so a value that float
		/// cannot represent exactly comes back slightly different after a round trip.
		/// </summary>
		private static void UpdateNormConditions( ref tNormConditionsBI raw, StdNormConditions stdNormConditions )
		{
			raw.Pressure = (float)stdNormConditions.NormPressure;
			raw.Temperature = (float)stdNormConditions.NormTemperature;
		}



		/// <summary>
		/// Intentionally empty in effect: the raw diameter-limit group keeps its loaded bytes, and
		/// GetDiameterLimits returns an empty group. This group is therefore never exchanged with
		/// GlobalSetups.
		/// </summary>
		private static void UpdateDiameterLimits( ref tGS_DiameterLimitsBI raw, GlobalSetupsDiameterLimits globalSetupsDiameterLimits )
		{
		}

		/// <summary>
		/// Usage bytes are cast straight to tEnumUsage with no range check, and GetFlowAndCalc
		/// casts them back to byte. SmartDamping_usage is stored in SwiftDampingEnabled.
		/// </summary>
		private static void UpdateFlowAndCalc( ref tGS_FlowAndCalculationBI raw, GlobalSetupsFlowAndCalc globalSetupsFlowAndCalc )
		{
			raw.MultiPointCalibrationEnabled = (tEnumUsage)globalSetupsFlowAndCalc.MultiPointCalib_usage;
			raw.SwiftDampingEnabled = (tEnumUsage)globalSetupsFlowAndCalc.SmartDamping_usage;
			raw.DynamicDampingEnabled = (tEnumUsage)globalSetupsFlowAndCalc.DynamicDamping_usage;
			raw.AlphaCorrectionEnabled = (tEnumUsage)globalSetupsFlowAndCalc.AlphaCorrection_usage;
			raw.AlphaCorrWithWedgeTempEnabled = (tEnumUsage)globalSetupsFlowAndCalc.AlphaCorrWithWT_usage;
		}

		/// <summary>
		/// Copies the usage bytes and the DSP counters as they stand. StayOnChannel is written as
		/// given, so a 1 that GetDspMeasure produced from a stored 0 is saved as 1.
		/// </summary>
		private static void UpdateDspMeasure( ref tGS_DSPbitsUndSetupsBI raw, GlobalSetupsDspMeasure globalSetupsDspMeasure )
		{
			raw.DspHWCheckEnabled = (tEnumUsage)globalSetupsDspMeasure.HWCheck_usage;
			raw.SmallPipePerLambdaEnabled = (tEnumUsage)globalSetupsDspMeasure.SmallPipePerLambda_usage;
			raw.KVRPipeCorrEnabled = (tEnumUsage)globalSetupsDspMeasure.KVR_usage;
			raw.LambWaveAdvancedEnabled = (tEnumUsage)globalSetupsDspMeasure.LambWaveAdvance_usage;
			raw.LambWaveZweiPunktNullEnabled = (tEnumUsage)globalSetupsDspMeasure.LambWave2_usage;
			raw.DSPMeasureNumberPerChannel = globalSetupsDspMeasure.StayOnChannel;
			raw.DSPHideReboot = globalSetupsDspMeasure.CareBoot;
			raw.FastFoodAdaptionInterval = globalSetupsDspMeasure.FastFoodAdaption;
			var rawDtOffsets   = raw.dtOffset_ps;
			var dtOffsetData = globalSetupsDspMeasure.dtOffset;
			// Offsets are matched by position only; the channel IDs in dtOffsetData are ignored.
			// Example: 8 raw slots and 3 settings entries write slots 0 to 2 and leave slots 3 to
			// 7 unchanged. Extra settings entries beyond the raw slot count are dropped.
			var n = Math.Min(rawDtOffsets.Count( ), dtOffsetData.Count( )); 
			for ( int i = 0; i < n; i++ )
			{
				rawDtOffsets[ i ]     = dtOffsetData[i].Offset_ps;
			}
		}



		/// <summary>
		/// A direct copy of precision, timeout and the display and behaviour flags, with each bool
		/// encoded by BoolToBool8.
		/// </summary>
		private static void UpdateTotalizer( ref tGS_TotalizerBI raw, GlobalSetupsTotalizer globalSetupsTotalizer )
		{
			raw.TotalizedPrecision = globalSetupsTotalizer.Precision;
			raw.TotalizerIncrementTimeout = globalSetupsTotalizer.IncrementTimeout;
			raw.RecallTotalizingsEnabled = BoolToBool8( globalSetupsTotalizer.IsRecallEnab );
			raw.WrapTotalizingsEnabled = BoolToBool8( globalSetupsTotalizer.isWrapEnab );
			raw.VolumeAndHeatTotalizingEnabled = BoolToBool8( globalSetupsTotalizer.isVolumeAndThermalEnab );
			raw.ClearTotalsBy3xCEnabled = BoolToBool8( globalSetupsTotalizer.isResetBy3xKeyClearEnab );
			raw.ShowQuantityDiffEnabled = BoolToBool8( globalSetupsTotalizer.isShowDifferenceEnab );
			raw.ShowTotalsOnLowerScrollLineEnabled = BoolToBool8( globalSetupsTotalizer.isShowOnLowerLineEnab );
			raw.AutoToggleTotalizerEnabled = BoolToBool8( globalSetupsTotalizer.isAutoToggleEnab );
		}

		/// <summary>
		/// Language and both toggle intervals are copied as they stand. GetEditAndShows reads the
		/// same fields back and also sets the Specified flags.
		/// </summary>
		private static void UpdateEditAndShows( ref tGS_EditAndShowsBI raw, GlobalSetupsEditAndShows globalSetupsEditAndShows )
		{
			raw.Language = globalSetupsEditAndShows.LanguageID;
			raw.DisplayBTUToggleInterval = globalSetupsEditAndShows.BTUDisplayToggelInterval;
			raw.DisplayChannelToggleInterval = globalSetupsEditAndShows.DisplayChannelToggelInterval;
			raw.KeepDisplayValueMeasEnabled = BoolToBool8( globalSetupsEditAndShows.isKeepDisplayValueMeasureEnab );
			raw.CircumferenceInputEnabled = BoolToBool8( globalSetupsEditAndShows.isEditCircumferenceEnab );
			raw.EditCoatingEnabled = BoolToBool8( globalSetupsEditAndShows.isEditCoating );
			raw.EditLining2Enabled = BoolToBool8( globalSetupsEditAndShows.isEditLining2 );
			raw.AskForPt100CorrEnabled = BoolToBool8( globalSetupsEditAndShows.isPt100Pt1000CorrectionEnabled );
			raw.AskForTime2ErrorEnabled = BoolToBool8( globalSetupsEditAndShows.isEditProcErrorDelayEnab );
			raw.ShowFluidSoundSpeedCompareEnabled = BoolToBool8( globalSetupsEditAndShows.isCompareSoundspeedEnab );
			raw.HoldSensorDistanceEnabled = BoolToBool8( globalSetupsEditAndShows.isRemeberTransducerDistanceEnab );
			raw.MeasPointNameEditorAsTextEnabled = BoolToBool8( globalSetupsEditAndShows.isFullTextEditEnab );
			raw.NaturalGasUserEnabled = BoolToBool8( globalSetupsEditAndShows.isNaturalGasUserEnab );
		}

		/// <summary>
		/// Fills the serial/logger group and the DSP snapshot group from one settings object,
		/// because GetSerialAndLogger builds that object from both groups. The DSP group's
		/// InfoOptBits is read by GetSerialAndLogger but not written here.
		/// </summary>
		private static void UpdateSerialAndLogger( ref tGS_SerialAndLoggerBI raw, ref tGS_DSPSnapsBI rawDsp, GlobalSetupsSerialAndLogger serialAndLogger )
		{
            raw.InfoOptBits = serialAndLogger.InfoOptBits;
			raw.SerialKillSpaces = BoolToBool8( serialAndLogger.Formats.isKillSpaces );
			raw.SerialCommaAsDecimalPoint = BoolToBool8( serialAndLogger.Formats.isCommataAsDecimalPoint );
			raw.SerialTabAsSeparator = BoolToBool8( serialAndLogger.Formats.isTabAsSeparator );
			raw.SerialSendDateTimeEnabled = BoolToBool8( serialAndLogger.Formats.isSendDateTime );
			raw.SendOfflineToRS485Enabled = BoolToBool8( serialAndLogger.isSendOfflineToRS485 );
			raw.StorageBeepEnabled = BoolToBool8( serialAndLogger.isStorageBeepEnab );
			raw.LoggerAsRingBufferEnabled = BoolToBool8( serialAndLogger.isLoggerAsRingBufferEnab );
			raw.StoreKeilTempEnabled = BoolToBool8( serialAndLogger.isStoreKeilTempEnab );
			raw.AverageStoringEnabled = BoolToBool8( serialAndLogger.isAverageStoringEnab );
			raw.StoreDiagnosticsEnabled = BoolToBool8( serialAndLogger.isStoreDiagnosticsEnab );
			raw.StorePlusAndMinusQuantityEnabled = BoolToBool8( serialAndLogger.isStoreBothTotalsEnab );
			// The storage rates and the pre- and post-trigger buffering times are narrowed to
			// float, the type GetSerialAndLogger reads them back from.
			raw.StorageRate = (float)serialAndLogger.StorageRate;
			raw.StorageRateFastFood = (float)serialAndLogger.FastFoodStorageRate;
			raw.StorageRateTriggerNotActive = (float)serialAndLogger.TriggerNotActiveStorageRate;
			// The sync-start channel string is packed into one byte by ChannelStringToByte, and
			// the minutes are narrowed with a byte cast.
			raw.SyncLoggerStart.ChanID = ChannelStringToByte( serialAndLogger.SyncLoggerStart_ChannelId );
			raw.SyncLoggerStart.ModeMinutes = (byte)serialAndLogger.SyncLoggerStart_min;
			StringToAnsiArray( serialAndLogger.SyncLoggerStart_TriggerSource, ref raw.SyncLoggerStart.TriggerSource );
			raw.LoggerBufferingTimePostTrigger = (float)serialAndLogger.LoggerBufferingTimePostTrigger;
			raw.LoggerBufferingTimePreTrigger = (float)serialAndLogger.LoggerBufferingTimePreTrigger;
			// The four after-trigger settings are cast straight to their enum types without
			// validation. GetSerialAndLogger casts them back to byte.
			raw.AfterTriggeredSendVia = (tLoggerAfterTriggeredSendVia)serialAndLogger.SendAfterTriggerMode;
			raw.AfterTriggeredSendProtocol = (tLoggerAfterTriggeredSendProtocol)serialAndLogger.SendAfterTriggerProtocol;
			raw.AfterTriggeredDataContent = (tLoggerAfterTriggeredDataContent)serialAndLogger.SendAfterTriggerContent;
			raw.AfterTriggeredDataFormat = (tLoggerAfterTriggeredDataFormat)serialAndLogger.SendAfterTriggerFormat;
			// The loop length comes from the settings array, not from the raw array. If the
			// settings hold more entries than raw.StorageOptions, indexing past the raw array
			// throws. Raw slots beyond the settings count are cleared to empty slots.
			for ( int i = 0; i < serialAndLogger.StorageOptions.Count( ); i++ )
			{
				raw.StorageOptions[ i ] = new tChanStorageOptions
											{
												ChanID = ChannelStringToByte( serialAndLogger.StorageOptions[ i ].ID ),
												DoLogg = BoolToBool8( serialAndLogger.StorageOptions[ i ].isLogging ),
												DoSerialOut = BoolToBool8( serialAndLogger.StorageOptions[ i ].isSerialOut ),
												Options = serialAndLogger.StorageOptions[ i ].Options
											};
			}
			// Resets every raw slot past the last settings entry to a new tChanStorageOptions, so
			// no loaded channel is left behind in those slots.
			for ( int i = serialAndLogger.StorageOptions.Count( ); i < raw.StorageOptions.Count( ); i++ )
			{
				raw.StorageOptions[ i ] = new tChanStorageOptions( );
			}

			rawDsp.SnapsEnabled = BoolToBool8( serialAndLogger.DspSnaps.isEnabled );
			rawDsp.SnapsMemoryAsRingBuffer = BoolToBool8( serialAndLogger.DspSnaps.isMemoryAsRingBuffer );
			// The current SnapsModes value is passed in along with the flag and bit 1 or 2. This
			// lets the two snapshot modes share one byte, and GetSerialAndLogger reads them back
			// with masks 1u and 2u.
			rawDsp.SnapsModes = BoolToBool8( rawDsp.SnapsModes, serialAndLogger.DspSnaps.isSnapOnError, 1 );
			rawDsp.SnapsModes = BoolToBool8( rawDsp.SnapsModes, serialAndLogger.DspSnaps.isSnapOnR1active, 2 );
		}

		/// <summary>
		/// Empty: the raw 6108 group keeps its loaded bytes, and GetSetups6108 returns an empty
		/// group.
		/// </summary>
		private static void UpdateSetups6108( ref tGS_GST6108SetupsBI raw, GlobalSetupsSetups6108 globalSetupsSetups6108 )
		{
		}

		/// <summary>
		/// Writes through the AsEnum view after a cast, while GetChannelPipeConfig reads the
		/// AsIntXX view of the same field.
		/// </summary>
		private static void UpdateChannelPipeConfig( ref tGS_ChannelPipeConfigBI raw, GlobalSetupsChannelPipeConfig channelPipeConfig )
		{
            raw.InfoOptBits = channelPipeConfig.InfoOptBits;
			raw.Config.AsEnum = (ChannelPipeConfig_t)channelPipeConfig.Config_ENUM;
		}

		private static void UpdateV25Legacy( ref tBI_DeviceSetup raw, GlobalSetupsV25Settings settings )
		{
			// Only the five flags exposed as settings are written. The other bits and the
			// storage-rate words at offsets 4 to 15 are read by GetV25Settings but never written
			// here. The flag word starts from the loaded value, so those other bits keep their
			// stored state in the first four bytes of V25Legacy.
			uint flag = BitConverter.ToUInt32( raw.V25Legacy, 0 );

			// Each call updates one masked bit of flag. The first four bytes of V25Legacy must
			// already hold the loaded flag word.
			flag = BoolToBool32( flag, settings.HpiAlwaysDetectFluid, V25Mask.ShiftHpiAlwaysDetectFluid );
			flag = BoolToBool32( flag, settings.SteamInInlet, V25Mask.ShiftSteamInInlet );
			flag = BoolToBool32( flag, settings.DynamicDamping, V25Mask.ShiftDynamicDamping );
			flag = BoolToBool32( flag, settings.VeryLowFlow, V25Mask.ShiftVeryLowFlow );
			flag = BoolToBool32( flag, settings.TransitTimeStatistics, V25Mask.ShiftTransTimeStats );

			// BitConverter.GetBytes and the ToUInt32 call above use the same machine byte order.
			// The four bytes therefore go back in the layout they were read from.
			var flagBytes = BitConverter.GetBytes( flag );

			flagBytes.CopyTo( raw.V25Legacy, 0 );
		}



		/// <summary>
		/// Eleven single-bit masks, 0x01 through 0x400. GetV25Settings reads all of them;
		/// UpdateV25Legacy writes only the first five.
		/// </summary>
		private static class V25Mask
		{
			public const int ShiftHpiAlwaysDetectFluid        = 0x01;
			public const int ShiftSteamInInlet                = 0x02;
			public const int ShiftDynamicDamping              = 0x04;
			public const int ShiftVeryLowFlow                 = 0x08;
			public const int ShiftTransTimeStats              = 0x10;
			public const int KeilTempAsFluidTemp              = 0x20;
			public const int KNZWithoutMeasuredTemp           = 0x40;
			public const int IsLambWaveZweiNull               = 0x80;
			public const int ErrAnyMxMiscWasSetToZero         = 0x100;
			public const int DifferentChannelStorageRates     = 0x200;
			public const int BtuMeterMode                     = 0x400;
		}

		#endregion individual group adaption



		/// <summary>
		/// The only instance getter: it reads m_DeviceSetup directly instead of taking a raw group
		/// by ref, and maps each AsIntXX view to its *_ENUM property.
		/// </summary>
		private GlobalSetupsUnits GetUnits( )
		{
			var g = m_DeviceSetup.GlobalUnitsBI;
			var units = new GlobalSetupsUnits
						{
							InfoOptBits = g.InfoOptBits,
							VolumeFlowUnitPrefix_ENUM = g.NormStdModePrefix.AsIntXX,
							UnitTemperature_ENUM = g.UnitTemperature.AsIntXX,
							UnitPressure_ENUM = g.UnitPressure.AsIntXX,
							UnitLength_ENUM = g.UnitLength.AsIntXX,
							UnitSoundspeed_ENUM = g.UnitSoundSpeed.AsIntXX,
							UnitDensity_ENUM = g.UnitDensity.AsIntXX,
							UnitViscosityKIN_ENUM = g.UnitViscosityKIN.AsIntXX,
							UnitViscosityDYN_ENUM = g.UnitViscosityDYN.AsIntXX,
							UnitDamping_ENUM = g.UnitDamping.AsIntXX,
							UnitConductance_ENUM = g.UnitConductance.AsIntXX
						};
			return units;
		}

		/// <summary>
		/// The *Specified flags are set to true so the optional values count as present in the
		/// transfer object. Without them, a consumer that checks these flags could treat the port
		/// and fieldbus mode as unset.
		/// </summary>
		private static GlobalSetupsConnections GetConnections( ref tGS_COMandFieldbusBI raw )
		{
			var data = new GlobalSetupsConnections( );
			data.InfoOptBits = raw.InfoOptBits;
			data.COM0 = GetConnection( ref raw.COMsetup_BusModule );
			data.COM1 = GetConnection( ref raw.COMsetup_SerialOutput );
			data.Debug = GetConnection( ref raw.COMsetup_Debug );
			data.FieldbusMode_ENUM = raw.BusModuleMode.AsIntXX;
			data.FieldbusMode_ENUMSpecified = true;
			data.DeviceAddress = raw.DeviceAddress;
			data.BusPort = raw.BusIP4Port;
			data.BusPortSpecified = true;
			data.IP4Adress = GetIP4( ref raw.IP4Address );
			data.IP4Gateway = GetIP4( ref raw.IP4Gateway );
			data.IP4NetworkMask = raw.IP4NetworkMask;
			data.IP4Port = raw.IP4Port;
			data.IP4PortSpecified = true;
			// Read from the InfoOptBits just copied into data, using 4u. UpdateConnections has no
			// DHCP field to write, so the flag travels only inside InfoOptBits.
			data.IP_UseDHCP = Bool32ToBool( data.InfoOptBits, 4u );
			data.IP_UseDHCPSpecified = true;
			data.BacNetDeviceInstace = raw.BacNetDeviceInstance;
			data.BacNetMaxMaster = raw.BacNetMaxMaster;
			data.BacNetMaxInfoFrames = raw.BacNetMaxInfoFrames;
			data.isHARTWriteProtection = Bool8ToBool( raw.WriteProtectionEnabled );
			data.isFFsimulationMode = Bool8ToBool( raw.SimulationModeEnabled );
			return data;
		}

		/// <summary>
		/// Reads the same 16-bit union views that UpdateConnection writes.
		/// </summary>
		private static Connection GetConnection( ref tCOMsetupBI raw )
		{
			var data = new Connection
						{
							Baudrate_ENUM = raw.Baudrate.Union1.AsInt16XX,
							Databits_ENUM = raw.DataBits.Union1.AsInt16XX,
							Stopbits_ENUM = raw.StopBits.Union1.AsInt16XX,
							Parity_ENUM = raw.Parity.Union1.AsInt16XX
						};
			return data;
		}

		/// <summary>
		/// Returns a new IP4 built from indices 0 to 3; the raw array must hold at least four
		/// bytes.
		/// </summary>
		private static IP4 GetIP4( ref byte[] raw )
		{
			var ip4 = new IP4
						{
							_0_ = raw[ 0 ],
							_1_ = raw[ 1 ],
							_2_ = raw[ 2 ],
							_3_ = raw[ 3 ]
						};
			return ip4;
		}

		/// <summary>
		/// Decodes the flags with Bool8ToBool and the protection code with ArrayToString, the
		/// inverses of the encoders used in UpdateMainModes.
		/// </summary>
		private static GlobalSetupsMainModes GetMainModes( ref tGS_MainDeviceModeBI raw )
		{
			var data = new GlobalSetupsMainModes
						{
							GasNormConditions = GetNormConditions( raw.NormConditionsGas ),
							HpiNormConditions = GetNormConditions( raw.NormConditionsHPI ),
							AnalyticsNormConditions = GetNormConditions( raw.NormConditionsAnalytics ),
							ProgramProtectionCode = ArrayToString( raw.ProgProtectCode ),

							isAutoLightOffEnab = Bool8ToBool( raw.AutoLightOffEnabled ),
							isCurrentLoopsActive = Bool8ToBool( raw.CurrentLoopsActiveEnabled ),
							isDelayedMeasureEnab = Bool8ToBool( raw.AskForBMSWaitEnabled ),
							isFastFoodMeasEnab = Bool8ToBool( raw.FastFoodEnabled ),
							isFlowDirModeEnab = Bool8ToBool( raw.FlowDirectionModeEnabled ),
							isGASmeasEnab = Bool8ToBool( raw.GasMeasureEnabled ),
							isHPImeasEnab = Bool8ToBool( raw.HPIMeasureEnabled ),
							isKNZmeasEnab = Bool8ToBool( raw.ConcentrationMeasEnabled ),
							isMeasureOnPowerOnEnab = Bool8ToBool( raw.MeasureOnPowerOnEnabled ),
							isPIGdetectionEnab = Bool8ToBool( raw.PigDetectionEnabled ),
							isProgramProtection = Bool8ToBool( raw.ProgProtectEnabled ),
							isWIJEnab = Bool8ToBool( raw.WaveInjectorEnabled )
						};
			return data;
		}

		/// <summary>
		/// Widens the stored floats back into the transfer object's values; precision already lost
		/// on the write side is not recovered.
		/// </summary>
		private static StdNormConditions GetNormConditions( tNormConditionsBI normConditions )
		{
			var data = new StdNormConditions( )
						{
							NormPressure = normConditions.Pressure,
							NormTemperature = normConditions.Temperature
						};
			return data;
		}

		/// <summary>
		/// Returns a new, empty group, since no raw diameter-limit fields are read.
		/// </summary>
		private static GlobalSetupsDiameterLimits GetDiameterLimits( )
		{
			var data = new GlobalSetupsDiameterLimits( );
			return data;
		}

		/// <summary>
		/// Casts each tEnumUsage back to byte, the inverse of the casts in UpdateFlowAndCalc.
		/// </summary>
		private static GlobalSetupsFlowAndCalc GetFlowAndCalc( ref tGS_FlowAndCalculationBI raw )
		{
			var data = new GlobalSetupsFlowAndCalc
						{
							MultiPointCalib_usage = (byte)raw.MultiPointCalibrationEnabled,
							SmartDamping_usage = (byte)raw.SwiftDampingEnabled,
							DynamicDamping_usage = (byte)raw.DynamicDampingEnabled,
							AlphaCorrection_usage = (byte)raw.AlphaCorrectionEnabled,
							AlphaCorrWithWT_usage = (byte)raw.AlphaCorrWithWedgeTempEnabled
						};

			return data;
		}

		/// <summary>
		/// Normalizes StayOnChannel and builds one offset entry per physical channel, limited by
		/// the raw slot count.
		/// </summary>
		private static GlobalSetupsDspMeasure GetDspMeasure( ref tGS_DSPbitsUndSetupsBI raw )
		{
			var data = new GlobalSetupsDspMeasure
						{
							HWCheck_usage = (byte)raw.DspHWCheckEnabled,
							SmallPipePerLambda_usage = (byte)raw.SmallPipePerLambdaEnabled,
							KVR_usage = (byte)raw.KVRPipeCorrEnabled,
							LambWaveAdvance_usage = (byte)raw.LambWaveAdvancedEnabled,
							LambWave2_usage = (byte)raw.LambWaveZweiPunktNullEnabled,
							StayOnChannel = raw.DSPMeasureNumberPerChannel,
							CareBoot = raw.DSPHideReboot,
							FastFoodAdaption = raw.FastFoodAdaptionInterval,
							FastFoodAdaptionSpecified = true
						};
			// A stored 0 is reported as 1, so the reported count is never 0. Saving through Update
			// then stores 1 in place of the original 0.
			if ( data.StayOnChannel == 0 )
			{
				data.StayOnChannel = 1;
			}
			var rawDtOffsets   = raw.dtOffset_ps;
			// Channel IDs are attached by position from Channels.PhysicalChannels. Example: with 8
			// raw slots and 6 physical channels, 6 entries are returned and raw slots 6 and 7 are
			// not exposed.
			var channelIDs   = Channels.PhysicalChannels;
			var n = Math.Min(rawDtOffsets.Count( ), channelIDs.Count(  )); 

			data.dtOffset = new GlobalSetupsDspMeasureChannel[ n ];
			for ( int i = 0; i < n; i++ )
			{
				data.dtOffset[ i ] = new GlobalSetupsDspMeasureChannel( );
				data.dtOffset[ i ].ID = channelIDs[ i ];
				data.dtOffset[ i ].Offset_ps = rawDtOffsets[ i ];
			}
			return data;
		}

		/// <summary>
		/// Copies the totalizer fields and sets isShowOnLowerLineEnabSpecified so that flag counts
		/// as present.
		/// </summary>
		private static GlobalSetupsTotalizer GetTotalizer( ref tGS_TotalizerBI raw )
		{
			var data = new GlobalSetupsTotalizer
						{
							Precision = raw.TotalizedPrecision,
							IncrementTimeout = raw.TotalizerIncrementTimeout,
							IsRecallEnab = Bool8ToBool( raw.RecallTotalizingsEnabled ),
							isWrapEnab   = Bool8ToBool( raw.WrapTotalizingsEnabled ),
							isVolumeAndThermalEnab = Bool8ToBool( raw.VolumeAndHeatTotalizingEnabled ),
							isResetBy3xKeyClearEnab = Bool8ToBool( raw.ClearTotalsBy3xCEnabled ),
							isShowDifferenceEnab = Bool8ToBool( raw.ShowQuantityDiffEnabled ),
							isShowOnLowerLineEnab = Bool8ToBool( raw.ShowTotalsOnLowerScrollLineEnabled ),
							isShowOnLowerLineEnabSpecified = true,
							isAutoToggleEnab = Bool8ToBool( raw.AutoToggleTotalizerEnabled )
						};
			return data;
		}

		/// <summary>
		/// Copies the fields and marks the three optional flags and the BTU interval as specified.
		/// </summary>
		private static GlobalSetupsEditAndShows GetEditAndShows( ref tGS_EditAndShowsBI raw )
		{
			var data = new GlobalSetupsEditAndShows
						{
							LanguageID = raw.Language,
							DisplayChannelToggelInterval = raw.DisplayChannelToggleInterval,
							BTUDisplayToggelInterval = raw.DisplayBTUToggleInterval,
							BTUDisplayToggelIntervalSpecified = true,
							isKeepDisplayValueMeasureEnab = Bool8ToBool( raw.KeepDisplayValueMeasEnabled ),
							isEditCircumferenceEnab = Bool8ToBool( raw.CircumferenceInputEnabled ),
							isEditCoating = Bool8ToBool( raw.EditCoatingEnabled ),
							isEditCoatingSpecified = true,
							isEditLining2 = Bool8ToBool( raw.EditLining2Enabled ),
							isEditLining2Specified = true,
							isCompareSoundspeedEnab = Bool8ToBool( raw.ShowFluidSoundSpeedCompareEnabled ),
							isNaturalGasUserEnab = Bool8ToBool( raw.NaturalGasUserEnabled ),
							isPt100Pt1000CorrectionEnabled = Bool8ToBool( raw.AskForPt100CorrEnabled ),
							isPt100Pt1000CorrectionEnabledSpecified = true,
							isEditProcErrorDelayEnab = Bool8ToBool( raw.AskForTime2ErrorEnabled ),
							isRemeberTransducerDistanceEnab = Bool8ToBool( raw.HoldSensorDistanceEnabled ),
							isFullTextEditEnab = Bool8ToBool( raw.MeasPointNameEditorAsTextEnabled )
						};
			return data;
		}

		/// <summary>
		/// Combines the serial/logger group and the DSP snapshot group into one settings object,
		/// the shape UpdateSerialAndLogger splits apart again.
		/// </summary>
		private static GlobalSetupsSerialAndLogger GetSerialAndLogger( ref tGS_SerialAndLoggerBI raw, ref tGS_DSPSnapsBI rawDsp )
		{
			var data = new GlobalSetupsSerialAndLogger
						{
                            InfoOptBits = raw.InfoOptBits,
							Formats = new GlobalSetupsSerialAndLoggerFormats
										{
											isKillSpaces = Bool8ToBool( raw.SerialKillSpaces ),
											isCommataAsDecimalPoint = Bool8ToBool( raw.SerialCommaAsDecimalPoint ),
											isTabAsSeparator = Bool8ToBool( raw.SerialTabAsSeparator ),
											isSendDateTime = Bool8ToBool( raw.SerialSendDateTimeEnabled ),
											isSendDateTimeSpecified = true
										},
							DspSnaps = new GlobalSetupsSerialAndLoggerDspSnaps
										{
                                            InfoOptBits = rawDsp.InfoOptBits,
											isEnabled = Bool8ToBool( rawDsp.SnapsEnabled ),
											isMemoryAsRingBuffer = Bool8ToBool( rawDsp.SnapsMemoryAsRingBuffer ),
											isSnapOnError = Bool8ToBool( rawDsp.SnapsModes, 1u ),
											isSnapOnR1active = Bool8ToBool( rawDsp.SnapsModes, 2u )
										},
							isSendOfflineToRS485 = Bool8ToBool( raw.SendOfflineToRS485Enabled ),
							isStorageBeepEnab = Bool8ToBool( raw.StorageBeepEnabled ),
							isLoggerAsRingBufferEnab = Bool8ToBool( raw.LoggerAsRingBufferEnabled ),
							isStoreKeilTempEnab = Bool8ToBool( raw.StoreKeilTempEnabled ),
							isAverageStoringEnab = Bool8ToBool( raw.AverageStoringEnabled ),
							isStoreDiagnosticsEnab = Bool8ToBool( raw.StoreDiagnosticsEnabled ),
							isStoreBothTotalsEnab = Bool8ToBool( raw.StorePlusAndMinusQuantityEnabled ),
							SendAfterTriggerMode = (byte)raw.AfterTriggeredSendVia,
							SendAfterTriggerProtocol = (byte)raw.AfterTriggeredSendProtocol,
							SendAfterTriggerContent = (byte)raw.AfterTriggeredDataContent,
							SendAfterTriggerFormat = (byte)raw.AfterTriggeredDataFormat,
							StorageRate = raw.StorageRate,
							FastFoodStorageRate = raw.StorageRateFastFood,
							TriggerNotActiveStorageRate = raw.StorageRateTriggerNotActive,
							SyncLoggerStart_min = raw.SyncLoggerStart.ModeMinutes,
							SyncLoggerStart_ChannelId = ChannelByteToString( raw.SyncLoggerStart.ChanID ),
							SyncLoggerStart_TriggerSource = ArrayToString( raw.SyncLoggerStart.TriggerSource ),
							LoggerBufferingTimePreTrigger = raw.LoggerBufferingTimePreTrigger,
							LoggerBufferingTimePostTrigger = raw.LoggerBufferingTimePostTrigger
						};
			// Only slots with a nonzero channel ID are returned, so the list is compacted.
			// Example: raw IDs [3, 0, 5] give two entries. Update then writes them into slots 0
			// and 1 and resets slot 2, so channel 5 moves from slot 2 to slot 1.
			var storageOptions = new List<GlobalSetupsSerialAndLoggerChannel>();
			for ( int i = 0; i < raw.StorageOptions.Count( ); i++ )
			{
				var o = raw.StorageOptions[ i ];
				if ( o.ChanID == 0 ) continue;
				var newStorageOption = new GlobalSetupsSerialAndLoggerChannel
										{
											ID = ChannelByteToString( o.ChanID ),
											isLogging = Bool8ToBool( o.DoLogg ),
											isSerialOut = Bool8ToBool( o.DoSerialOut ),
											Options = o.Options
										};
				storageOptions.Add( newStorageOption );
			}
			data.StorageOptions = storageOptions.ToArray();

			return data;
		}

		/// <summary>
		/// Returns a new, empty group, since no raw 6108 fields are read.
		/// </summary>
		private static GlobalSetupsSetups6108 GetSetups6108( )
		{
			var data = new GlobalSetupsSetups6108
						{
						};
			return data;
		}

		/// <summary>
		/// Reads Config through AsIntXX, while UpdateChannelPipeConfig writes it through AsEnum.
		/// </summary>
		private static GlobalSetupsChannelPipeConfig GetChannelPipeConfig( ref tGS_ChannelPipeConfigBI raw )
		{
			var data = new GlobalSetupsChannelPipeConfig
						{
							InfoOptBits = raw.InfoOptBits,
							Config_ENUM = raw.Config.AsIntXX
						};
			return data;
		}

		/// <summary>
		/// The array layout is one 32-bit flag word at offset 0, followed by six 16-bit storage
		/// rates at offsets 4 to 14. The array must hold at least 16 bytes, or BitConverter throws.
		/// </summary>
		private static GlobalSetupsV25Settings GetV25Settings( ref byte[] v25Legacy )
		{
			var flag = BitConverter.ToUInt32( v25Legacy, 0 );
			var storageRateA = BitConverter.ToUInt16( v25Legacy, 4 );
			var storageRateB = BitConverter.ToUInt16( v25Legacy, 6 );
			var storageRateC = BitConverter.ToUInt16( v25Legacy, 8 );
			var storageRateD = BitConverter.ToUInt16( v25Legacy, 10 );
			var storageRateY = BitConverter.ToUInt16( v25Legacy, 12 );
			var storageRateZ = BitConverter.ToUInt16( v25Legacy, 14 );

			return new GlobalSetupsV25Settings
					{
						HpiAlwaysDetectFluid    = Bool32ToBool( flag, V25Mask.ShiftHpiAlwaysDetectFluid ),
						SteamInInlet            = Bool32ToBool( flag, V25Mask.ShiftSteamInInlet ),
						DynamicDamping          = Bool32ToBool( flag, V25Mask.ShiftDynamicDamping ),
						VeryLowFlow             = Bool32ToBool( flag, V25Mask.ShiftVeryLowFlow ),
						TransitTimeStatistics   = Bool32ToBool( flag, V25Mask.ShiftTransTimeStats ),
						KeilTempAsFluidTemp     = Bool32ToBool( flag, V25Mask.KeilTempAsFluidTemp ),
						KNZWithoutMeasuredTemp  = Bool32ToBool( flag, V25Mask.KNZWithoutMeasuredTemp ),
						IsLambWaveZweiNull      = Bool32ToBool( flag, V25Mask.IsLambWaveZweiNull ),
						ErrAnyMxMiscWasSetToZero = Bool32ToBool( flag, V25Mask.ErrAnyMxMiscWasSetToZero ),
						DifferentChannelStorageRates = Bool32ToBool( flag, V25Mask.DifferentChannelStorageRates ),
						BtuMeterMode              = Bool32ToBool( flag, V25Mask.BtuMeterMode ),
						StorageRateA              = storageRateA,
						StorageRateB              = storageRateB,
						StorageRateC              = storageRateC,
						StorageRateD              = storageRateD,
						StorageRateY              = storageRateY,
						StorageRateZ              = storageRateZ
					};
		}
		#endregion explicit VIEW TransferObject convert

    }
}
