/*
 * Declares the managed layouts used to marshal binary records to and from native memory.
 * Explicit-layout unions overlay an enum or a float with an integer in the same storage.
 * Byte-packed sequential structs fix every byte offset by field order alone. Byte-based enums take
 * a single byte wherever they appear in those structs. Larger records nest smaller ones, such as
 * the packed date inside MSHeaderBI_t and the six-byte entries inside DescTabBI_t, so a nested
 * struct's size shifts the offset of every field after it. Apart from one property that forwards
 * to an array element, the types hold no logic and only fix where each value sits.
 */
using System.Runtime.InteropServices;
namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Overlays the enum field and a 16-bit integer at offset 0, so the same storage can be read as
    /// a typed value or as a raw number. Writing one field and reading the other reinterprets the
    /// bits without any conversion. The struct is as large as the bigger of the two fields.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_6c9608b5_27bc_456f_87aa_d702fe44a995
    {
        [FieldOffset(0)]
        internal tExMinMaxBounds AsEnum;
        [FieldOffset(0)]
        internal ushort AsInt16;
    }
    /// <summary>
    /// Same overlay pattern: Set and AsInt16XX share offset 0. If the enum is narrower than two
    /// bytes, AsInt16XX also picks up whatever the remaining byte holds. Zero the integer before
    /// assigning Set if the raw value will be read back.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_97a7bccf_c6d6_47f4_9963_03ed675bfc6c
    {
        [FieldOffset(0)]
        internal com_handshake_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }
    /// <summary>
    /// Set and AsInt16XX alias the same bytes, so assigning either one changes what the other
    /// reads.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_b7adf178_bee3_4285_9bbc_dcc793bf1548
    {
        [FieldOffset(0)]
        internal com_stopbits_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }
    /// <summary>
    /// Set and AsInt16XX alias the same bytes, so assigning either one changes what the other
    /// reads.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_7ce6fc25_96e2_47ed_8a98_2298deaeae99
    {
        [FieldOffset(0)]
        internal com_databits_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }
    /// <summary>
    /// Reinterprets the 32-bit float as an int with no numeric conversion. AsFloat = 1.0f gives
    /// AsInt = 0x3F800000 (1065353216), the IEEE 754 single-precision bit pattern, whereas a cast
    /// would give 1. Both fields are four bytes, so the overlay is exact.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_face915d_a481_44a0_89c7_10cc599c6dc1
    {
        [FieldOffset(0)]
        internal float AsFloat;
        [FieldOffset(0)]
        internal int AsInt;
    }
    /// <summary>
    /// Actual and AsInt16YY share offset 0, so the value can travel as a plain 16-bit integer and
    /// be read back as the enum.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_d8ad6a94_4c80_4d2c_b6f5_de32ea7603bf
    {
        [FieldOffset(0)]
        internal com_stopbits_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }
    /// <summary>
    /// FactoryDefaultValues and AsInt16 occupy the same storage from offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_68a44e87_a6fe_4371_a7b8_e92f022dac88
    {
        [FieldOffset(0)]
        internal tFactoryDefaultValues FactoryDefaultValues;
        [FieldOffset(0)]
        internal ushort AsInt16;
    }
    /// <summary>
    /// Actual and AsInt16YY alias each other at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_a2ae8f20_f475_40be_8b97_9831d706a49c
    {
        [FieldOffset(0)]
        internal UnitVolume_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }
    /// <summary>
    /// UnitMass_t is byte-based, so Actual covers only the first byte of the two-byte AsInt16YY. On
    /// little-endian hardware that is the low byte. With Actual = UnitMass_kilogram (2) and a zero
    /// second byte, AsInt16YY reads 2; each unit in the second byte adds 256.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_b1b51a1f_759c_41df_b142_63a423a1eef0
    {
        [FieldOffset(0)]
        internal UnitMass_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }
    /// <summary>
    /// LTI_TypeOfInterpolation_t is byte-based, so Set fills only the first byte of AsInt16XX.
    /// Setting LTI_SinCos (2) over a zeroed struct makes AsInt16XX read 2 on little-endian
    /// hardware.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_f20b4dc7_a454_4284_8347_6945301ed35a
    {
        [FieldOffset(0)]
        internal LTI_TypeOfInterpolation_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }
    /// <summary>
    /// Explicit layout with a single member at offset 0, so the struct is exactly the size of
    /// SinCosParams: 72 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_b609a7dc_8edb_4651_abb8_ce40436b5e0a
    {
        [FieldOffset(0)]
        internal Anonymous_6f9c96f4_0319_44ac_8db7_da6635d50c06 SinCosParams;
    }
