/*
 * Declares fixed-layout structs and byte-sized enums that mirror binary records: a per-channel
 * setup block, PROM data blocks, UBib file headers for fluids, materials, comments and KNZ data,
 * and small serial-port and option records, so they can be marshaled to and from raw bytes. Every
 * struct here is either sequential with Pack=1, so each field begins right after the previous one
 * with no padding, or explicit with two members overlapping at offset 0. Fixed-length arrays are
 * inlined through ByValArray with SizeConst, so their element counts are part of the byte layout.
 * The setup and file structs nest the smaller blocks, so a size change in any inner block moves
 * every later offset in the outer one.
 */
namespace LordeNo.DataSource.ArmFluxus.Raw {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Aggregates the per-channel setup blocks in a fixed order with no padding, so each block's
    /// offset is the sum of the sizes of all blocks declared before it. Moving, removing or
    /// resizing any member shifts the offsets of everything after it, including the trailing
    /// Reserved bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PhysChannelSetup {
        
        /// <summary>
        /// ChannelID is the first block, so it starts at offset 0 of the setup and, inside
        /// tBI_PhysChannelSetupFile, right after the blob header.
        /// </summary>
        internal tBI_ChannelID ChannelID;
        
        internal tBI_ChannelNameAndTagStrings ChannelNameAndTagStrings;
        
        internal tBI_PipeGeometry PipeGeometry;
        
        internal tBI_PipeLayers PipeLayers;
        
        internal tBI_SensorUse SensorToUse;
        
        internal tBI_SensorMount SensorMount;
        
        internal tBI_SensorFallbackValues SensorFallbackValues;
        
        internal tBI_InlineSensor InlineSensor;
        
        internal tBI_WaveInjector WaveInjector;
        
        internal tBI_ProfileCorr ProfileCorr;
        
        internal tBI_HeatFlowSetup HeatFlowSetup;
        
        internal tBI_DisturbSource DisturbSource;
        
        internal tBI_Fluid Fluid;
        
        internal tBI_PSD PSD;
        
        internal tBI_GainLimit GainLimit;
        
        internal tBI_DSPWindowCorr DSPWindowCorr;
        
        internal tBI_DSPUserThresholds DSPUserThresholds;
        
        internal tBI_CorrFunctions CorrFunctions;
        
        internal tBI_CutOffFlow CutOffFlow;
        
        internal tBI_MaxFlowVelocity MaxFlowVelocity;
        
        internal tBI_TempDiffLowCut TempDiffLowCut;
        
        internal tBI_NoiseTrek NoiseTrek;
        
        internal tBI_Damping Damping;
        
        internal tBI_PrimaryMRandUnits PrimaryMRandUnits;
        
        internal tBI_InputsLinkage InputsLinkage;
        
        internal tBI_RemoteActionsLinkage RemoteActionsLinkage;
        
        internal tBI_LimitValueDetect LimitValueDetect;
        
        internal tBI_MultiPointCalibration MultiPointCalib;
        
        internal tBI_ConfigFlags ConfigFlags;
        
        internal tBI_MiscSetups MiscSetups;
        
        internal tBI_EmptyPipeDetection EmptyPipeDetection;
        
        internal tBI_SensorUsed SensorUsed;
        
        internal tBI_CurrentTotalizers CurrentTotalizers;
        
        internal tBI_WallThicknessMeasure WallThicknessMeasure;
        
        internal tBI_HPISetups HPISetups;
        
