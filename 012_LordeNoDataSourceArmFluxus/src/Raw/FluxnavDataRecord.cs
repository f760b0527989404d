/*
 * Declares byte-exact managed images of several setup and info blocks, plus the small enumerations
 * and union wrappers they draw on; there are no methods, only layout. Every block struct is
 * sequential with Pack=1, so the marshaler places each field directly after the previous one with
 * no alignment padding, and the order in which fields are declared is their order in the binary
 * data. Fixed-length arrays use ByValArray with a SizeConst. In each block whose member sizes are
 * all shown here, a trailing Reserved array brings the total to a round size: 64 bytes for the
 * edit, diameter and flow blocks, 16 for the snapshot block and 96 for the DSP setup block. The
 * explicit-layout tEnum wrappers let one slot be read either as a named value or as a raw unsigned
 * number, and the byte-based enums number their members from zero in declaration order, ending
 * with a _Count member equal to the number of entries.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    #region Binary Data/Setup/Info Handling

    /// <summary>Useroption Bit Disposition for the Fluxusplugin</summary>
    [StructLayout( LayoutKind.Sequential, Pack = 1 )]
    struct tGS_EditAndShowsBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        // Useroption Bits belongs to LowBits

        /// <summary>Programmsprache</summary>
        internal uint Language;                       // Bit  0 - 7

        /// <summary>Flag for the Input of a Circumference</summary>
        internal byte CircumferenceInputEnabled;      // Bit  8
        
        /// <summary>
        /// Placeholder byte at offset 9 (InfoOptBits fills 0 to 3, Language 4 to 7,
        /// CircumferenceInputEnabled 8); with Reserved_1 at offset 10 it keeps
        /// MeasPointNameEditorAsTextEnabled at offset 11, and removing either placeholder would
        /// move every later flag one byte down.
        /// </summary>
        internal byte Reserved_0;                     // Bit  9
        /// <summary>
        /// Placeholder byte at offset 10; like every byte field in this block it advances the
        /// layout by exactly one byte.
        /// </summary>
        internal byte Reserved_1;                     // Bit 10

        /// <summary>Flag for the MessStellenName als normaly Text</summary>
        internal byte MeasPointNameEditorAsTextEnabled;     // Bit 11
             
        /// <summary>Flag for asking for decteError</summary>
        internal byte AskForTime2ErrorEnabled;              // Bit 12

        /// <summary>Flag for Pt100 Korrektur</summary>
        internal byte AskForPt100CorrEnabled;               // Bit 13

        /// <summary>Intervall des Umschaltung Btu's Unit</summary>
        internal byte DisplayBTUToggleInterval;             // Bit 14 - 15

        /// <summary>Flag for the Output of the NaturalGas User Dialog</summary>
        internal byte NaturalGasUserEnabled;                // Bit 16

        /// <summary>Flag fuer die Abfrage der Sendertoleranzen</summary>
        internal byte HoldSensorDistanceEnabled;            // Bit 17

        /// <summary>
        /// Single placeholder byte at offset 17. Each declared field advances the marshaled layout
        /// by the size of its own type, so the bit ranges noted beside these members don't set
        /// their position: the flag bytes run from offset 8 to 23, and the 40-byte Reserved array
        /// then brings the struct to 64 bytes (4 + 4 + 16 + 40).
        /// </summary>
        internal byte Reserved_2 ;                          // Bit 18 - 19

        /// <summary>Show FluidSoundSpeedCompare Enabled</summary>
        internal byte ShowFluidSoundSpeedCompareEnabled;    // Bit 20

        /// <summary>
        /// Placeholder byte at offset 19; KeepDisplayValueMeasEnabled follows at 20 and
        /// DisplayChannelToggleInterval at 21, each taking one whole byte.
        /// </summary>
        internal byte Reserved_3;                     // Bit 21

        /// <summary>Always output the last value from a measurement as long as the state of the measurement is correct. </summary>
        internal byte KeepDisplayValueMeasEnabled;          // Bit 22

        /// <summary>Intervall des Umschaltung Kanals </summary>
        internal byte DisplayChannelToggleInterval;         // Bit 23 - 25  

        /// <summary>Flag for Pipe with lining feature enabled</summary>
        internal byte EditCoatingEnabled;                   // Bit 26

        /// <summary>Flag for Pipe with lining2 feature enabled</summary>
        internal byte EditLining2Enabled;                   // Bit 27

        /// <remarks>40</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=40)]
        internal byte[] Reserved;
    }

    /// <summary>Communication and Fieldbus Ports Configuration</summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    struct tGS_COMandFieldbusBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary>Debug Channel Interface Configuration</summary>
        internal tCOMsetupBI COMsetup_Debug;

        /// <summary>Bus Module Interface Configuration (Refractometer Module Interface in former FW revisions)</summary>
        internal tCOMsetupBI COMsetup_BusModule;

        /// <summary>User Serial Port Interface Configuration</summary>
        internal tCOMsetupBI COMsetup_SerialOutput;

        /// <remarks>4</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] IP4Address;

        /// <summary>
        /// With a packing of 1, this byte sits right after the four IP4Address bytes, and
        /// DeviceAddress follows it with no gap before the four-byte BacNetDeviceInstance.
        /// </summary>
        internal byte IP4NetworkMask;
        /// <summary>
        /// One unsigned byte, so any address stored here lies between 0 and 255.
        /// </summary>
        internal byte DeviceAddress;

        /// <summary>
        /// Four-byte value that may land at an unaligned offset under Pack=1; the marshaler copies
        /// it in the host's byte order, whereas the address arrays keep their stored byte sequence
        /// unchanged.
        /// </summary>
        internal uint BacNetDeviceInstance;

        /// <summary>valid Values are indicated in BacNet01_07.cfg:
        /// 1,2,4,8,10,20,40,100,200,400,800,1000,2000,4000 and only if InfoOptBits TransmitControl enabled</summary>
        internal byte BacNetMaxMaster;

        /// <summary>valid Values are 1 .. 255 and only if InfoOptBits TransmitControl enabled</summary>
        internal byte BacNetMaxInfoFrames;
        /// <summary>
        /// Kept as a raw byte rather than a bool. A bool field would marshal by default as a
        /// four-byte Win32 BOOL and push BusModuleMode and everything after it three bytes further
        /// on.
        /// </summary>
        internal byte WriteProtectionEnabled;
        
        /// <summary>
        /// Takes as many bytes as the enum's underlying type, so changing that type moves
        /// SimulationModeEnabled, both address arrays and both ports.
        /// </summary>
        internal tEnumBusModuleMode BusModuleMode;

        /// <summary>
        /// Another one-byte flag. After it comes the 16-byte IP6Address array, whose length matches
        /// an IPv6 address, just as IP4Address and IP4Gateway match the four bytes of an IPv4
        /// address.
        /// </summary>
        internal byte SimulationModeEnabled;

        /// <remarks>16</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] IP6Address;

        /// <remarks>4</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] IP4Gateway;
    
        /// <summary>
        /// Two-byte unsigned port covering the full 0 to 65535 range. Like BusIP4Port, it is copied
        /// in host byte order rather than as stored bytes.
        /// </summary>
        internal ushort IP4Port;
        /// <summary>
        /// The 22-byte Reserved array follows directly; when a struct with ByValArray fields is
        /// marshaled back to native memory, each array must hold exactly SizeConst elements, and in
        /// a default-constructed value these arrays are null.
        /// </summary>
        internal ushort BusIP4Port;

        /// <remarks>22</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        internal byte[] Reserved;
    }

    /// <summary>Channel and Pipe Configuration</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct tGS_ChannelPipeConfigBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary>4 bit: channel [0=A, 1=B, 2=C, 3=D]: ratio_velosities_of_A_B_C_D_channels * 8</summary>
        internal tEnumChannelPipeConfig Config;

        /// <remarks>8</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        internal byte[] Reserved;
    }

    /// <summary>DSP Snapshots and Binary Files Configuration</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct tGS_DSPSnapsBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary>
        /// Flag bytes at offsets 4, 5 and 6. With the four-byte InfoOptBits and the nine-byte
        /// Reserved array, the snapshot block totals 16 bytes (4 + 3 + 9).
        /// </summary>
        internal byte SnapsEnabled;
        internal byte SnapsMemoryAsRingBuffer;
        internal byte SnapsModes;

        /// <remarks>9</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        internal byte[] Reserved;
    }

    /// <summary>DSPbits and Setups like damping and smallPipes adaption</summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    struct tGS_DSPbitsUndSetupsBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage DspHWCheckEnabled;

        /// <summary>Makroschalter um bestimmte Funktionen zu verstecken, Suffix _FIELDBUS_BIT_FIELD</summary>
        /// <remarks> Bit: 0=SmallPipePerLambda, 1=KVRPipeCorr, 2=LambWaveView (show and set lamb wave option(s))</remarks>
        internal ushort DSPHideReboot;

        /// <summary>
        /// Single unsigned byte at offset 7 (4 bytes for InfoOptBits, 1 for DspHWCheckEnabled, 2
        /// for DSPHideReboot), so it holds values from 0 to 255.
        /// </summary>
        internal byte DSPMeasureNumberPerChannel;

        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage LambWaveAdvancedEnabled;
        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage KVRPipeCorrEnabled;
        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage SmallPipePerLambdaEnabled;

        /// <remarks>4</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4, ArraySubType = UnmanagedType.I4)]
        internal int[] dtOffset_ps;
        
        /// <summary>
        /// Unsigned 16-bit value at offset 27, after the 16 bytes of dtOffset_ps. The block then
        /// ends with one tEnumUsage byte and 66 reserved bytes, for a total of 96 (4 + 1 + 2 + 1 +
        /// 3 + 16 + 2 + 1 + 66).
        /// </summary>
        internal ushort FastFoodAdaptionInterval;

        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage LambWaveZweiPunktNullEnabled;
        
        /// <remarks>66</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=66)] 
        internal byte[] Reserved;
    }

    /// <summary>Diameter and stuff related stuff</summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    struct tGS_DiameterLimitsBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary>
        /// Nine single-precision floats of four bytes each, starting at offset 4 with the 100 kHz
        /// value; 36 bytes of floats plus InfoOptBits and the 24-byte Reserved array make 64 bytes.
        /// </summary>
        internal float InnerDiameterMin_100kHz;
        internal float InnerDiameterMin_200kHz;
        internal float InnerDiameterMin_300kHz;
        internal float InnerDiameterMin_500kHz;
        internal float InnerDiameterMin_1MHz;
        internal float InnerDiameterMin_2MHz;
        internal float InnerDiameterMin_4MHz;
        internal float InnerDiameterMin_8MHz;
        /// <summary>
        /// The 150 kHz value comes last, at offset 36 after the 8 MHz value, while
        /// tMMB_Pipe_IDM_Default_150kHz and tFDV_IDMmin_150kHz come second in their enums. Any code
        /// pairing these floats with those enum members must therefore match them by name, not by
        /// position.
        /// </summary>
        internal float InnerDiameterMin_150kHz;

        /// <remarks>24</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        internal byte[] Reserved;
    }

    /// <summary>Flow, Calculation and View related stuff</summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    struct tGS_FlowAndCalculationBI
    {
        /// <summary>Info and Option Bits</summary>
        internal uint InfoOptBits;

        /// <summary>
        /// Placeholder byte at offset 4, directly after InfoOptBits; MultiPointCalibrationEnabled
        /// follows at offset 5, and the 12-byte and 4-byte reserved arrays then fill offsets 6 to
        /// 21.
        /// </summary>
        internal byte Reserved_0;

        /// <summary>Type2: multiplple transducers voll (channels) calibration 
        /// <see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage MultiPointCalibrationEnabled;

        /// <remarks>12</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        internal byte[] Reserved_2;

        /// <remarks>4</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        internal byte[] Reserved_3;

        /// <summary>
        /// Placeholder byte at offset 22; together with Reserved_5 at 23 it places
        /// SwiftDampingEnabled at offset 24.
        /// </summary>
        internal byte Reserved_4;

        /// <summary>
        /// Second placeholder byte, at offset 23.
        /// </summary>
        internal byte Reserved_5;

        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage SwiftDampingEnabled;
        /// <summary><see cref="tEnumUsage"/>, enum value index value 1=disabled(OFF), 2=enabled(ON), 3=?</summary>
        internal tEnumUsage DynamicDampingEnabled;
        /// <summary>
        /// Uses the same one-byte tEnumUsage encoding as the two damping fields above, at offsets
        /// 26 and 27. The 36-byte Reserved array then completes 64 bytes (4 + 1 + 1 + 12 + 4 + 1 +
        /// 1 + 4 + 36).
        /// </summary>
        internal tEnumUsage AlphaCorrectionEnabled;
        internal tEnumUsage AlphaCorrWithWedgeTempEnabled;

        /// <remarks>36</remarks>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        internal byte[] Reserved;
    }

	#endregion

    #region Enumeration Templates  
    #region Namespace CoreTypeDs_ENUMs_h

    /// <summary>
    /// Byte-sized setting numbered from 0 in declaration order: EnumUsageDefault is 0, Off 1, On 2,
    /// Auto 3, the three *Default variants 4 to 6, and EnumUsage_Count 7. Every field of this type
    /// takes exactly one byte in the packed blocks.
    /// </summary>
    internal enum tEnumUsage : byte
    {
        /// <summary>
        /// Value 0, which is also the value of any field of this type in a default-constructed
        /// block.
        /// </summary>
        EnumUsageDefault,
        EnumUsageOff,
        EnumUsageOn,
        EnumUsageAuto,

        /// <summary>
        /// These three repeat the Off, On, Auto order, so each sits exactly three above its
        /// counterpart (Off 1 to OffDefault 4, Auto 3 to AutoDefault 6).
        /// </summary>
        EnumUsageOffDefault,
        EnumUsageOnDefault,
        EnumUsageAutoDefault,
        /// <summary>
        /// Value 7, one past the last setting; it can serve as an upper bound when checking a raw
        /// byte read into this type.
        /// </summary>
        EnumUsage_Count
    }

    /// <summary>
    /// Overlays the enum and a uint at offset 0, so the same storage can be read either as the
    /// named value or as its raw number. An explicit-layout struct is as large as its widest field,
    /// so this one is at least four bytes. Writing AsIntXX replaces the whole slot, while writing
    /// AsEnum changes only the enum's own bytes and leaves any higher bytes of AsIntXX as they
    /// were.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumNormStdModePrefix      { [FieldOffset(0)] internal NormStdModePrefix_t AsEnum; [FieldOffset(0)] internal uint AsIntXX; } // end class tEnumNormStdModePrefix
    
    /// <summary>
    /// Same overlay as above: AsIntXX gives the stored value as an unsigned number for comparison
    /// or arithmetic without a cast.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumPIOX_FwCfgMode         { [FieldOffset(0)] internal piox_mode_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;         } // end class tEnumPIOX_FwCfgMode
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumPrimaryMeasResult      { [FieldOffset(0)] internal PrimaryMeasResult_t AsEnum; [FieldOffset(0)] internal uint AsIntXX; } // end class tEnumPrimaryMeasResult
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumProcessInputType       { [FieldOffset(0)] internal tProcInpType AsEnum; [FieldOffset(0)] internal uint AsIntXX;        } // end class tEnumProcessInputType
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumProcessOutputType      { [FieldOffset(0)] internal tProcOutType AsEnum; [FieldOffset(0)] internal uint AsIntXX;         } // end class tEnumProcessOutputType
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumSensorUse              { [FieldOffset(0)] internal SensorUse_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;          } // end class tEnumSensorUse
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnitFlowVelocity       { [FieldOffset(0)] internal UnitFlowVelocity_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;   } // end class tEnumUnitFlowVelocity
    
    /// <summary>
    /// Unlike its neighbours, this is not an overlay. Union1 and Union2 lie one after the other, so
    /// Union2 starts where Union1 ends and the struct's size is the sum of both.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct tEnumUnitHeat               { internal Anonymous_6b082647_cb1b_4cad_a26c_197d9b273607 Union1; internal Anonymous_053e59d6_de96_4c72_8f9a_545b4955ec81 Union2;   } // end class tEnumUnitHeat
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnitHeatFlow           { [FieldOffset(0)] internal UnitHeatFlow_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;       } // end class tEnumUnitHeatFlow
    
    /// <summary>
    /// Same two-part sequential form as tEnumUnitHeat: Union1 comes first and Union2 follows
    /// immediately, with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct tEnumUnitMass               { internal Anonymous_53f41ecc_136e_4d27_83fb_64ef183652cb Union1; internal Anonymous_b1b51a1f_759c_41df_b142_63a423a1eef0 Union2;   } // end class tEnumUnitMass
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnitMassFlow           { [FieldOffset(0)] internal UnitMassFlow_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;       } // end class tEnumUnitMassFlow
    
    /// <summary>
    /// Again two consecutive parts rather than an overlay; swapping their declaration order would
    /// swap their byte positions.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    internal struct tEnumUnitVolume             { internal Anonymous_245799b9_121c_476d_944d_e244d1413667 Union1; internal Anonymous_a2ae8f20_f475_40be_8b97_9831d706a49c Union2;   } // end class tEnumUnitVolume
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnitVolumeFlow         { [FieldOffset(0)] internal UnitVolumeFlow_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;     } // end class tEnumUnitVolumeFlow
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Conductance       { [FieldOffset(0)] internal UnitConductance_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;    } // end class tEnumUnit_Conductance
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Damping           { [FieldOffset(0)] internal UnitDamping_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;        } // end class tEnumUnit_Damping
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Density           { [FieldOffset(0)] internal UnitDensity_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;        } // end class tEnumUnit_Density
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Length            { [FieldOffset(0)] internal UnitLength_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;         } // end class tEnumUnit_Length
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Pressure          { [FieldOffset(0)] internal UnitPressure_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;       } // end class tEnumUnit_Pressure
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_SoundSpeed        { [FieldOffset(0)] internal UnitSoundSpeed_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;     } // end class tEnumUnit_SoundSpeed
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_Temperature       { [FieldOffset(0)] internal UnitTemperature_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;     } // end class tEnumUnit_Temperature
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_ViscosityDYN      { [FieldOffset(0)] internal UnitDynamicViscosity_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;} // end class tEnumUnit_ViscosityDYN
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUnit_ViscosityKIN      { [FieldOffset(0)] internal UnitKinematicViscosity_t AsEnum; [FieldOffset(0)] internal uint AsIntXX; } // end class tEnumUnit_ViscosityKIN
    
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumUserLevel              { [FieldOffset(0)] internal UserLevel_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;          } // end class tEnumUserLevel
    
    /// <summary>
    /// Last of the overlay wrappers; like the others, its size is the larger of the enum's size and
    /// the four-byte uint.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct tEnumWIJType                { [FieldOffset(0)] internal WaveInjectorType_t AsEnum; [FieldOffset(0)] internal uint AsIntXX;    } // end class tEnumWIJType
    #endregion Namespace CoreTypeDs_ENUMs_h
    #region Namespace ProcessTarget_ENUMs_h
    #region Namespace AppLimits_ENUMs_h
    
    /// <summary>
    /// Byte-based list numbered from 0 in declaration order, so a member's value is its index:
    /// tMMB_FluidTemperature, eight lines below tMMB_Undef, is 7. Inserting a member anywhere
    /// except just before tMMB_Count changes the number of every member after it, including any
    /// value already stored or exchanged as a number.
    /// </summary>
    internal enum tExMinMaxBounds : byte
    {
        /// <summary>
        /// Value 0, and also the value a default-initialized field of this type holds.
        /// </summary>
        tMMB_Undef,
        tMMB_WithoutBounds,
        tMMB_NormTemperature,
        tMMB_NormPressure,
        tMMB_Temperature,
        tMMB_TemperatureDiff,
        tMMB_Soundspeed,
        tMMB_FluidTemperature,
        tMMB_FluidTemperature_WIJ,
        tMMB_FluidTemperature_HPI,
        tMMB_FluidTemperature_DIFF,
        tMMB_FluidThermalLowCut,
        tMMB_FluidTempOffsetProcInp,
        tMMB_FluidPressure,
        tMMB_FluidPressure_DIFF,
        tMMB_FluidSoundSpeed,
        tMMB_FluidSoundSpeed_LIQ,
        tMMB_FluidSoundSpeed_GAS,
        tMMB_FluidSoundSpeed_DIFF,
        tMMB_FluidSoundSpeed_RangeHPI,
        tMMB_FluidSoundSpeedAnalyticOffset,
        tMMB_FluidDensity,
        tMMB_FluidViscosityKIN,
        tMMB_FluidViscosityDYN,
        tMMB_FluidDamping,
        tMMB_FluidGasCompFactor,
        tMMB_FluidPhWert,
        tMMB_FluidMolMasse,
        tMMB_FluidRenyoldMIN,
        tMMB_FluidRenyoldMAX,
        /// <summary>
        /// Value 30; the ANA entries run from here to tMMB_ANA_AuxDirect at 43.
        /// </summary>
        tMMB_ANA_Nothing,
        tMMB_ANA_User,
        tMMB_ANA_FractionMol,
        tMMB_ANA_FractionMass,
        tMMB_ANA_FractionVolume,
        tMMB_ANA_KnzLoesung,
        tMMB_ANA_KnzLoesungsmittel,
        tMMB_ANA_Gefrierpunkt,
        tMMB_ANA_Brechzahl,
        tMMB_ANA_UserScale,
        tMMB_ANA_BrixScale,
        tMMB_ANA_OechsleScale,
        tMMB_ANA_MainDirect,
        tMMB_ANA_AuxDirect,
        tMMB_MaterialSoundspeed,
        tMMB_MaterialRoughness,
        tMMB_MaterialDamping,
        tMMB_SensEinstrahlwinkel,
        tMMB_SensSoundspeed,
        tMMB_SensSchallweglaenge,
        tMMB_SensKantenoffset,
        tMMB_SensToleranz,
        tMMB_SensWinkelInlinesensor,
        tMMB_SensWettedWindowInlineThick,
        tMMB_SensSoundpathNumber,
        tMMB_SensAddCableLength,
        tMMB_SensMountigDistance,
        tMMB_SignalGain,
        tMMB_SignalGainToInvalid,
        tMMB_SignalAmplitude,
        tMMB_SignalQuality,
        tMMB_SignalSNR,
        tMMB_SignalSCNR,
        tMMB_SignalVariAmp,
        tMMB_SignalVariTime,
        tMMB_Cal_PSD_ThresholdAbs,
        tMMB_Cal_PSD_ThresholdRel,
        tMMB_Cal_PreProfileSlope,
        tMMB_Cal_PreProfileOffset,
        tMMB_Cal_DSPWindowCorr,
        tMMB_Cal_LWTdispersion,
        tMMB_Cal_ChannelWichtung,
        tMMB_Cal_LwtPipeCalibration,
        tMMB_FlowVelocity,
        tMMB_FlowVelocityMax,
        tMMB_FlowVelocityLowCut,
        tMMB_NT_TTtoNT_Timeout,
        tMMB_NT_NTtoTT_Timeout,
        tMMB_NT_CheckTTfromNT_Time,
        tMMB_NT_KeepChecking_Time,
        tMMB_HPI_SG,
        tMMB_HPI_API,
        tMMB_HPI_VCF,
        tMMB_HPI_CPL,
        tMMB_HPI_SlopeAPI,
        tMMB_HPI_CaliFactor,
        tMMB_DampingTime,
        tMMB_HPISlopeDamping,
        tMMB_HPISlopeThreshold,
        tMMB_HPISlopeGlitchInterval,
        tMMB_HPIMinDurationInterface,
        tMMB_ProcErrorDelay,
        tMMB_AlarmGlitchInterval,
        tMMB_AlarmHoldInterval,
        tMMB_AlarmFailDelay,
        tMMB_Logger_Storagerate,
        tMMB_Logger_StoragerateTrgNotActive,
        tMMB_Logger_FastFoodStorageRate,
        tMMB_Logger_PreTriggerStorageTime,
        tMMB_Logger_PostTriggerStorageTime,
        tMMB_DisplayToggle,
        tMMB_TotalizerTimeout,
        tMMB_RealUserValPrecision,
        tMMB_COMM_IpPort,
        tMMB_COMM_DevAdrStandard,
        tMMB_COMM_DevAdrModbus,
        tMMB_COMM_DevAdrBacnet,
        tMMB_COMM_DevAdrMBUS,
        tMMB_COMM_DevAdrPA,
        tMMB_COMM_BacNetDeviceInstance,
        tMMB_COMM_BacNetMaxMaster,
        tMMB_COMM_BacNetMaxInfoFrames,
        tMMB_Pipe_CoatingThickness,
        tMMB_Pipe_OuterDiameter,
        tMMB_Pipe_WallThickness,
        tMMB_Pipe_LiningThickness,
        tMMB_Pipe_InnerDiameter,
        tMMB_Pipe_IDMLimit_Cfg,
        /// <summary>
        /// The default inner-diameter entries take values 118 to 126 and the user entries 127 to
        /// 135, each group listing 150 kHz second.
        /// </summary>
        tMMB_Pipe_IDM_Default_100kHz,
        tMMB_Pipe_IDM_Default_150kHz,
        tMMB_Pipe_IDM_Default_200kHz,
        tMMB_Pipe_IDM_Default_300kHz,
        tMMB_Pipe_IDM_Default_500kHz,
        tMMB_Pipe_IDM_Default_1MHz,
        tMMB_Pipe_IDM_Default_2MHz,
        tMMB_Pipe_IDM_Default_4Mhz,
        tMMB_Pipe_IDM_Default_8MHz,
        tMMB_Pipe_IDM_User_100kHz,
        tMMB_Pipe_IDM_User_150kHz,
        tMMB_Pipe_IDM_User_200kHz,
        tMMB_Pipe_IDM_User_300kHz,
        tMMB_Pipe_IDM_User_500kHz,
        tMMB_Pipe_IDM_User_1MHz,
        tMMB_Pipe_IDM_User_2MHz,
        tMMB_Pipe_IDM_User_4Mhz,
        tMMB_Pipe_IDM_User_8MHz,
        tMMB_FluidBulkFactor,
        tMMB_FluidAbsorptionsMaxCoeff,
        tMMB_FluidAbsorptionsMaxCoeffFRQ,
        tMMB_HPI_InterfacePostStretching,
        tMMB_FluidRefractionIndexDiff,
        tMMB_Humidity,
        tMMB_Symmetry,
        tMMB_ViscGrade,
        tMMB_Salinity,
        tMMB_DryMatter,
        tMMB_CareBootInterval,
        tMMB_FastFoodAdaption,
        tMMB_StayOnChannel,
        /// <summary>
        /// Equals 149, the number of members before it. Because the enum is byte-based, the list
        /// can hold no more than 255 entries if this count is to stay representable.
        /// </summary>
        tMMB_Count
    }
    
    /// <summary>
    /// Byte-sized list numbered from 0 in declaration order: tFDU_Undef is 0 and tFDU_SwiftDamping
    /// is 1. Inserting a member anywhere except just before tFDU_Count renumbers every member after
    /// it.
    /// </summary>
    internal enum tFactoryDefaultUsages : byte
    {
        tFDU_Undef,
        tFDU_SwiftDamping,
        tFDU_DynamicDamping,
        tFDU_MultiPointCalibration,
        tFDU_DspHWCheck,
        tFDU_SmallPipePerLambda,
        tFDU_KVRPipeCorr,
        tFDU_LambWaveAdvance,
        tFDU_AlphaCorrection,
        tFDU_AlphaCorrWithWedgeTemp,
        tFDU_SteamInInlet,
        tFDU_GasMeasure,
        tFDU_HPIMeasure,
        tFDU_PigDetection,
        tFDU_EmptyPipeDetectionEnable,
        tFDU_DSPTurbulentMode,
        tFDU_NoiseTrek,
        tFDU_TempDiffLowCut,
        tFDU_HPIalwaysDetectFluid,
        tFDU_HPIDetectFluidAfterNewBatch,
        tFDU_GainToInvalid,
        tFDU_PSD,
        tFDU_ProfileCorr,
        tFDU_MaxFlowVelocity,
        tFDU_CutOffFlow,
        tFDU_GainDamping,
        tFDU_TransTimeStats,
        tFDU_Sound2Temp,
        tFDU_VeryLowFlow,
        tFDU_WindowAdjust,
        tFDU_SiCNR,
        tFDU_tL_MaxMean,
        tFDU_TransmEnergyFixedHi,
        tFDU_DSPThreshold,
        tFDU_DSPWindowCorr,
        tFDU_LWT_Dispersion,
        tFDU_LwtPipeWallCalibration,
        tFDU_PreProfileCalibration,
        tFDU_ChannelWichtung,
        tFDU_FluidSoundSpeedCorr,
        tFDU_FlowVelocityCorr,
        tFDU_ReynFactorCorr,
        tFDU_KNZFinalCorr,
        tFDU_AnalyticCorrection,
        tFDU_EmptyPipeDetectActivate,
        tFDU_LambWaveZweiPunktNull,
        tFDU_HPIForceExtOnlyIfBatchIsStable,
        tFDU_AnaAllowKeepLastValue,
        tFDU_NoiseTrekParallelBeam,
        tFDU_UserMenu_FlatMenu,
        tFDU_UserMenu_MeasPointView,
        tFDU_CareBootInterval,
        tFDU_FastFoodAdaption,
        tFDU_StayOnChannel,
        tFDU_TimeOutTotalizing,
        /// <summary>
        /// Equals 55, the number of members above it.
        /// </summary>
        tFDU_Count
    }
    
    /// <summary>
    /// Byte-sized list numbered from tFDV_Undef at 0 in declaration order; as with the other enums,
    /// any of these values stored as a number ties its meaning to this exact order.
    /// </summary>
    internal enum tFactoryDefaultValues : byte
    {
        tFDV_Undef,
        tFDV_NormTemperature_GAS,
        tFDV_NormPressure_GAS,
        tFDV_NormTemperature_ANA,
        tFDV_NormPressure_ANA,
        tFDV_NormTemperature_HPI,
        tFDV_NormPressure_HPI,
        tFDV_TimeOutTotalizing,
        tFDV_CFluidRangeThatsAUTOWIN_LIQ,
        tFDV_CFluidRangeThatsAUTOWIN_GAS,
        tFDV_CAL_PreProfSlopeSmallerIsOFF,
        tFDV_ReynMinLimit,
        tFDV_ReynMaxLimit,
        tFDV_LaminarKalfaktor,
        tFDV_LTI_TypeOfInterpolation,
        tFDV_PSD_SchwelleABS,
        tFDV_PSD_SchwelleREL,
        tFDV_FlowVelocLowCutPOS,
        tFDV_FlowVelocLowCutNEG,
        tFDV_FlowVelocMaxPOS,
        tFDV_FlowVelocMaxNEG,
        tFDV_ThermalLowCut,
        /// <summary>
        /// Serial settings come in groups of four per port (bauds, data bits, parity, stop bits):
        /// Debug takes values 22 to 25 and RS232 takes 26 to 29.
        /// </summary>
        tFDV_COM_Debug_Bauds,
        tFDV_COM_Debug_DataBits,
        tFDV_COM_Debug_Parity,
        tFDV_COM_Debug_Stopbits,
        tFDV_COM_RS232_Bauds,
        tFDV_COM_RS232_DataBits,
        tFDV_COM_RS232_Parity,
        tFDV_COM_RS232_Stopbits,
        tFDV_COM_FieldBus_Bauds,
        tFDV_COM_FieldBus_DataBits,
        tFDV_COM_FieldBus_Parity,
        tFDV_COM_FieldBus_Stopbits,
        tFDV_FieldBusDeviceAdr,
        tFDV_MODBUS_DevAdr,
        tFDV_MODBUS_Bauds,
        tFDV_MODBUS_DataBits,
        tFDV_MODBUS_Parity,
        tFDV_MODBUS_StopBits,
        tFDV_BacNet_DevAdr,
        tFDV_BacNet_Bauds,
        tFDV_BacNet_DataBits,
        tFDV_BacNet_Parity,
        tFDV_BacNet_StopBits,
        tFDV_BacNet_DeviceInstance,
        tFDV_BacNet_MaxMaster,
        tFDV_BacNet_MaxInfoFrames,
        tFDV_MBUS_DevAdr,
        tFDV_MBUS_Bauds,
        tFDV_MBUS_DataBits,
        tFDV_MBUS_Parity,
        tFDV_MBUS_StopBits,
        tFDV_PA_DevAdr,
        tFDV_TCP_DefaultPort,
        tFDV_TCP_IP4_Adr,
        tFDV_TCP_IP4_Mask,
        tFDV_TCP_IP4_Gateway,
        tFDV_LOG_StrorageRate,
        tFDV_LOG_StrorageRateWithoutTrg,
        tFDV_LOG_StrorageRateFastFood,
        /// <summary>
        /// The inner-diameter minimum entries take values 61 to 69, with 150 kHz at 62.
        /// </summary>
        tFDV_IDMmin_100kHz,
        tFDV_IDMmin_150kHz,
        tFDV_IDMmin_200kHz,
        tFDV_IDMmin_300kHz,
        tFDV_IDMmin_500kHz,
        tFDV_IDMmin_1MHz,
        tFDV_IDMmin_2MHz,
        tFDV_IDMmin_4Mhz,
        tFDV_IDMmin_8MHz,
        tFDV_UserFluidsMAX,
        tFDV_UserAnalyticsMAX,
        tFDV_UserMaterialsMAX,
        tFDV_UserValPrecisionAUTO,
        tFDV_MaxCntAnalyticFieldCaliItems,
        tFDV_MaxImpulseWidth_ms,
        tFDV_UsrLv_CanSelectTransdDataSrc,
        tFDV_SetupEmbedFilesMaxSumSize,
        tFDV_SetupEmbedSystemFilesMaxEntries,
        tFDV_SupportedSendOutProtokols,
        tFDV_HIGH_ContainerEquation,
        tFDV_HIGH_AnalyticAlgo,
        tFDV_COM_Refracto_Bauds,
        tFDV_COM_Refracto_DataBits,
        tFDV_COM_Refracto_Parity,
        tFDV_COM_Refracto_Stopbits,
        tFDV_RefractoDeviceAdr,
        tFDV_EquPressureSchlauch,
        tFDV_CareBootInterval,
        tFDV_FastFoodAdaption,
        tFDV_StayOnChannel,
        /// <summary>
        /// Equals 91, the number of members above it, which is well within the byte range.
        /// </summary>
        tFDV_Count
    }
    #endregion Namespace AppLimits_ENUMs_h
    #endregion Namespace ProcessTarget_ENUMs_h
    #endregion Enumeration Templates
}