#region Structs
    /// <summary>
    /// Two packed floats, eight bytes, Min at offset 0 and Max at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_d02355eb_7bfa_48ed_860f_582b8b276305
    {
        internal float Min;
        internal float Max;
    }
    /// <summary>
    /// Pack = 1 removes padding. Enabled takes offset 0, Slope offset 1 and Offset offset 5, for
    /// nine bytes in total; default alignment would have placed Slope at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_74a6786e_0ab2_43d7_840e_68e2869fba7c
    {
        internal byte Enabled;
        internal float Slope;
        internal float Offset;
    }
    /// <summary>
    /// The two floats follow DescAndHash directly, with no padding, so their offsets depend on that
    /// struct's marshaled size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_92f17eda_a5f4_466b_8b1c_603d556dcaa3
    {
        internal tBI_DescAndHash DescAndHash;
        internal float SoundSpeedLong;
        internal float Thickness;
    }
    /// <summary>
    /// Both members are single bytes, so this record is two bytes long.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_f0b9f0e8_bdfd_4965_ad7b_712b4ab0766f
    {
        internal StartMeasMode_t Mode;
        internal byte Options;
    }
    /// <summary>
    /// PhyErr_per starts right after the enum's last byte, since Pack = 1 adds no alignment gap.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_9d92eafe_32a2_45be_9e35_a7b17fe47459
    {
        internal tEnumInputErrMode Mode;
        internal float PhyErr_per;
    }
    /// <summary>
    /// Packed offsets: Enabled 0, Trigger 1, Hysteresis 5, Glitch 9, and InputTrgFun from 13
    /// onward.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_e6a01975_b910_4070_9ec6_ddd8835ce727
    {
        internal byte Enabled;
        internal float Trigger;
        internal float Hysteresis;
        internal float Glitch;
        internal tEnumInputTrgFun InputTrgFun;
    }
    /// <summary>
    /// A float seen at offset 0 of a marshaled array of five floats. OuterDiameter therefore
    /// reads the same bytes as GeometryParams[0]. The marshaled size is 20 bytes. The array field
    /// is a managed reference and the only marshaled field; OuterDiameter reads and writes its
    /// first element.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_f05ae59f_751d_4549_99bf_9db014c3356d
    {
        /// <summary>
        /// On a default-constructed value GeometryParams is null, so reading or writing
        /// OuterDiameter throws NullReferenceException until an array is assigned.
        /// </summary>
        internal float OuterDiameter
        {
            get { return GeometryParams[0]; }
            set { GeometryParams[0] = value; }
        }
        /// <summary>
        /// ByValArray copies the elements inline, as 20 bytes of R4 values. The managed array must
        /// have exactly SizeConst elements when marshaled to native memory.
        /// </summary>
        [FieldOffset(0)]
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5, ArraySubType = UnmanagedType.R4)]
        internal float[] GeometryParams;
    }
    /// <summary>
    /// Three packed floats, twelve bytes: Min at 0, Nom at 4, Max at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_a08afe47_0703_4f58_8007_728c7ecb57d7
    {
        internal float Min;
        internal float Nom;
        internal float Max;
    }
    /// <summary>
    /// K_Laminar occupies bytes 0–7 and the eight inline doubles occupy bytes 8–71, for 72 bytes in
    /// total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_6f9c96f4_0319_44ac_8db7_da6635d50c06
    {
        internal double K_Laminar;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8, ArraySubType = UnmanagedType.R8)]
        internal double[] LTI_Coeffs;
    }
    /// <summary>
    /// ClipMode_t is one byte, so Value sits at the unaligned offset 1 and the record is five
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_c40cc84e_43ed_48c4_acb2_26827ebf4ff8
    {
        internal ClipMode_t Mode;
        internal float Value;
    }
    /// <summary>
    /// Probe is copied inline, not by reference. Its offset equals the combined size of the two
    /// enum fields before it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_d9be638f_6213_4030_9b3e_7e783ad20802
    {
        internal tEnumSensorUse SensorToUse;
        internal tEnumPrimaryMeasResult PMR;
        internal Anonymous_92f17eda_a5f4_466b_8b1c_603d556dcaa3 Probe;
    }
    /// <summary>
    /// InterpolationParams is the 72-byte union placed directly after the two floats and the
    /// interpolation enum, so it starts at 8 plus that enum's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_89f88467_0e8b_423a_a7cd_82dae1f4ba9b
    {
        internal float ReynLaminarMax;
        internal float ReynTurbulentMin;
        internal tEnumLTIInterpolation LTI_TypeOfInterpolation;
        internal Anonymous_b609a7dc_8edb_4651_abb8_ce40436b5e0a InterpolationParams;
    }
    /// <summary>
    /// Seven packed bytes: Year at 0–1, then Month, Day, Hour, Minute and Second at offsets 2
    /// through 6, one byte each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_bf6acee9_ead6_4f6c_a081_a6aaf206c2ce
    {
        internal ushort Year;
        internal byte Month;
        internal byte Day;
        internal byte Hour;
        internal byte Minute;
        internal byte Second;
    }
    /// <summary>
    /// Two packed floats, Positive at 0 and Negative at 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_dfca4aa6_97b8_4879_ad92_3bedd9c81db5
    {
        internal float Positive;
        internal float Negative;
    }
    /// <summary>
    /// UsedSoundPathNumber follows the float at offset 4, giving a five-byte record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_ee64ffae_ab3b_49dc_abc2_e449ed2141ba
    {
        internal float UsedSensorDistance;
        internal byte UsedSoundPathNumber;
    }
    /// <summary>
    /// A one-byte record whose only field is NegateBinary.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_7291212b_67bf_428a_92b2_c168ba68f847
    {
        internal byte NegateBinary;
    }
