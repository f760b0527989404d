/*
 * Collects compile-time constants: element counts and record sizes, single-bit masks (1, 2, 4, …)
 * that combine with bitwise OR, short text tags, and a few strings that hold C preprocessor text
 * rather than a value. Masks from different groups reuse the same bits, so a mask has meaning only
 * against the field its own group belongs to.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    internal class NativeConstants
    {
        /// <summary>
        /// The value is the text of a C macro that compares a struct size. As a C# string it checks
        /// nothing, so the sizes given further down are not verified by this class.
        /// </summary>
        internal const string CHECKSIZE = "(structname,size) typedef uint8_t  tCheck_##structname[(sizeof(structname)==size) ? 1 : -1];";
        internal const int CALC_CHAN_MAX_INPUTS = 4;
        internal const string __ArmFlxDefinesInterfaceH__ = "";
        internal const string __PARAMS_BOOT_DEFS_H__ = "";
        internal const int CORE_PARAMS_MEM_DESC_RESERVED_BYTES = 3;
        internal const int CORE_PARAMS_STRUCT_RESERVED_BYTES = 202;
        /// <summary>
        /// Block counts are four per memory kind, but five for the revised set.
        /// </summary>
        internal const int CORE_PARAMS_ROM_NUM_BLOCKS = 4;
        internal const int CORE_PARAMS_RAM_NUM_BLOCKS = 4;
        internal const int CORE_PARAMS_SRAM_NUM_BLOCKS = 4;
        internal const int CORE_PARAMS_SERIALFLASH_NUM_BLOCKS = 4;
        internal const int CORE_PARAMS_SDCARD_NUM_BLOCKS = 4;
        internal const int CORE_PARAMS_REVISED_NUM_BLOCKS = 5;
        internal const int CORE_REVISED_DESC_DUE_TO_HARDWARE_DETECTION = 1;
        /// <summary>
        /// MAX_CHANS_NUMBER is the sum of the two counts before it: 4 physical + 2 calculated = 6.
        /// </summary>
        internal const int MAX_PHYS_CHANS_NUMBER = 4;
        internal const int MAX_CALC_CHANS_NUMBER = 2;
        internal const int MAX_CHANS_NUMBER = 6;
        /// <summary>
        /// Holds 17, one more than ArmFlxStringSize.ChannelNameAndTagStringsMeasPointName (16).
        /// </summary>
        internal const int MEAS_POINT_NAME_LENGTH = 17;
        internal const int LTI_COEFFS_NUMBER = 8;
        internal const int DISTURB_SOURCE_DISTANCE_SIZE = 8;
        internal const int CALC_CHAN_CALC_NUMBER = 5;
        internal const int ANALYTICS_CORR_COEFFS_NUMBER = 2;
        internal const int MULTI_FLUID_DESC_MAX_NUMBER = 16;
        /// <summary>
        /// Allowed MPC point counts span 2 through 16 inclusive.
        /// </summary>
        internal const int MPC_POINTS_NUMBER_MIN = 2;
        internal const int MPC_POINTS_NUMBER_MAX = 16;
        internal const int CONFIG_PROM_SIZE = 512;
        /// <summary>
        /// These match the public ArmFlxStringSize entries for RID chars (4), input and output
        /// names (2), sensor serial (16), protect code (6), user name (16) and user unit (6).
        /// </summary>
        internal const int RID_CHARS_NUMBER = 4;
        internal const int NO_OF_COEFFS = 9;
        internal const int IN_OUT_NAME_LENGTH = 2;
        internal const int SENSOR_SN_LENGTH = 16;
        internal const int DATA_LOG_RID_ITEMS_PER_CHANNEL = 63;
        internal const int IN_OUT_TERM_NAME_LENGTH = 4;
        internal const int IN_OUT_TERM_NUMBER = 4;
        internal const int PROG_PROTECT_CODE_LENGTH = 6;
        internal const int INPUT_USER_NAME_LENGTH = 16;
        internal const int INPUT_USER_UNIT_LENGTH = 6;
        /// <summary>
        /// MAX_INPUTS_NUMBER is 4 analog + 8 binary = 12, and DD_MAX_INPUTS_NUMBER repeats that
        /// value.
        /// </summary>
        internal const int MAX_ANALOG_INPUTS_NUMBER = 4;
        internal const int MAX_BINARY_INPUTS_NUMBER = 8;
        internal const int MAX_INPUTS_NUMBER = 12;
        /// <summary>
        /// Four slots with up to four channels each give at most 16 slot channels.
        /// </summary>
        internal const int MAX_PICMOD_SLOTS = 4;
        internal const int MAX_CHAN_PER_SLOT = 4;
        internal const int MAX_OUTPUTS_NUMBER = 16;
        internal const int UBIB_KNZ_UNIT_LENGTH = 9;
        internal const int UBIB_HPI_SLOPE_BATCH_DETECTION_UNIT_LENGTH = 19;
        internal const int UBIB_KNZ_COEFFS_NUMBER = 4;
        /// <summary>
        /// UBIB_KNZ_INPUT_PADS_TOTAL is 8 pads × 2 basic cells = 16. UBIB_KNZ_NUMERIC_CONTROL is
        /// built the same way, 6 × 2 = 12.
        /// </summary>
        internal const int UBIB_KNZ_INPUT_PADS = 8;
        internal const int UBIB_KNZ_BASICCELLS_COUNT = 2;
        internal const int UBIB_KNZ_INPUT_PADS_TOTAL = 16;
        internal const int UBIB_KNZ_RANGE_TABLE_ITEM_INPUTS = 10;
        internal const int UBIB_KNZ_NUMERIC_CONTROL = 12;
        internal const int UBIB_KNZ_NUMERIC_CONTROL_BASIC_CELL = 6;
        internal const int UBIB_KNZ_OUTPUT_PADS = 8;
        internal const int UBIB_KNZ_RANGE_TABLE_SIZE = 4;
        internal const int UBIB_KNZ_4_DOUBLES = 4;
        internal const int UBIB_SUBSTANCE_NAME_LENGTH = 25;
        internal const int UBIB_SUBSTANCE_NAMES_NUMBER = 8;
        /// <summary>
        /// Masks 1, 2 and 4 occupy separate bits and can be ORed. A properties value of 5 sets the
        /// long clamp-on and long fallback sound speed bits but not the plastic bit.
        /// </summary>
        internal const int BIB_MATER_PROP_SOUND_SPEED_LONG_CLAMPON = 1;
        internal const int BIB_MATER_PROP_IS_PLASTIC = 2;
        internal const int BIB_MATER_PROP_FALLBACK_SOUND_SPEED_IS_LONG = 4;
        internal const int cTK_MagicBit = 1;
        internal const string ArmFlxBlobHeaderInterfaceH = "";
        /// <summary>
        /// This is negative as an int because its top bit is set. Read as an unsigned 32-bit number
        /// the same bits are 3665476286, so comparing it with a uint value needs an unchecked cast.
        /// </summary>
        internal const int ARM_FLX_BLOB_HEADER_MAGIC_NUMBER = -629491010;
        /// <summary>
        /// 48815 is below 65536, so it fits in 16 bits.
        /// </summary>
        internal const int ARM_FLX_BLOB_HEADER_DUMMY_CHECKSUM = 48815;
        /// <summary>
        /// Transfer tags are plain text, running from 3 characters ("USB") to 9 characters
        /// ("SERIAL_FP").
        /// </summary>
        internal const string SETUP_TRANSFERRED_VIA_USB = "USB";
        internal const string SETUP_TRANSFERRED_VIA_USB_MS = "USB-MS";
        internal const string SETUP_TRANSFERRED_VIA_SERIAL = "SERIAL";
        internal const string SETUP_TRANSFERRED_VIA_SERIAL_FP = "SERIAL_FP";
        internal const string SETUP_TRANSFERRED_VIA_ETHERNET = "ETHERNET";
        internal const string SETUP_TRANSFERRED_VIA_MODBUS = "MODBUS";
        /// <summary>
        /// Operating system tags are 1 to 6 characters long. Several end in "?", and the 64-bit tag
        /// is the single letter "V".
        /// </summary>
        internal const string SETUP_MANIPULATED_WITH_WINNT_UNKNWN = "WNT?";
        internal const string SETUP_MANIPULATED_WITH_WINNT4 = "WT";
        internal const string SETUP_MANIPULATED_WITH_WIN2000 = "W2K";
        internal const string SETUP_MANIPULATED_WITH_WINXP = "WXP";
        internal const string SETUP_MANIPULATED_WITH_WIN9X = "W9x?";
        internal const string SETUP_MANIPULATED_WITH_WIN95 = "W95";
        internal const string SETUP_MANIPULATED_WITH_WIN98 = "W98";
        internal const string SETUP_MANIPULATED_WITH_WINME = "WMe";
        internal const string SETUP_MANIPULATED_WITH_WIN32_UNKWN = "W32?";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV203 = "WS03";
        internal const string SETUP_MANIPULATED_WITH_WIN_UNKWN = "W???";
        internal const string SETUP_MANIPULATED_WITH_WIN_VISTA = "WVis";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2003R2 = "WS03R2";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2008 = "WS08";
        internal const string SETUP_MANIPULATED_WITH_WIN_LATER_61 = "WLater";
        internal const string SETUP_MANIPULATED_WITH_WIN7 = "W7";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2008R2 = "WS08R2";
        internal const string SETUP_MANIPULATED_WITH_WIN8 = "W8";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2012 = "WS12";
        internal const string SETUP_MANIPULATED_WITH_WIN81 = "W8.1";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2012R2 = "WS12R2";
        internal const string SETUP_MANIPULATED_WITH_WIN10 = "W10";
        internal const string SETUP_MANIPULATED_WITH_WIN_SRV2016 = "W10S";
        internal const string SETUP_MANIPULATED_WITH_64BIT_WIN = "V";
        /// <summary>
        /// Program tags run up to 11 characters, as in "FluxDataHPI".
        /// </summary>
        internal const string SETUP_HANDLED_WITH_FLUXUS = "FLUXUS";
        internal const string SETUP_HANDLED_WITH_FLUXDATA = "FluxData";
        internal const string SETUP_HANDLED_WITH_FLUXDATAHPI = "FluxDataHPI";
        internal const string SETUP_HANDLED_WITH_FLUXDATAANA = "FluxDataANA";
        internal const string SETUP_HANDLED_WITH_FLUXDATAHID = "FluxDataHID";
        internal const string SETUP_HANDLED_WITH_FLUXDATAFDM = "FluxDataFDM";
        internal const string SETUP_HANDLED_WITH_FLXCOMDLL = "FlxCommDLL";
        internal const string SETUP_HANDLED_WITH_LORDENO = "LordeNo";
        internal const string SETUP_HANDLED_WITH_LORDENORD = "LordeNoRD";
        internal const int SETUP_FULL_HEADER_SZ = 332;
        internal const string ArmFlxChannelInterfaceH = "";
        /// <summary>
        /// Status bits combine, so 3 means both setup-valid and active, while 1 alone means valid
        /// but not active.
        /// </summary>
        internal const int CHAN_STATUS_SETUP_VALID = 1;
        internal const int CHAN_STATUS_CHAN_ACTIVE = 2;
        internal const int USE_USER_ROUGHNESS = 1;
        internal const int REYNOLD_BOUNDS_ARE_DEFAULT_VALUES = 1;
        /// <summary>
        /// Three independent heat flow bits; 5 sets cooling system and keep sign, but not sensor in
        /// supply.
        /// </summary>
        internal const int HEAT_FLOW_IS_COOLING_SYSTEM = 1;
        internal const int HEAT_FLOW_SENSOR_IN_SUPPLY = 2;
        internal const int HEAT_FLOW_KEEP_SIGN = 4;
        internal const int PMR_FLUID_LIST_MODE_ADJUSTED = 1;
        internal const int COMMON_INPUT_USE_ANALOG_AS_BINARY = 1;
        internal const int MPC_SIGN_MIRROR_MODE = 1;
        internal const int START_MEAS_MODE_OPTIONS_ONLY_THIS_MODE = 1;
        internal const int cIOB_MiscSetups_isExApp = 1;
        internal const int cIOB_MiscSetups_isIP68App = 2;
        /// <summary>
        /// Twelve bits from 1 to 2048 form min/max pairs, each max being twice its min (1/2, 4/8, …
        /// 1024/2048). All set gives 4095.
        /// </summary>
        internal const int cMiscMinMaxInfo_Valid_Min_Temperature = 1;
        internal const int cMiscMinMaxInfo_Valid_Max_Temperature = 2;
        internal const int cMiscMinMaxInfo_Valid_Min_Pressure = 4;
        internal const int cMiscMinMaxInfo_Valid_Max_Pressure = 8;
        internal const int cMiscMinMaxInfo_Valid_Min_MagicDefault = 16;
        internal const int cMiscMinMaxInfo_Valid_Max_MagicDefault = 32;
        internal const int cMiscMinMaxInfo_Valid_Min_AnaDefault = 64;
        internal const int cMiscMinMaxInfo_Valid_Max_AnaDefault = 128;
        internal const int cMiscMinMaxInfo_Valid_Min_FlowVelocity = 256;
        internal const int cMiscMinMaxInfo_Valid_Max_FlowVelocity = 512;
        internal const int cMiscMinMaxInfo_Valid_Min_Flow = 1024;
        internal const int cMiscMinMaxInfo_Valid_Max_Flow = 2048;
        /// <summary>
        /// One bit per totalizer kind; all four timeouts together give 15.
        /// </summary>
        internal const int VOLUME_TOTALIZER_INCREMENT_TIMEOUT = 1;
        internal const int NORMVOLUME_TOTALIZER_INCREMENT_TIMEOUT = 2;
        internal const int MASS_TOTALIZER_INCREMENT_TIMEOUT = 4;
        internal const int HEAT_TOTALIZER_INCREMENT_TIMEOUT = 8;
        /// <summary>
        /// 4608 is 4.5 × 1024 and not a power of two, unlike the calculated channel size of 2048.
        /// </summary>
        internal const int PHYS_CHANNEL_SETUP_FILE_SIZE = 4608;
        internal const int CALC_CHANNEL_SETUP_FILE_SIZE = 2048;
        internal const string ArmFlxConfigPromInterfaceH = "";
        internal const int CONFIG_PROM_USED_BACKUP = 1;
        internal const int CONFIG_PROM_USED_DEFAULT = 2;
        /// <summary>
        /// 608 is 96 more than CONFIG_PROM_SIZE (512).
        /// </summary>
        internal const int CONFIG_PROM_FILE_SIZE = 608;
        internal const string ArmFlxEmbeddedFilesInterfaceH = "";
        internal const string ArmFlxDataLoggerInterfaceH = "";
        internal const string __ArmFlxDeviceDescriptionInterfaceH__ = "";
        /// <summary>
        /// Holds 8, while MAX_CHANS_NUMBER holds 6, so the two channel counts are not
        /// interchangeable.
        /// </summary>
        internal const int DD_MAX_CHANNELS_NUMBER = 8;
        /// <summary>
        /// Bits 1, 2 and 16 are used; no mask in this group takes 4 or 8.
        /// </summary>
        internal const int cDD_PII_IOB_ProcInpAvail = 1;
        internal const int cDD_PII_IOB_ProcInpActiveCurrent = 2;
        internal const int cDD_PII_IOB_ProcInpIsNAMURkonform = 16;
        internal const int DD_MAX_INPUTS_NUMBER = 12;
        /// <summary>
        /// Five output bits from 1 to 16, summing to 31 when all are set.
        /// </summary>
        internal const int cDD_POI_IOB_ProcOutAvail = 1;
        internal const int cDD_POI_IOB_ProcOutAsImpulse = 2;
        internal const int cDD_POI_IOB_ProcOutIsHart = 4;
        internal const int cDD_POI_IOB_ProcOutAsFreq = 8;
        internal const int cDD_POI_IOB_ProcOutIsNAMURkonform = 16;
        internal const int DD_MAX_OUTPUTS_NUMBER = 16;
        internal const int cDD_RBibDataAvailable = 1;
        internal const int DD_RBIB_MATERIAL_DESC_MAX_NUMBER = 64;
        internal const int DD_RBIB_FLUID_DESC_MAX_NUMBER = 128;
        /// <summary>
        /// Seven interface bits from 1 to 64; all of them set give 127.
        /// </summary>
        internal const int DD_COMM_IF_SERIAL_DEBUG_PRESENT = 1;
        internal const int DD_COMM_IF_SERIAL_OUTPUT_PRESENT = 2;
        internal const int DD_COMM_IF_SERIAL_BUS_MODULE_PRESENT = 4;
        internal const int DD_COMM_IF_SERIAL_RESERVED_PRESENT = 8;
        internal const int DD_COMM_IF_USB_DEVICE_PRESENT = 16;
        internal const int DD_COMM_IF_USB_HOST_PRESENT = 32;
        internal const int DD_COMM_IF_ETHERNET_PRESENT = 64;
        /// <summary>
        /// Equal to int.MinValue, with only the top bit set. A value carrying this bit is negative
        /// as an int, so it has to be tested with a bitwise AND rather than a sign or magnitude
        /// comparison.
        /// </summary>
        internal const int cIOB_FirmwareInfo_ThisAreV25compilerBits = -2147483648;
        internal const int cFBA_MODB_CRT_StatusInfo_isSupported = 1;
        internal const int cFBA_MODB_CRT_isActive = 2;
        internal const int cFBA_HART_PSTQV_getValues_isSupported = 4;
        internal const int cFBA_HART_PV_settingByHost_isSupported = 8;
        internal const int cFBA_HART_STQV_settingByHost_isSupported = 16;
        /// <summary>
        /// Values 1, 2, 4 and 8 reuse the same bits as the cDD_MIB masks below, so each group
        /// applies only to its own field.
        /// </summary>
        internal const int cDD_CreatedByRealDevice = 1;
        internal const int cDD_isV25Imported = 2;
        internal const int cDD_isUpdateSchutzByFactory = 4;
        internal const int cDD_isUpdateSchutzByUser = 8;
        internal const int cDD_MIB_FastFoodNotEquipped = 1;
        internal const int cDD_MIB_NoiseTrekNotEquipped = 2;
        internal const int cDD_MIB_MassFlowNotEquipped = 4;
        internal const int DEVICE_DESCRIPTION_FILE_SIZE = 4096;
        internal const string ArmFlxDeviceSetupInterfaceH = "";
        internal const int USE_IPv4_ADDRESS = 1;
        internal const int USE_IPv6_ADDRESS = 2;
        internal const int USE_IPv4_ADDRESS_AUTO = 4;
        internal const int INPUTS_VIA_BUS_ENABLED = 8;
        /// <summary>
        /// These are distinct codes, not bit masks. 0 starts at once, 5 to 60 equal the minute
        /// count in each name, and 255 waits for a trigger.
        /// </summary>
        internal const int SYNC_LOGGER_START_IMMEDIATELY = 0;
        internal const int SYNC_LOGGER_START_ON_FULL_5_MIN = 5;
        internal const int SYNC_LOGGER_START_ON_FULL_10_MIN = 10;
        internal const int SYNC_LOGGER_START_ON_FULL_15_MIN = 15;
        internal const int SYNC_LOGGER_START_ON_FULL_30_MIN = 30;
        internal const int SYNC_LOGGER_START_ON_FULL_60_MIN = 60;
        internal const int SYNC_LOGGER_START_TRIGGER = 255;
        /// <summary>
        /// Each of these groups restarts at 1. Equal values such as GS_DSP_SNAPS_ON_ERROR and
        /// GS_NEED_FIRST_POWER_ON_USER_ADJUSTMENTS only stay apart when each is tested against its
        /// own field.
        /// </summary>
        internal const int GS_SAL_STORING_OFF_WHILE_TRIGGER_NOT_ACTIVE = 1;
        internal const int GS_DSP_SNAPS_ON_ERROR = 1;
        internal const int GS_DSP_SNAPS_ON_R1_POSITIVE_EDGE = 2;
        internal const int GS_NEED_FIRST_POWER_ON_USER_ADJUSTMENTS = 1;
        internal const int GS_ITS_A_CUSTOMIZED_DEFAULT_SETUP = 2;
        internal const int DEVICE_SETUP_FILE_SIZE = 2048;
        internal const string ArmFlxEOILoggerInterfaceH = "";
        internal const string ArmFlxInputsInterfaceH = "";
        /// <summary>
        /// Two independent option bits; 3 sets both.
        /// </summary>
        internal const int PT3X_OPTION_IS_PT1000 = 1;
        internal const int PT3X_OPTION_IS_ACTIVE_CURRENT_INPUT = 2;
        /// <summary>
        /// 2000 and the outputs size 1504 are not powers of two, unlike the 2048, 4096 and 1024
        /// sizes here.
        /// </summary>
        internal const int INPUTS_SETUP_FILE_SIZE = 2000;
        internal const string ArmFlxOutputsInterfaceH = "";
        internal const int OUTPUTS_SETUP_FILE_SIZE = 1504;
        internal const string ArmFlxPicmodPromsInterfaceH = "";
        /// <summary>
        /// Both PROM sizes are 256, half of CONFIG_PROM_SIZE.
        /// </summary>
        internal const int PICMOD_PROM_SIZE = 256;
        internal const string ArmFlxSensPromsInterfaceH = "";
        internal const int SENS_PROM_SIZE = 256;
        internal const string ArmFlxSubstanceListInterfaceH = "";
        internal const int BIB_SUBSTANCE_ACTIVE_LIST_LENGTH = 64;
        internal const int BIB_SUBSTANCE_ACTIVE_LISTS_FILE_SIZE = 1024;
        internal const string ArmFlxFactoryDefaultInterfaceH = "";
        internal const int MIN_MAX_BOUNDS_AS_INTEGER = 1;
        internal const int FACTORY_DEFAULT_VALUE_AS_INTEGER = 1;
        internal const string __ArmFlxAnalyticsInterfaceH__ = "";
        internal const int ARMFLX_ANALYTICS_INTERFACE_PROBES_INPUTPADS_MAX = 10;
        internal const int ARMFLX_ANALYTICS_INTERFACE_PROBES_MAX = 64;
        internal const string __ArmFlxHPIInterfaceH__ = "";
        /// <summary>
        /// Five ABI bits from 1 to 16; all set give 31.
        /// </summary>
        internal const int cHPIABI_BatchDetection = 1;
        internal const int cHPIABI_FluidErkennung = 2;
        internal const int cHPIABI_FluidUmschaltAUTO = 4;
        internal const int cHPIABI_FluidUmschaltEXT = 8;
        internal const int cHPIABI_NormVolumen = 16;
        /// <summary>
        /// Fifteen bits from 1 to 16384; all set give 32767, so the combined mask fits in 15 bits.
        /// </summary>
        internal const int cHPIVIS_SoundSpeedBC = 1;
        internal const int cHPIVIS_RohBC_SS = 2;
        internal const int cHPIVIS_SG_BC_SS = 4;
        internal const int cHPIVIS_ApiBC_SS = 8;
        internal const int cHPIVIS_SG_BC = 16;
        internal const int cHPIVIS_ApiBC = 32;
        internal const int cHPIVIS_Dichte_Norm = 64;
        internal const int cHPIVIS_Dichte_Betrieb = 128;
        internal const int cHPIVIS_BatchDetector = 256;
        internal const int cHPIVIS_Api_Slope = 512;
        internal const int cHPIVIS_AutoDetectedFluid = 1024;
        internal const int cHPIVIS_VCF = 2048;
        internal const int cHPIVIS_CPL = 4096;
        internal const int cHPIVIS_CaliFactor = 8192;
        internal const int cHPIVIS_FluidDesc = 16384;
        internal const string HPI_EXCLUDE_BANDS_OPTIONS_IS_ENABLED = "((uint8_t) 1 << 0)";
        internal const int HPI_EXCLUDE_BANDS_COUNT = 4;
        internal const string ArmFlxUBibCommentsInterfaceH = "";
        internal const string ArmFlxUBibFluidsInterfaceH = "";
        /// <summary>
        /// Three adjustment bits; 7 enables all of them.
        /// </summary>
        internal const int cIOB_UsrFluidAdj_UseDensityAtBC = 1;
        internal const int cIOB_UsrFluidAdj_UseFlowCaliFactor = 2;
        internal const int cIOB_UsrFluidAdj_UseAnalyticOP = 4;
        /// <summary>
        /// Holds 16, the same as SENSOR_SN_LENGTH.
        /// </summary>
        internal const int BIND_TO_DEVICE_SERIAL_NO_LENGTH = 16;
        internal const int ABSORB_MAX_POLY_COEFFS_COUNT = 3;
        internal const int cIOB_BIB_HideCurves = 1;
        internal const int cIOB_BIB_HideCoeffs = 2;
        internal const string ArmFlxUBibKNZInterfaceH = "";
        /// <summary>
        /// Seven combinable bits from 1 to 64. A value of 68 sets cRmBO_ClipToBounds (4) and
        /// cRmBO_EnableBoundCheck (64).
        /// </summary>
        internal const int cRmBO_CanTakeErsatzwert = 1;
        internal const int cRmBO_FailIfOutOfBounds = 2;
        internal const int cRmBO_ClipToBounds = 4;
        internal const int cRmBO_LegacyMultiplyScaleOrOffset = 8;
        internal const int cRmBO_TakeBetriebsBrechzahl = 16;
        internal const int cRmBO_EnableScaling = 32;
        internal const int cRmBO_EnableBoundCheck = 64;
        internal const int cIOB_KNZBC_V5Bib_WithAddOnData = 1;
        internal const string ArmFlxUBibMaterialsInterfaceH = "";
        internal const string __UIMinMaxValues_H__ = "";
        /// <summary>
        /// -1e12 has no exact float form: floats of that size are 65536 apart, so the stored value
        /// lies within 32768 of -1e12.
        /// </summary>
        internal const float ExMin_StdFloat = -1e+12f;
        internal const string ExMax_StdFloat = "(+1e12)";
        /// <summary>
        /// -1000000000 lies well inside the int range, whose minimum is -2147483648.
        /// </summary>
        internal const int ExMin_StdInt = -1000000000;
        internal const string ExMax_StdInt = "(+1000000000)";
    }
}