        /// <summary>
        /// The 180 reserved bytes close the block; like every ByValArray field here, a default
        /// instance holds null in this field rather than a zero-filled array.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=180)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Pairs the common blob header with one channel setup, header first, so the setup data begins
    /// right after the header's last byte.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PhysChannelSetupFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        internal tBI_PhysChannelSetup Data;
    }
    
    /// <summary>
    /// Holds one 260-byte record: a 4-byte option word followed by 256 PROM bytes (4 + 256 = 260
    /// with Pack=1).
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PicmodPromData {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// The 256 bytes are stored inline in the record, not as a pointer, so they count fully
        /// toward the struct size.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
        internal byte[] PicmodProm;
    }
    
    /// <summary>
    /// Has no array of records, so its marshaled size stops after PicmodPromsNumber, a 4-byte count
    /// that starts 32 bytes past the end of the blob header.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PicmodPromFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] Reserved;
        
        internal uint PicmodPromsNumber;
    }
    
    /// <summary>
    /// Fills 48 bytes: four 4-byte words (16), five floats (20) and 12 reserved bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PipeGeometry {
        
        internal uint DasaPipeID;
        
        internal uint PipeDesc;
        
        internal uint GeometryOptBits;
        
        internal uint GeometryID;
        
        /// <summary>
        /// Inlined as five R4 values, 20 bytes, directly after GeometryID at offset 16.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=5, ArraySubType=System.Runtime.InteropServices.UnmanagedType.R4)]
        public float[] GeometryParams;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=12)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Stores the four layers in the fixed order Coating, PipeWall, Lining1, Lining2, each a full
    /// tBI_MaterialLayer, then Roughness and 24 reserved bytes; that order is part of the byte
    /// layout.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PipeLayers {
        
        internal uint InfoOptBits;
        
        internal tBI_MaterialLayer Coating;
        
        internal tBI_MaterialLayer PipeWall;
        
        internal tBI_MaterialLayer Lining1;
        
        internal tBI_MaterialLayer Lining2;
        
        internal float Roughness;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=24)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PreProfileCalibration {
        
        internal tEnumUsage Usage;
        
        internal float CalibSlope;
        
        internal float CalibOffset;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_PrimaryMRandUnits {
        
        internal uint InfoOptBits;
        
        internal tEnumPrimaryMeasResult PrimaryMR;
        
        internal tEnumUnitFlowVelocity FlowVelocity;
        
        internal tEnumUnitVolumeFlow VolumeFlow;
        
        internal tEnumUnitVolume VolumeTotal;
        
        internal tEnumUnitMassFlow MassFlow;
        
        internal tEnumUnitMass MassTotal;
        
        internal tEnumUnitHeatFlow HeatFlow;
        
        internal tEnumUnitHeat HeatTotal;
        
        internal FluidListMode_t FluidListMode;
        
        internal UnitFractionMol_t FractionMol;
        
        internal UnitFractionMass_t FractionMass;
        
        internal UnitFractionVolume_t FractionVolume;
        
        internal UnitConcentration_t Concentration;
        
        /// <summary>
        /// The 23-byte tail is odd-sized; with Pack=1 no filler is added, so the struct ends
        /// exactly after it.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=23)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_ProfileCorr {
        
        internal uint InfoOptBits;
        
        internal tEnumUsage Usage;
        
        /// <summary>
        /// LTIParams has a generated anonymous type; its bytes sit between Usage and CalFactorCorr,
        /// so its size decides where CalFactorCorr and DisturbSourceDistance start.
        /// </summary>
        internal Anonymous_89f88467_0e8b_423a_a7cd_82dae1f4ba9b LTIParams;
        
        internal tBI_CoeffCont CalFactorCorr;
        
        internal float DisturbSourceDistance;
        
        /// <summary>
        /// Because Pack=1 adds no alignment padding, the block's total size is exactly the sum of
        /// its member sizes ending with these 227 bytes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=227)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Takes 16 bytes: 1-byte Enabled, 4-byte InfoOptBits, 2-byte InputName and 9 reserved bytes (1
    /// + 4 + 2 + 9 = 16).
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_RemoteActionLink {
        
        internal byte Enabled;
        
        /// <summary>
        /// Sits at offset 1 because Pack=1 inserts no padding after the one-byte Enabled field;
        /// default packing would place it at offset 4.
        /// </summary>
        internal uint InfoOptBits;
        
        /// <summary>
        /// InputName is two raw bytes, not a string; the marshaler applies no character set to it.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=2)]
        internal byte[] InputName;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=9)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Holds 15 link slots of 16 bytes each between a 4-byte option word and 12 reserved bytes: 4 +
    /// 15 × 16 + 12 = 256 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_RemoteActionsLinkage {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// SignalLock is slot 1 at offset 4; each following slot adds 16, so NoCalcChanUse, the
        /// sixth, starts at 4 + 5 × 16 = 84.
        /// </summary>
        internal tBI_RemoteActionLink SignalLock;
        
        internal tBI_RemoteActionLink ResetTotalizer;
        
        internal tBI_RemoteActionLink HoldTotalizer;
        
        internal tBI_RemoteActionLink ActivateFastFood;
        
        /// <summary>
        /// The numbered Reserved_05 to Reserved_15 entries are full tBI_RemoteActionLink records,
        /// so removing Reserved_05 would move NoCalcChanUse and every later slot back by 16 bytes.
        /// </summary>
        internal tBI_RemoteActionLink Reserved_05;
        
        internal tBI_RemoteActionLink NoCalcChanUse;
        
        internal tBI_RemoteActionLink Reserved_07;
        
        internal tBI_RemoteActionLink Reserved_08;
        
        internal tBI_RemoteActionLink Reserved_09;
        
        internal tBI_RemoteActionLink Reserved_10;
        
        internal tBI_RemoteActionLink Reserved_11;
        
        internal tBI_RemoteActionLink Reserved_12;
        
        internal tBI_RemoteActionLink Reserved_13;
        
        internal tBI_RemoteActionLink Reserved_14;
        
        internal tBI_RemoteActionLink Reserved_15;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=12)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Packs SD card parameters into 36 bytes: four uint fields (16), three single bytes (3),
    /// OEM_ID (2), ProdSN (4), ProdName (7), ProdRev (2) and Date (2).
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SDCardInfo {
        
        internal uint BlkSize;
        
        internal uint NbrBlks;
        
        internal uint ClkFreq;
        
        internal uint Timeout;
        
        internal byte CardType;
        
        internal byte HighCapacity;
        
        internal byte ManufID;
        
        /// <summary>
        /// OEM_ID begins at offset 19, an odd address; Pack=1 is what prevents a filler byte before
        /// it.
        /// </summary>
        internal ushort OEM_ID;
        
        internal uint ProdSN;
        
        /// <summary>
        /// ProdName is kept as seven raw bytes; the struct applies no text encoding.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=7)]
        internal byte[] ProdName;
        
        internal ushort ProdRev;
        
        internal ushort Date;
    }
    
    /// <summary>
    /// Same 260-byte shape as tBI_PicmodPromData: a 4-byte option word then 256 inline bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensPromData {
        
        internal uint InfoOptBits;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=256)]
        internal byte[] SensProm;
    }
    
    /// <summary>
    /// Like tBI_PicmodPromFile, this holds only the blob header, 32 reserved bytes and a 4-byte
    /// count, with no record array inside the struct.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensPromFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] Reserved;
        
        internal uint SensPromsNumber;
    }
    
    /// <summary>
    /// Takes 48 bytes: two 4-byte words (8), five floats (20), Tolerance_ns (4) and 16 reserved
    /// bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensorFallbackValues {
        
        internal uint InfoOptBits;
        
        internal uint TransDesc;
        
        internal float PiezoAngle_deg;
        
        internal float SoundSpeedMin;
        
        internal float SoundSpeedMax;
        
        internal float SoundPathLength;
        
        internal float EdgeOffset;
        
        internal uint Tolerance_ns;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// Also 48 bytes: InfoOptBits (4), four floats (16), SoundPathsNumber (4), AddCableLength (4)
    /// and 20 reserved bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensorMount {
        
        internal uint InfoOptBits;
        
        internal float SoundPathDeviation;
        
        internal float AxisDeviation;
        
        internal float CompassAngle_deg;
        
        internal float Distance;
        
        internal uint SoundPathsNumber;
        
        internal float AddCableLength;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=20)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensorUse {
        
        internal uint InfoOptBits;
        
        internal tEnumSensorUse SensorToUse;
        
        /// <summary>
        /// TransType is one byte and follows an enum whose width is set by tEnumSensorUse, so
        /// TransDesc lands wherever those two end, possibly on an unaligned offset.
        /// </summary>
        internal byte TransType;
        
        internal uint TransDesc;
        
        /// <summary>
        /// TransName is eight raw bytes; no string marshaling is applied.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
        internal byte[] TransName;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=11)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_SensorUsed {
        
        internal uint InfoOptBits;
        
        internal tEnumSensorUse SensorUsed;
        
        /// <summary>
        /// SerialNumber is 16 raw bytes; SensorClass follows directly, so NominalFrequency begins
        /// one byte after it with no padding.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] SerialNumber;
        
        internal byte SensorClass;
        
        internal uint NominalFrequency;
        
        internal uint MaterialDesc;
        
        internal float PiezoAngle_deg;
        
        internal float SoundSpeed;
        
        internal float SoundPathLength;
        
        internal float EdgeOffset;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=15)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// With Pack=1 the size is InfoOptBits (4) + the size of Usage + TempDiff (4) + 7 reserved
    /// bytes, with no rounding up.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_TempDiffLowCut {
        
        internal uint InfoOptBits;
        
        internal tEnumUsage Usage;
        
        internal float TempDiff;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=7)]
        internal byte[] Reserved;
    }
    
    /// <summary>
    /// An 8-byte item header: a 4-byte descriptor and a 4-byte size.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibCommentItemUTF8 {
        
        internal uint Desc;
        
        internal uint ByteSize;
    }
    
    /// <summary>
    /// Has the same 8-byte shape as tBI_UBibCommentItemUTF8; the two differ only in the name of the
    /// second word.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibCommentItemWideChar {
        
        internal uint Desc;
        
        internal uint Length;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibCommentsFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        /// <summary>
        /// isUTF8Coding is a single byte; together with the 31 reserved bytes after it, it fills
        /// the same 32-byte gap between blob header and count that the other file headers reserve.
        /// </summary>
        internal byte isUTF8Coding;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=31)]
        internal byte[] ReservedHeader;
        
        /// <summary>
        /// CountOfComments is the last member; no comment items are part of this struct, so its
        /// marshaled size ends here.
        /// </summary>
        internal uint CountOfComments;
    }
    
    /// <summary>
    /// Carries one fluid record: name, properties, coefficients and defaults first, then
    /// MyDataHash, then device binding, localized names, user adjusts and info data, all at fixed
    /// offsets.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibFluidData {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// Name is 25 unsigned 16-bit values (50 bytes) marshaled as U2 numbers rather than
        /// characters, so no string conversion or terminator handling happens during marshaling.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=25, ArraySubType=System.Runtime.InteropServices.UnmanagedType.U2)]
        internal ushort[] Name;
        
        internal tBI_BibFluidProps Props;
        
        internal sHPIAddCoeffsBI_t HPIAddCoeffs;
        
        internal float BulkFactor;
        
        /// <summary>
        /// Each of the two polynomial arrays is three R4 values, 12 bytes, inlined in declaration
        /// order.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3, ArraySubType=System.Runtime.InteropServices.UnmanagedType.R4)]
        internal float[] AbsorbMax_PolyCoeffs;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=3, ArraySubType=System.Runtime.InteropServices.UnmanagedType.R4)]
        internal float[] AbsorbMaxFrq_PolyCoeffs;
        
        internal float MagicDefaultVal;
        
        internal float AnalyticDefaultVal;
        
        internal tKnzResultIs AnalyticDefaultValIs;
        
        internal byte AnaRangeIndex1n;
        
        internal byte UniqueHashHelper;
        
        /// <summary>
        /// The 43 reserved bytes sit directly before MyDataHash, so growing any earlier member
        /// without shrinking this array moves the hash field.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=43)]
        internal byte[] Reserved;
        
        internal ushort MyDataHash;
        
        /// <summary>
        /// BindToDeviceSerialNo is 16 raw bytes, the same width as SerialNumber in tBI_SensorUsed.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=16)]
        internal byte[] BindToDeviceSerialNo;
        
        internal ushort BindTo_KEY;
        
        internal tBI_BibLocalizedNames LocalizedNames;
        
        internal tBI_UserFluidUserAdjusts UserAdjusts;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=14)]
        internal byte[] OutOfHashReserved;
        
        internal tBI_BibInfoData BibInfoData;
    }
    
    /// <summary>
    /// After the blob header come 32 reserved bytes, a one-byte count, a two-byte item size and one
    /// pad byte: 36 bytes in total.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibFluidsFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] Reserved;
        
        /// <summary>
        /// FluidsNumber is one byte, so a file can state at most 255 fluids.
        /// </summary>
        internal byte FluidsNumber;
        
        /// <summary>
        /// FluidDataItemSize starts 33 bytes after the blob header, an odd offset, and as a ushort
        /// it caps the stated item size at 65535 bytes.
        /// </summary>
        internal ushort FluidDataItemSize;
        
        /// <summary>
        /// Reserved_0 completes the count and size fields to a 4-byte group (1 + 2 + 1).
        /// </summary>
        internal byte Reserved_0;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibKNZData {
        
        internal uint InfoOptBits;
        
        internal tBI_DescAndHash FluidDescAndHash;
        
        internal uint BibInfoBits;
        
        internal tBI_KNZBasicCell CellMAIN;
        
        internal tBI_KNZBasicCell CellAUX;
        
        internal tBI_KNZResultMixer ResultMixer;
        
        internal tBI_KNZAnyToUser AnyToUser;
        
        internal tBI_KNZOutputPads OutputPads;
        
        /// <summary>
        /// RangeTable holds four tBI_KNZRangeTableItem structs inlined back to back; the element
        /// type's own layout decides the array's byte length.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=4, ArraySubType=System.Runtime.InteropServices.UnmanagedType.Struct)]
        internal tBI_KNZRangeTableItem[] RangeTable;
        
        internal tKNZCalcOrder CalcOrder;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=273)]
        internal byte[] Reserved;
        
        /// <summary>
        /// MyDataHash is the final member, after 273 reserved bytes, so it occupies the record's
        /// last two bytes.
        /// </summary>
        internal ushort MyDataHash;
    }
    
    /// <summary>
    /// Same shape as the fluids header: one-byte KNZNumber (at most 255), two-byte KNZDataItemSize
    /// and one pad byte after the 32 reserved bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibKNZFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] Reserved;
        
        internal byte KNZNumber;
        
        internal ushort KNZDataItemSize;
        
        internal byte Reserved_0;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibMaterialData {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// Name uses the same 25 × U2 layout as the fluid record's Name.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=25, ArraySubType=System.Runtime.InteropServices.UnmanagedType.U2)]
        internal ushort[] Name;
        
        internal tBI_BibMaterialProps Props;
        
        internal byte UniqueHashHelper;
        
        internal tBI_CoeffCont ReservedCont;
        
        /// <summary>
        /// The 73 reserved bytes precede MyDataHash; LocalizedNames, 54 more reserved bytes and
        /// BibInfoData follow it.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=73)]
        internal byte[] Reserved;
        
        internal ushort MyDataHash;
        
        internal tBI_BibLocalizedNames LocalizedNames;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=54)]
        internal byte[] ReservedOutOfHash;
        
        internal tBI_BibInfoData BibInfoData;
    }
    
    /// <summary>
    /// Materials header with the same 36 bytes after the blob header as the fluids and KNZ headers,
    /// so MaterialsNumber also tops out at 255.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UBibMaterialsFile {
        
        internal tBI_ArmFlxBlobHeader ArmFlxBlobHeader;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        internal byte[] Reserved;
        
        internal byte MaterialsNumber;
        
        internal ushort MaterialDataItemSize;
        
        internal byte Reserved_0;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_UserFluidUserAdjusts {
        
        /// <summary>
        /// Unlike most blocks here, the option word is a 2-byte ushort, so DensityAtBC starts at
        /// offset 2.
        /// </summary>
        internal ushort InfoOptBits;
        
        internal float DensityAtBC;
        
        internal float FlowCaliFactor;
        
        internal float AnalyticDefaultVal;
        
        internal tKnzResultIs AnalyticSelector;
        
        internal byte AnaRangeIndex1n;
        
        internal float MagicDefaultVal;
        
        /// <summary>
        /// The defaults and their MIN/MAX pairs are separate floats; nothing in the struct keeps a
        /// default between its MIN and MAX.
        /// </summary>
        internal float AnalyticDefaultVal_MIN;
        
        internal float AnalyticDefaultVal_MAX;
        
        internal float MagicDefaultVal_MIN;
        
        internal float MagicDefaultVal_MAX;
        
        internal uint LoggMe;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_WallThicknessMeasure {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// Sensor and Setup use generated anonymous types whose sizes determine where the 20
        /// reserved bytes start.
        /// </summary>
        internal Anonymous_488628cd_914e_408d_9858_9d6d763269cf Sensor;
        
        internal Anonymous_d9be638f_6213_4030_9b3e_7e783ad20802 Setup;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=20)]
        internal byte[] Reserved;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tBI_WaveInjector {
        
        internal uint InfoOptBits;
        
        /// <summary>
        /// WithSensorBox is one byte, so WIJType starts at offset 5 and the seven floats start at 5
        /// plus the size of tEnumWIJType, with no alignment padding.
        /// </summary>
        internal byte WithSensorBox;
        
        internal tEnumWIJType WIJType;
        
        internal float Height;
        
        internal float Length;
        
        internal float Offset;
        
        internal float SensorPosition;
        
        internal float KAlpha;
        
        internal float TransitTime;
        
        internal float ProjectedSoundPath;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=27)]
        internal byte[] Reserved;
    }

    /// <summary>
    /// Lists the serial settings in the order baud rate, data bits, stop bits, parity, handshake;
    /// each is a two-member wrapper declared below, so the total is the sum of their sizes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tCOMsetupBI {
        
        internal tEnumCOM_baudrate Baudrate;
        
        internal tEnumCOM_databits DataBits;
        
        internal tEnumCOM_stopbits StopBits;
        
        internal tEnumCOM_parity Parity;
        
        internal tEnumCOM_handshake Handshake;
    }
    
    /// <summary>
    /// Byte-backed, so a value occupies one byte in any record that embeds it; 0 means Unknown,
    /// which is also what a zeroed or default value reads as.
    /// </summary>
    internal enum tCfgExSafety : byte {
        
        tCfgExSafety_Unknown = 0,
        
        tCfgExSafety_None = 1,
        
        tCfgExSafety_IA = 2,
        
        tCfgExSafety_IB = 3,
        
        tCfgExSafety_IC = 4,
    }
    
    /// <summary>
    /// Takes 7 bytes: three single bytes then a 4-byte Options word at offset 3, which Pack=1
    /// leaves unaligned.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tChanStorageOptions {
        
        internal byte ChanID;
        
        internal byte DoLogg;
        
        internal byte DoSerialOut;
        
        internal uint Options;
    }

    /// <summary>
    /// Four byte-sized thresholds in front/back, upper/lower order, 4 bytes in total.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tDSPThresholdsBI {
        
        internal byte FrontUpper;
        
        internal byte FrontLower;
        
        internal byte BackUpper;
        
        internal byte BackLower;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tDescTab {
        
        internal DescTabBI_t m;
    }
    
    /// <summary>
    /// Byte-backed; a zeroed byte maps to EmbedFileDataType_Unknown.
    /// </summary>
    internal enum tEmbedFileDataType : byte {
        
        EmbedFileDataType_Unknown = 0,
        
        EmbedFileDataType_Text = 1,
        
        EmbedFileDataType_Binary = 2,
    }
    
    internal enum tEmbedFileKind : byte {
        
        EmbedFileData_User = 0,
        
        EmbedFileData_SystemUser = 1,
        
        EmbedFileData_SystemNoProtocol = 2,
        
        EmbedFileData_SystemMQTT = 3,
        
        EmbedFileData_SystemSMTP = 4,
        
        /// <summary>
        /// EmbedFileData_Count equals the number of kinds above it (0 through 4), so it is a count,
        /// not a kind.
        /// </summary>
        EmbedFileData_Count = 5,
    }

    /// <summary>
    /// Overlays the enum and a 32-bit integer at offset 0, so writing one member changes what the
    /// other reads, and AsIntXX exposes the raw stored number. If BusModuleMode_t is narrower than
    /// uint, assigning AsEnum rewrites only its own bytes and leaves the rest of AsIntXX as it was.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumBusModuleMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal BusModuleMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    /// <summary>
    /// The two members are laid out one after the other with no padding; despite their Union names
    /// they do not overlap each other, since the struct is sequential.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumCOM_baudrate {
        
        internal Anonymous_373fa3ab_4b6d_405d_8b8e_126eaba64b04 Union1;
        
        internal Anonymous_26849a50_7fad_4cad_9703_49c33a38486a Union2;
    }
    
    /// <summary>
    /// Same two-member sequential shape as tEnumCOM_baudrate.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumCOM_databits {
        
        internal Anonymous_7ce6fc25_96e2_47ed_8a98_2298deaeae99 Union1;
        
        internal Anonymous_00a28340_f7cd_4905_8c78_da08eefc28d5 Union2;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumCOM_handshake {
        
        internal Anonymous_97a7bccf_c6d6_47f4_9963_03ed675bfc6c Union1;
        
        internal Anonymous_58ae76dc_7a0e_456e_a659_d0bcd4e347ab Union2;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumCOM_parity {
        
        internal Anonymous_567329aa_9745_4cd6_830e_28b2bc9b93a9 Union1;
        
        internal Anonymous_00bd5c86_bb89_4d7d_8f39_abe9b4dec8a7 Union2;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumCOM_stopbits {
        
        internal Anonymous_b7adf178_bee3_4285_9bbc_dcc793bf1548 Union1;
        
        internal Anonymous_d8ad6a94_4c80_4d2c_b6f5_de32ea7603bf Union2;
    }
    
    /// <summary>
    /// Same overlay as tEnumBusModuleMode: AsEnum and AsIntXX share offset 0, so each reads the
    /// other's bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumCalcChanCalculationType {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal CalcChanCalculationType_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumCalcChanSrcSignHandling {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal CalcChanSrcSignHandling_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumChannelPipeConfig {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal ChannelPipeConfig_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    /// <summary>
    /// Here the overlaid enum is tcTK_Equation; AsIntXX reads the same bytes as a uint.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumEquID {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal tcTK_Equation AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumErrMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal OutputErrMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumHPIM_FwCfgMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal HPIMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumInputErrMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal InputErrMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumInputPhyProp {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal InputPhyProp_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    /// <summary>
    /// Unlike tEnumLimitTriggerFunction, which overlays the same TriggerFunction_t with a uint,
    /// this pairs it with a byte, so AsIntXX reads only the byte at offset 0.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumInputTrgFun {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal TriggerFunction_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal byte AsIntXX;
    }
    
    /// <summary>
    /// Sequential like the COM wrappers: Union1 and Union2 follow each other rather than
    /// overlapping.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
    internal struct tEnumLTIInterpolation {

        internal Anonymous_f20b4dc7_a454_4284_8347_6945301ed35a Union1;

        internal Anonymous_1798f741_57d8_4776_be66_f33147657462 Union2;
    }
    
    /// <summary>
    /// Uses the same TriggerFunction_t as tEnumInputTrgFun but overlays a 4-byte uint at offset 0.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumLimitTriggerFunction {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal TriggerFunction_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumLimitTriggerMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal LimitTriggerMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
    
    /// <summary>
    /// As with the other explicit wrappers, both members start at offset 0, so the struct is at
    /// least as large as the larger of them.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct tEnumNoiseTrekMode {
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal NoiseTrekMode_t AsEnum;
        
        [System.Runtime.InteropServices.FieldOffsetAttribute(0)]
        internal uint AsIntXX;
    }
}