#endregion
    /// <summary>
    /// UnitHeat_t is byte-based, so Set covers just the first byte of AsInt16XX. Set =
    /// UnitHeat_kilowatthour (2) over a zeroed second byte reads back as 2 on little-endian
    /// hardware.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct Anonymous_6b082647_cb1b_4cad_a26c_197d9b273607
    {
        [FieldOffset(0)]
        internal UnitHeat_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }
#region Enums
    /// <summary>
    /// Values run without gaps from 0 to 42, and UnitVolumeFlow_Count = 43 is one past the last
    /// unit rather than a unit itself. A byte above 42 read from native memory still converts to
    /// this enum without error, because C# enums are not range-checked.
    /// </summary>
    internal enum UnitVolumeFlow_t : byte
    {
        UnitVolumeFlow_cubicmeter_hour = 0,
        UnitVolumeFlow_cubicmeter_minute = 1,
        UnitVolumeFlow_cubicmeter_second = 2,
        UnitVolumeFlow_liter_hour = 3,
        UnitVolumeFlow_liter_minute = 4,
        UnitVolumeFlow_liter_second = 5,
        UnitVolumeFlow_gallon_hour = 6,
        UnitVolumeFlow_gallon_minute = 7,
        UnitVolumeFlow_gallon_second = 8,
        UnitVolumeFlow_barrel_usoil_day = 9,
        UnitVolumeFlow_barrel_usoil_hour = 10,
        UnitVolumeFlow_barrel_usoil_minute = 11,
        UnitVolumeFlow_gallon_day = 12,
        UnitVolumeFlow_megaliter_day = 13,
        UnitVolumeFlow_cubicmeter_day = 14,
        UnitVolumeFlow_hectoliter_hour = 15,
        UnitVolumeFlow_hectoliter_minute = 16,
        UnitVolumeFlow_hectoliter_second = 17,
        UnitVolumeFlow_megagallon_day = 18,
        UnitVolumeFlow_cubicfeet_day = 19,
        UnitVolumeFlow_cubicfeet_hour = 20,
        UnitVolumeFlow_cubicfeet_minute = 21,
        UnitVolumeFlow_cubicfeet_second = 22,
        UnitVolumeFlow_milliliter_minute = 23,
        UnitVolumeFlow_kilogallon_minute = 24,
        UnitVolumeFlow_megacubicfeed_day = 25,
        UnitVolumeFlow_megacubicfeed_hour = 26,
        UnitVolumeFlow_kilocubicfeed_day = 27,
        UnitVolumeFlow_kilocubicfeed_hour = 28,
        UnitVolumeFlow_kilocubicmeter_hour = 29,
        UnitVolumeFlow_barrel_usoil_second = 30,
        UnitVolumeFlow_barrel_uswine_day = 31,
        UnitVolumeFlow_barrel_uswine_hour = 32,
        UnitVolumeFlow_barrel_uswine_minute = 33,
        UnitVolumeFlow_barrel_uswine_second = 34,
        UnitVolumeFlow_barrel_usbeer_day = 35,
        UnitVolumeFlow_barrel_usbeer_hour = 36,
        UnitVolumeFlow_barrel_usbeer_minute = 37,
        UnitVolumeFlow_barrel_usbeer_second = 38,
        UnitVolumeFlow_barrel_uk_day = 39,
        UnitVolumeFlow_barrel_uk_hour = 40,
        UnitVolumeFlow_barrel_uk_minute = 41,
        UnitVolumeFlow_barrel_uk_second = 42,
        UnitVolumeFlow_Count = 43,
    }
    /// <summary>
    /// Only one unit is defined, so Count is 1.
    /// </summary>
    internal enum UnitConductance_t : byte
    {
        UnitConductance_S = 0,
        UnitConductance_Count = 1,
    }
    /// <summary>
    /// Eight configurations, 0 to 7, with CPC_Count = 8 following them.
    /// </summary>
    internal enum ChannelPipeConfig_t : byte
    {
        CPC_SingleChannels = 0,
        CPC_1Pipe = 1,
        CPC_1PipeCrossFlow = 2,
        CPC_2Pipe = 3,
        CPC_2PipeCrossFlow = 4,
        CPC_3Pipe = 5,
        CPC_3PipeCrossFlow = 6,
        CPC_4Pipe = 7,
        CPC_Count = 8,
    }
    /// <summary>
    /// UnitHeat_factory_default takes 0 and real units run from 1 to 17. UnitHeat_Count = 18 counts
    /// all of these members, the default included.
    /// </summary>
    internal enum UnitHeat_t : byte
    {
        UnitHeat_factory_default = 0,
        UnitHeat_watthour = 1,
        UnitHeat_kilowatthour = 2,
        UnitHeat_megawatthour = 3,
        UnitHeat_gigawatthour = 4,
        UnitHeat_joule = 5,
        UnitHeat_kilojoule = 6,
        UnitHeat_megajoule = 7,
        UnitHeat_gigajoule = 8,
        UnitHeat_kiloBTU = 9,
        UnitHeat_megaBTU = 10,
        UnitHeat_TONhours = 11,
        UnitHeat_TONdays = 12,
        UnitHeat_kiloTONhours = 13,
        UnitHeat_kiloTONdays = 14,
        UnitHeat_kcal = 15,
        UnitHeat_gigawattday = 16,
        UnitHeat_BTU = 17,
        UnitHeat_Count = 18,
    }
    /// <summary>
    /// Three modes, 0 to 2, with InputErrMode_Count = 3 after them.
    /// </summary>
    internal enum InputErrMode_t : byte
    {
        InputErrMode_Disabled = 0,
        InputErrMode_ErrOnLower = 1,
        InputErrMode_ErrOnHigher = 2,
        InputErrMode_Count = 3,
    }
    internal enum UnitFractionMass_t : byte
    {
        UnitFractionMass_percent = 0,
        UnitFractionMass_fraction = 1,
        UnitFractionMass_fraction_with_text = 2,
        UnitFractionMass_ppm = 3,
        UnitFractionMass_Count = 4,
    }
    internal enum UnitFractionMol_t : byte
    {
        UnitFractionMol_percent = 0,
        UnitFractionMol_fraction = 1,
        UnitFractionMol_fraction_with_text = 2,
        UnitFractionMol_Count = 3,
    }
    internal enum UnitFractionVolume_t : byte
    {
        UnitFractionVolume_percent = 0,
        UnitFractionVolume_fraction = 1,
        UnitFractionVolume_fraction_with_text = 2,
        UnitFractionVolume_ppm = 3,
        UnitFractionVolume_Count = 4,
    }
    /// <summary>
    /// Supplies the byte stored in the Mode field of the five-byte clip record above.
    /// </summary>
    internal enum ClipMode_t : byte
    {
        ClipMode_NoClipping = 0,
        ClipMode_ClipToValue = 1,
        ClipMode_FailOnClip = 2,
        ClipMode_Count = 3,
    }
    internal enum LTI_TypeOfInterpolation_t : byte
    {
        LTI_FactoryDefault = 0,
        LTI_Linear = 1,
        LTI_SinCos = 2,
        LTI_Count = 3,
    }
    /// <summary>
    /// This enum ends with PowerSupplyType_MAX = 5 rather than a Count member, one past
    /// PowerSupplyType_110to230VAC.
    /// </summary>
    internal enum PowerSupplyType_t : byte
    {
        PowerSupplyType_Unknown = 0,
        PowerSupplyType_12VDC = 1,
        PowerSupplyType_24VDC = 2,
        PowerSupplyType_48VDC = 3,
        PowerSupplyType_110to230VAC = 4,
        PowerSupplyType_MAX = 5,
    }
    internal enum UnitDynamicViscosity_t : byte
    {
        UnitDynamicViscosity_mPas = 0,
        UnitDynamicViscosity_Count = 1,
    }
    internal enum UnitLength_t : byte
    {
        UnitLength_mm = 0,
        UnitLength_inch = 1,
        UnitLength_m = 2,
        UnitLength_ft = 3,
        UnitLength_Count = 4,
    }
    /// <summary>
    /// Nine results, 0 to 8, with PMR_Count = 9.
    /// </summary>
    internal enum PrimaryMeasResult_t : byte
    {
        PMR_FlowVelocity = 0,
        PMR_VolumeFlow = 1,
        PMR_VolumeFlowNorm = 2,
        PMR_MassFlow = 3,
        PMR_HeatFlow = 4,
        PMR_FluidSoundSpeed = 5,
        PMR_Concentration = 6,
        PMR_WallThickness = 7,
        PMR_MaterialSoundSpeedLong = 8,
        PMR_Count = 9,
    }
    /// <summary>
    /// No Count member here; values run from 0 to 19 without gaps.
    /// </summary>
    internal enum AppExApproval_t : byte
    {
        AppEx_Unknown = 0,
        AppEx_Without = 1,
        AppEx_AtexZone0 = 2,
        AppEx_AtexZone1 = 3,
        AppEx_AtexZone2 = 4,
        AppEx_AtexZone20 = 5,
        AppEx_AtexZone21 = 6,
        AppEx_AtexZone22 = 7,
        AppEx_FMclassI_Div1 = 8,
        AppEx_FMclassI_Div2 = 9,
        AppEx_IECzone0 = 10,
        AppEx_IECzone1 = 11,
        AppEx_IECzone2 = 12,
        AppEx_IECzone20 = 13,
        AppEx_IECzone21 = 14,
        AppEx_IECzone22 = 15,
        AppEx_GOSTRZone1 = 16,
        AppEx_GOSTRZone2 = 17,
        AppEx_GOSTRZone1PIR = 18,
        AppEx_GOSTRZone2PIR = 19,
    }
    /// <summary>
    /// Four members, 0 to 3, and no Count member.
    /// </summary>
    internal enum DSPType_t : byte
    {
        DSPType_Unknown = 0,
        DSPType_C540X = 1,
        DSPType_C54X = 2,
        DSPType_C55XX = 3,
    }
    /// <summary>
    /// Five contiguous values from 0 to 4, with no Count member.
    /// </summary>
    internal enum KombiMode_t : byte
    {
        KombiMode_Binary = 0,
        KombiMode_FrimalImpulse = 1,
        KombiMode_Impulse = 2,
        KombiMode_Frequency = 3,
        KombiMode_ImpulseAsFrequency = 4,
    }
    internal enum CalcChanSrcSignHandling_t : byte
    {
        CCSSH_OriginalValue = 0,
        CCSSH_NegateValue = 1,
        CCSSH_ForcePositive = 2,
        CCSSH_ForceNegative = 3,
        CCSSH_Count = 4,
    }
    internal enum BarrelMode_t : byte
    {
        BarrelMode_USOil = 0,
        BarrelMode_USWine = 1,
        BarrelMode_USBeer = 2,
        BarrelMode_UK = 3,
        BarrelMode_Count = 4,
    }
    internal enum BusModuleMode_t : byte
    {
        BusModuleMode_Disabled = 0,
        BusModuleMode_Transparent = 1,
        BusModuleMode_Bus = 2,
        BusModuleMode_Count = 3,
    }
    internal enum BusModuleType_t : byte
    {
        BusModule_NotAvail = 0,
        BusModule_MaxChip = 1,
        BusModule_Modbus_RTU = 2,
        BusModule_Bacnet = 3,
        BusModule_Hart = 4,
        BusModule_FF = 5,
        BusModule_PA = 6,
        BusModule_Modbus_RTU_Virt = 7,
        BusModule_Modbus_TCP_Virt = 8,
        BusModule_MBus = 9,
        BusModule_Bacnet_Virt = 10,
        BusModule_Bacnet_IP_Virt = 11,
        BusModule_SDCard = 12,
        BusModule_Count = 13,
    }
    internal enum UnitDensity_t : byte
    {
        UnitDensity_g_cm3 = 0,
        UnitDensity_kg_m3 = 1,
        UnitDensity_lb_ft3 = 2,
        UnitDensity_Count = 3,
    }
    internal enum LimitTriggerMode_t : byte
    {
        LimitTrgMode_NonHold = 0,
        LimitTrgMode_HoldAWhile = 1,
        LimitTrgMode_Hold = 2,
        LimitTrgMode_Count = 3,
    }
    /// <summary>
    /// DeviceType_Undefined is 0, and DeviceType_Count = 7 follows the six defined types.
    /// </summary>
    internal enum DeviceType_t : byte
    {
        DeviceType_Undefined = 0,
        DeviceType_EvalBoard = 1,
        DeviceType_721 = 2,
        DeviceType_821 = 3,
        DeviceType_621 = 4,
        DeviceType_521 = 5,
        DeviceType_421 = 6,
        DeviceType_Count = 7,
    }
    internal enum UnitConcentration_t : byte
    {
        UnitConcentration_g_l = 0,
        UnitConcentration_Count = 1,
    }
    internal enum UnitPressure_t : byte
    {
        UnitPressure_bar_a = 0,
        UnitPressure_psi_a = 1,
        UnitPressure_bar_g = 2,
        UnitPressure_psi_g = 3,
        UnitPressure_mbar_a = 4,
        UnitPressure_mbar_g = 5,
        UnitPressure_MPa = 6,
        UnitPressure_mmHg = 7,
        UnitPressure_mWS = 8,
        UnitPressure_mH2O = 9,
        UnitPressure_Count = 10,
    }
    internal enum UnitTemperature_t : byte
    {
        UnitTemperature_C = 0,
        UnitTemperature_F = 1,
        UnitTemperature_Count = 2,
    }
    internal enum CalcChanCalculationType_t : byte
    {
        CCCT_OtherCalculation = 0,
        CCCT_SimpleMean_AND = 1,
        CCCT_SimpleMean_OR = 2,
        CCCT_Count = 3,
    }
    internal enum UnitSoundSpeed_t : byte
    {
        UnitSoundSpeed_m_s = 0,
        UnitSoundSpeed_ft_s = 1,
        UnitSoundSpeed_Count = 2,
    }
    /// <summary>
    /// Members run from 0 to 7 without a Count value.
    /// </summary>
    internal enum InnerDiameterLimit_t : byte
    {
        InnerDiameterLimit_AllDiameters = 0,
        InnerDiameterLimit_025_060 = 1,
        InnerDiameterLimit_050_110 = 2,
        InnerDiameterLimit_100_160 = 3,
        InnerDiameterLimit_150_210 = 4,
        InnerDiameterLimit_200_260 = 5,
        InnerDiameterLimit_010_260 = 6,
        InnerDiameterLimit_Defined = 7,
    }
    /// <summary>
    /// Packed layout: ChanID at 0, SubChunkSize at 1, NumItems at 3, the item array from 4 to 381,
    /// MyPsum at 382 and Reserved at 384, for 388 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct DescTabBI_t
    {
        internal byte ChanID;
        internal ushort SubChunkSize;
        internal byte NumItems;
        /// <summary>
        /// Always marshals all 63 six-byte slots (378 bytes), whatever NumItems holds; the array
        /// must have exactly 63 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=63, ArraySubType = UnmanagedType.Struct)]
        internal Anonymous_889cb3c1_4bed_4373_b55e_4eef9ea831e1[] Item;
        internal ushort MyPsum;
        /// <summary>
        /// Four inline bytes closing the record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] Reserved;
    }
    internal enum NoiseTrekMode_t : byte
    {
        NoiseTrek_Manual = 0,
        NoiseTrek_Auto = 1,
        NoiseTrek_Count = 2,
    }
    /// <summary>
    /// Six bytes: four inline RID bytes, then Size at offset 4 and SpecialBits at offset 5.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct Anonymous_889cb3c1_4bed_4373_b55e_4eef9ea831e1
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] RID;
        internal byte Size;
        internal byte SpecialBits;
    }
    internal enum UnitKinematicViscosity_t : byte
    {
        UnitKinematicViscosity_mm2_s = 0,
        UnitKinematicViscosity_cSt = 1,
        UnitKinematicViscosity_Count = 2,
    }
    internal enum UnitDamping_t : byte
    {
        UnitDamping_dB_m = 0,
        UnitDamping_dB_ft = 1,
        UnitDamping_Count = 2,
    }
    internal enum UnitMass_t : byte
    {
        UnitMass_factory_default = 0,
        UnitMass_gram = 1,
        UnitMass_kilogram = 2,
        UnitMass_tonne = 3,
        UnitMass_pound = 4,
        UnitMass_kilopound = 5,
        UnitMass_Count = 6,
    }
    internal enum UnitMassFlow_t : byte
    {
        UnitMassFlow_tonne_hour = 0,
        UnitMassFlow_kg_hour = 1,
        UnitMassFlow_kg_minute = 2,
        UnitMassFlow_gram_second = 3,
        UnitMassFlow_tonne_day = 4,
        UnitMassFlow_kg_second = 5,
        UnitMassFlow_pound_day = 6,
        UnitMassFlow_pound_hour = 7,
        UnitMassFlow_pound_minute = 8,
        UnitMassFlow_pound_second = 9,
        UnitMassFlow_kilopound_hour = 10,
        UnitMassFlow_kilopound_minute = 11,
        UnitMassFlow_Count = 12,
    }
    internal enum PowerSupplySource_t : byte
    {
        PowerSupply_Unknown = 0,
        PowerSupply_External = 1,
        PowerSupply_USB = 2,
        PowerSupply_Battery = 3,
    }
    /// <summary>
    /// Thirteen packed bytes: ID 0–3, MySize at 4, MyPsum at 6, ChunkSize at 8, NumDescTabs at 10,
    /// and DescTabSize at the unaligned offset 11.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ChunkDescHeaderBI_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] ID;
        internal ushort MySize;
        internal ushort MyPsum;
        internal ushort ChunkSize;
        internal byte NumDescTabs;
        internal ushort DescTabSize;
    }
    internal enum InputPhyProp_t : byte
    {
        InputPhyProp_Generic = 0,
        InputPhyProp_UserValue = 1,
        InputPhyProp_Temperature = 2,
        InputPhyProp_Pressure = 3,
        InputPhyProp_Density = 4,
        InputPhyProp_KinViscosity = 5,
        InputPhyProp_DynViscosity = 6,
        InputPhyProp_GasCompFactor = 7,
        InputPhyProp_Conductance = 8,
        InputPhyProp_pHValue = 9,
        InputPhyProp_SoundSpeed = 10,
        InputPhyProp_VolumeFlow = 11,
        InputPhyProp_FluidSelector = 12,
        InputPhyProp_Count = 13,
    }
    internal enum UnitArea_t : byte
    {
        UnitArea_mm_2 = 0,
        UnitArea_inch_2 = 1,
        UnitArea_m_2 = 2,
        UnitArea_ft_2 = 3,
        UnitArea_cm_2 = 4,
        UnitArea_Count = 5,
    }
    /// <summary>
    /// Packed offsets: ID 0, MySize 4, MyPsum 6, StartDT 8–14, Offset2Trg 15, CompleteSetupSize 19
    /// and Name from 23, for 55 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MSHeaderBI_t
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        internal byte[] ID;
        internal ushort MySize;
        internal ushort MyPsum;
        internal Anonymous_bf6acee9_ead6_4f6c_a081_a6aaf206c2ce StartDT;
        internal uint Offset2Trg;
        internal uint CompleteSetupSize;
        /// <summary>
        /// Sixteen inline 16-bit units, 32 bytes, marshaled as U2 values rather than as a string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=16, ArraySubType = UnmanagedType.U2)]
        internal ushort[] Name;
    }
    /// <summary>
    /// Three uses, 0 to 2, with SensorUse_Count = 3.
    /// </summary>
    internal enum SensorUse_t : byte
    {
        SensorUse_Physical = 0,
        SensorUse_Library = 1,
        SensorUse_Other = 2,
        SensorUse_Count = 3,
    }
    /// <summary>
    /// Four prefixes, 0 to 3, and VUPC_Count = 4.
    /// </summary>
    internal enum NormStdModePrefix_t : byte
    {
        VUPC_none = 0,
        VUPC___N = 1,
        VUPC___S = 2,
        VUPC_A_S = 3,
        VUPC_Count = 4,
    }
    internal enum TriggerFunction_t : byte
    {
        TriggerFunction_Maximum = 0,
        TriggerFunction_Minimum = 1,
        TriggerFunction_ErrStat = 2,
        TriggerFunction_InsideWindow = 3,
        TriggerFunction_OutsideWindow = 4,
        TriggerFunction_Count = 5,
    }
    /// <summary>
    /// Supplies the Mode byte in the two-byte record that pairs it with Options.
    /// </summary>
    internal enum StartMeasMode_t : byte
    {
        StartMeasMode_TransitTime = 0,
        StartMeasMode_FastFood = 1,
        StartMeasMode_NoiseTrek = 2,
        StartMeasMode_Count = 3,
    }
    internal enum UnitFlowVelocity_t : byte
    {
        UnitFlowVelocity_m_s = 0,
        UnitFlowVelocity_cm_s = 1,
        UnitFlowVelocity_inch_s = 2,
        UnitFlowVelocity_ft_s = 3,
        UnitFlowVelocity_Count = 4,
    }
    internal enum UnitHeatFlow_t : byte
    {
        UnitHeatFlow_watt = 0,
        UnitHeatFlow_kilowatt = 1,
        UnitHeatFlow_megawatt = 2,
        UnitHeatFlow_gigawatt = 3,
        UnitHeatFlow_kiloBTU_minute = 4,
        UnitHeatFlow_kiloBTU_hour = 5,
        UnitHeatFlow_megaBTU_hour = 6,
        UnitHeatFlow_megaBTU_day = 7,
        UnitHeatFlow_TON_totalTONhour = 8,
        UnitHeatFlow_TON_totalTONday = 9,
        UnitHeatFlow_kiloTON_totalkiloTONhour = 10,
        UnitHeatFlow_kiloTON_totalkiloTONday = 11,
        UnitHeatFlow_kcal_second = 12,
        UnitHeatFlow_kcal_minute = 13,
        UnitHeatFlow_kcal_hour = 14,
        UnitHeatFlow_kiloBTU_day = 15,
        UnitHeatFlow_BTU_minute = 16,
        UnitHeatFlow_Count = 17,
    }
    /// <summary>
    /// Four modes, 0 to 3, followed by OutputErrMode_Count = 4.
    /// </summary>
    internal enum OutputErrMode_t : byte
    {
        OutputErrMode_Min = 0,
        OutputErrMode_Hold = 1,
        OutputErrMode_Max = 2,
        OutputErrMode_PhyErr = 3,
        OutputErrMode_Count = 4,
    }
    /// <summary>
    /// Seven contiguous values from 0 to 6, with no Count member.
    /// </summary>
    internal enum FluidListMode_t : byte
    {
        FLM_OnlyLIQ = 0,
        FLM_OnlyGas = 1,
        FLM_OnlyHPI = 2,
        FLM_OnlyWMM_LIQ = 3,
        FLM_OnlyWMM_GAS = 4,
        FLM_OnlyWMM_ALL = 5,
        FLM_All = 6,
    }
    /// <summary>
    /// Four values, 0 to 3, with no Count member.
    /// </summary>
    internal enum HPIMode_t : byte
    {
        HPI_NoHPI = 0,
        HPI_InterfaceOnly = 1,
        HPI_SingleProduct = 2,
        HPI_MultiProduct = 3,
    }
#endregion
}
