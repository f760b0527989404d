// Classes of the FLUXUS XML file format (schema Schemas/FluxusV1.xsd, namespace
// http://www.schemas.telvetia.com/fluxus/V1), in the form XmlSerializer reads and writes: public fields,
// "xxxSpecified" flags for optional values, Items/ItemsElementName for choices. Written from the
// members their callers (file reader/writer, blob GetData/Update, the setup wrappers) use.
namespace LordeNo.DataSource.Common.Generated
{
    using System;
    using System.Xml.Serialization;

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class AnalyticCalibrationSample
    {
        /// <summary>
        /// XmlSerializer writes each field that has no attribute as a child element named after the
        /// field. Value-type fields such as Number have no matching Specified flag, so they are
        /// always written, and a missing element on read leaves the default, 0 here. A value above
        /// 65535 makes deserialization fail, because it cannot be parsed as a ushort.
        /// </summary>
        public ushort Number;
        public string Name;
        /// <summary>
        /// Start is written in xs:dateTime text form. Its DateTimeKind decides the suffix: Utc gets
        /// a trailing Z, Local gets an offset, and Unspecified gets none.
        /// </summary>
        public System.DateTime Start;
        public byte SelectedAnalytics;
        public double ReferenceValue;
        public double SampleValue;
        /// <summary>
        /// The array is written as a Conditions wrapper element holding one RIDValuePair element
        /// per entry. A null array leaves out the wrapper entirely, while an empty array writes an
        /// empty wrapper. On read, a missing wrapper leaves the field null.
        /// </summary>
        public RIDValuePair[] Conditions;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class AnalyticCalibrationSampleContainer
    {
        public System.DateTime MeasurementStart;
        public string MeasurementPointName;
        public string MeasurementPointID;
        public string Channel;
        /// <summary>
        /// When a reference-type member is null, it is left out of the output. Otherwise its
        /// instance is written as a nested element holding its own field elements.
        /// </summary>
        public AnalyticsCorrection UsedCorrection;
        public DescAndHash Fluid;
        /// <summary>
        /// Each entry is written as an AnalyticCalibrationSample element inside a Samples wrapper.
        /// </summary>
        public AnalyticCalibrationSample[] Samples;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Analytics
    {
        public AnalyticsOutput[] Outputs;
        /// <summary>
        /// The byte array is written as base64 text; for example, the bytes 01 02 03 become "AQID".
        /// A null array writes no element.
        /// </summary>
        public byte[] BinaryData;
        /// <summary>
        /// DescAndHash carries two uint elements, Desc and Hash, both always written when the
        /// instance is not null.
        /// </summary>
        public DescAndHash FluidDescriptor;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class AnalyticsCorrection
    {
        /// <summary>
        /// XmlSerializer pairs Usage_enum with the bool named Usage_enumSpecified. On write,
        /// Usage_enum is written only when that flag is true; on read, the flag is set to true only
        /// when the element is present. The flag itself is XmlIgnore, so it never appears in the
        /// XML. Setting Usage_enum without raising the flag drops the value.
        /// </summary>
        public uint Usage_enum;
        [XmlIgnore] public bool Usage_enumSpecified;
        /// <summary>
        /// Example: with ResultOffset set to 0.5 and ResultOffsetSpecified left false, nothing is
        /// written, and reading the result back gives 0 with the flag false.
        /// </summary>
        public double ResultOffset;
        [XmlIgnore] public bool ResultOffsetSpecified;
        /// <summary>
        /// Each coefficient has its own Specified flag, so SoundSpeedCoeff0 can be present while
        /// SoundSpeedCoeff1 is absent, and the reverse.
        /// </summary>
        public double SoundSpeedCoeff0;
        [XmlIgnore] public bool SoundSpeedCoeff0Specified;
        public double SoundSpeedCoeff1;
        [XmlIgnore] public bool SoundSpeedCoeff1Specified;
        [XmlIgnore] public bool SoundSpeedSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class AnalyticsOutput
    {
        public byte AnalyticResult;
        public string UserName;
        public string UserUnit;
        /// <summary>
        /// Only UserPrecision is optional through a flag. UserName and UserUnit are left out only
        /// when null, and AnalyticResult is always written.
        /// </summary>
        public uint UserPrecision;
        [XmlIgnore] public bool UserPrecisionSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class CalculationChannel
    {
        public ChannelIDandNames IDandNames;
        public ChannelAlarms Alarms;
        /// <summary>
        /// Each entry becomes a CalculationChannelCalculation element inside a Calculation wrapper.
        /// </summary>
        public CalculationChannelCalculation[] Calculation;
        public ChannelPrimaryResultAndUnits PrimaryResultAndUnits;
        public ChannelDampings Dampings;
        public ChannelRemoteActions RemoteActions;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class CalculationChannelCalculation
    {
        /// <summary>
        /// Each node becomes a CalculationChannelCalculationNode element inside a Nodes wrapper.
        /// </summary>
        public CalculationChannelCalculationNode[] Nodes;
        public bool ErrorOnImport;
        public uint CalculationType_ENUM;
        public string Calculation;
        public bool isCalcMean;
        public bool isIgnoreFailInput;
        public bool isScaleValue;
        /// <summary>
        /// ScaleSlope and ScaleOffset are written whatever isScaleValue holds; the serializer does
        /// not look at that flag.
        /// </summary>
        public double ScaleSlope;
        public double ScaleOffset;
        /// <summary>
        /// These doubles use xs:double text, so NaN is written as "NaN" and infinities as "INF" and
        /// "-INF". That text reads back to the same values.
        /// </summary>
        public double LowCutPOS;
        public double LowCutNEG;
        public double HighClipPOS;
        public double HighClipNEG;
        /// <summary>
        /// The _ENUM fields are plain uints, so they are written as decimal numbers rather than as
        /// enum names.
        /// </summary>
        public uint HighClipModePOS_ENUM;
        public uint HighClipModeNEG_ENUM;
        public uint InfoOptBits;
        public string NonPrimaryResultSourceItemRID;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class CalculationChannelCalculationNode
    {
        public uint SignHandling_ENUM;
        public string SourceChannel;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelAlarms
    {
        /// <summary>
        /// Each alarm becomes a ChannelAlarmsAlarm element inside an Alarm wrapper.
        /// </summary>
        public ChannelAlarmsAlarm[] Alarm;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelAlarmsAlarm
    {
        public bool Enabled;
        public string SourceItemRID;
        public uint Function_ENUM;
        public uint Mode_ENUM;
        public double Trigger;
        public double Hysterese;
        public double HoldInterval;
        public double GlitchInterval;
        public double FailDelay;
        public string RNrID;
        /// <summary>
        /// CtrlBits is written as one decimal number. Its individual bits have no separate
        /// elements.
        /// </summary>
        public ushort CtrlBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelDampings
    {
        public double Time;
        public double ProcErrorDelay;
        public uint InfoOptBits;
        /// <summary>
        /// ChannelDampingsDynamic.Time is a uint, unlike the double Time above. A fractional value
        /// such as 1.5 in that element therefore fails to parse on read.
        /// </summary>
        public ChannelDampingsDynamic Dynamic;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelDampingsDynamic
    {
        public uint Time;
        public float Threshold;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelIDandNames
    {
        public bool isActive;
        public string MeasPoint;
        public string MeasPointID;
        public string ChannelID;
        public bool isValid;
        public uint InfoOptBits;
        /// <summary>
        /// Type is the only member of ChannelIDandNames that is optional through a flag. The
        /// strings are left out only when null.
        /// </summary>
        public uint Type;
        [XmlIgnore] public bool TypeSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelPrimaryResultAndUnits
    {
        public ChannelPrimaryResultAndUnitsUnits Units;
        public uint PrimaryMeasResult_ENUM;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelPrimaryResultAndUnitsUnits
    {
        /// <summary>
        /// All eleven unit codes are value types without flags, so each is always written, as 0 if
        /// never set.
        /// </summary>
        public uint FlowVelocity_ENUM;
        public uint VolumeFlow_ENUM;
        public uint VolumeTotal_ENUM;
        public uint MassFlow_ENUM;
        public uint MassTotal_ENUM;
        public uint HeatFlow_ENUM;
        public uint HeatTotal_ENUM;
        public uint Concentration_ENUM;
        public uint FractionMol_ENUM;
        public uint FractionMass_ENUM;
        public uint FractionVolume_ENUM;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ChannelRemoteActions
    {
        /// <summary>
        /// Each RemoteAction member becomes its own nested element. A null one is simply left out.
        /// </summary>
        public RemoteAction SignalLock;
        public RemoteAction StopTotalizer;
        public RemoteAction ResetTotalizer;
        public RemoteAction ActivateFastFood;
        public RemoteAction NoCalcChanUse;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class CharacteristicCurves
    {
        /// <summary>
        /// SpecBits and the bools SBMagicBit and SBEnabled are all written separately. The
        /// serializer does not keep the bools consistent with the bits.
        /// </summary>
        public uint SpecBits;
        public uint EquID_ENUM;
        /// <summary>
        /// K_0_ through K_7_ have no Specified flag and are always written. Only K_8_ is optional.
        /// </summary>
        public double K_0_;
        public double K_1_;
        public double K_2_;
        public double K_3_;
        public double K_4_;
        public double K_5_;
        public double K_6_;
        public double K_7_;
        public double K_8_;
        /// <summary>
        /// Example: a curve with K_8_ = 2.5 but K_8_Specified false is written without K_8_, and
        /// reading it back gives K_8_ = 0.
        /// </summary>
        [XmlIgnore] public bool K_8_Specified;
        public double Bounds_Xmin;
        public double Bounds_Xmax;
        public double Bounds_Ymin;
        public double Bounds_Ymax;
        public bool SBMagicBit;
        public bool SBEnabled;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Coat
    {
        public bool isEnabled;
        public double Thickness;
        public double Soundspeed;
        public double Roughness;
        public uint PropertyBits;
        public double Damping;
        /// <summary>
        /// Item holds either a DescAndHash, written as a DescAndHash element, or a boxed uint,
        /// written as a Descriptor element. The runtime type picks the element name. On read,
        /// whichever of the two is present sets Item, so callers must test its type. Any other type
        /// cannot be serialized.
        /// </summary>
        [XmlElement("DescAndHash", typeof(DescAndHash))]
        [XmlElement("Descriptor", typeof(uint))]
        public object Item;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Connection
    {
        public uint Baudrate_ENUM;
        public uint Databits_ENUM;
        public uint Stopbits_ENUM;
        public uint Parity_ENUM;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DescAndHash
    {
        /// <summary>
        /// Both values are written as child elements, not attributes, and both appear whenever the
        /// instance is not null.
        /// </summary>
        public uint Desc;
        public uint Hash;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Device
    {
        public bool isWIJequipped;
        public bool isKNZequipped;
        public bool isNoiseTrekEquipped;
        public bool isFastFoodUnEquipped;
        public DeviceFirmwareVersion FirmwareVersion;
        public DeviceUpdateProtection UpdateProtection;
        public uint InfoOptBits;
        public string SerialNumber;
        public DeviceBusModuleVersion BusModuleVersion;
        /// <summary>
        /// ProductionDate and ConfigDate are plain strings, so the serializer does not check their
        /// format.
        /// </summary>
        public string ProductionDate;
        public string ConfigDate;
        public DeviceMacAdress MacAdress;
        /// <summary>
        /// Channels, ProcessInputs and ProcessOutputs are each written as a wrapper element holding
        /// one element per entry, named after the entry's class (DeviceChannel, DeviceProcessInput,
        /// DeviceProcessOutput).
        /// </summary>
        public DeviceChannel[] Channels;
        public DeviceProcessInput[] ProcessInputs;
        public DeviceProcessOutput[] ProcessOutputs;
        public bool isPortableDevice;
        public byte FieldBus_enum;
        public bool isInputsViaBusSupported;
        /// <summary>
        /// isInputsViaBusSupported, Frontend_ENUM, IsCrtTableActive, isV25Imported and the two
        /// diameter limits are the optional members of Device. Each is written only when its
        /// Specified flag is true.
        /// </summary>
        [XmlIgnore] public bool isInputsViaBusSupportedSpecified;
        public bool isLowCostFluxus;
        public bool isGASequipped;
        public bool isBMSWaitEquipped;
        public uint HPIM_FwCfgMode_ENUM;
        public uint PIOX_FwCfgMode_ENUM;
        public byte Frontend_ENUM;
        [XmlIgnore] public bool Frontend_ENUMSpecified;
        public uint TransducerEnabler;
        public byte DeviceType_ENUM;
        public byte PowerSupply_ENUM;
        public bool IsCrtTableActive;
        [XmlIgnore] public bool IsCrtTableActiveSpecified;
        public DeviceCommInterfaces CommInterfaces;
        /// <summary>
        /// BibMaterials holds DeviceMaterial elements and BibFluids holds DeviceFluid elements,
        /// each inside a wrapper element named after the field.
        /// </summary>
        public DeviceMaterial[] BibMaterials;
        public DeviceFluid[] BibFluids;
        public byte OverAllMaxGainDB;
        public DeviceNetwork Network;
        public bool isV25Imported;
        [XmlIgnore] public bool isV25ImportedSpecified;
        /// <summary>
        /// The diameter limits are ushorts, so each is limited to 0 through 65535 and must be a
        /// whole number.
        /// </summary>
        public ushort InnerDiameterLimitMinMM;
        [XmlIgnore] public bool InnerDiameterLimitMinMMSpecified;
        public ushort InnerDiameterLimitMaxMM;
        [XmlIgnore] public bool InnerDiameterLimitMaxMMSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceBusModuleVersion
    {
        public uint MainVersion;
        public uint SubVersion;
        public uint Release;
        public byte Revision;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceChannel
    {
        public string ID;
        public bool isCalcChan;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceCommInterfaces
    {
        public bool isSerialDebugPresent;
        public bool isSerialOutputPresent;
        public bool isSerialBusModulePresent;
        public bool isSerialReservedPresent;
        public bool isUSBDevicePresent;
        public bool isUSBHostPresent;
        public bool isEthernetPresent;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceFirmwareVersion
    {
        /// <summary>
        /// Release is optional through ReleaseSpecified, while MainVersion and SubVersion are
        /// always written.
        /// </summary>
        public uint Release;
        [XmlIgnore] public bool ReleaseSpecified;
        public uint MainVersion;
        public uint SubVersion;
        public string BuildDate;
        /// <summary>
        /// Deflated is a signed int, so negative values are written with a minus sign.
        /// </summary>
        public int Deflated;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceFluid
    {
        public uint InfoOptBits;
        public uint Descriptor;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceMacAdress
    {
        /// <summary>
        /// The six bytes are written as separate elements _0_ to _5_ in decimal; for example, 0x1A
        /// is written as 26. Each must lie between 0 and 255 on read.
        /// </summary>
        public byte _0_;
        public byte _1_;
        public byte _2_;
        public byte _3_;
        public byte _4_;
        public byte _5_;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceMaterial
    {
        public uint InfoOptBits;
        public uint Descriptor;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceNetwork
    {
        public IP4 IP4Adress;
        /// <summary>
        /// IP4NetworkMask is a single byte written as one decimal element, not as four parts like
        /// IP4.
        /// </summary>
        public byte IP4NetworkMask;
        public IP4 IP4Gateway;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceProcessInput
    {
        /// <summary>
        /// MinVal, NomEnd and MaxVal are written as given. The serializer does not check their
        /// order.
        /// </summary>
        public string Name;
        public double MinVal;
        public double NomEnd;
        public double MaxVal;
        public string GenericUnit;
        public uint GenericNK;
        /// <summary>
        /// Terminals is written as a Terminals wrapper holding one string element per entry.
        /// </summary>
        public string[] Terminals;
        public uint InfoOptBits;
        public uint ProcInpKind_ENUM;
        public bool CanActAsActiveInput;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceProcessOutput
    {
        public string Name;
        public double MinVal;
        public double NomEnd;
        public double MaxVal;
        public string GenericUnit;
        public uint GenericNK;
        public string[] Terminals;
        public uint InfoOptBits;
        public bool CanHandlePulse;
        public bool IsHartOutput;
        public uint ProcOutKind_ENUM;
        public byte ProcOutKindPhys;
        /// <summary>
        /// Specs is a signed byte, so only -128 through 127 read back.
        /// </summary>
        public sbyte Specs;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class DeviceUpdateProtection
    {
        public string UserUpdateProtectionString;
        /// <summary>
        /// IsUserUpdateProtectionActive is optional, while UserUpdateProtectionString is left out
        /// only when null.
        /// </summary>
        public bool IsUserUpdateProtectionActive;
        [XmlIgnore] public bool IsUserUpdateProtectionActiveSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class EmbeddedFile
    {
        public bool Activated;
        public uint DataType;
        public uint Kind;
        public string ID;
        /// <summary>
        /// Content and Reserved are written as base64 text, and each is left out when null.
        /// </summary>
        public byte[] Content;
        public string Description;
        public uint InfoOptBits;
        public string Name;
        public byte[] Reserved;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Fluid
    {
        public FluidHpiUserSettings HpiUserSettings;
        public FluidHpiSettings HpiSettings;
        public string BoundToSerialNumber;
        public string Name;
        public uint PropertyBits;
        /// <summary>
        /// isDataAsBinary is written only when isDataAsBinarySpecified is true.
        /// </summary>
        public bool isDataAsBinary;
        [XmlIgnore] public bool isDataAsBinarySpecified;
        /// <summary>
        /// Items and ItemsElementName are parallel arrays. Because eight of the element names share
        /// the CharacteristicCurves type, the type alone cannot choose the name, so the name for
        /// Items[i] comes from ItemsElementName[i]. Both arrays must have the same length when
        /// writing. On read, the serializer fills both. Items appear directly under Fluid with no
        /// wrapper.
        /// </summary>
        [XmlElement("SoundSpeed", typeof(CharacteristicCurves))]
        [XmlElement("Density", typeof(CharacteristicCurves))]
        [XmlElement("KinematicViscosity", typeof(CharacteristicCurves))]
        [XmlElement("CompressibilityFactorZn", typeof(CharacteristicCurves))]
        [XmlElement("GasComponentFactor", typeof(CharacteristicCurves))]
        [XmlElement("Enthalpy", typeof(CharacteristicCurves))]
        [XmlElement("EquilibriumPressure", typeof(CharacteristicCurves))]
        [XmlElement("DampLong", typeof(CharacteristicCurves))]
        [XmlElement("SteamCoefficients", typeof(FluidSteamCoeffs))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;
        /// <summary>
        /// XmlIgnore keeps this array out of the XML; it serves only as the choice identifier for
        /// Items. Each value's enum name is matched against the element names declared on Items.
        /// For example, ItemsChoiceType.Density paired with a CharacteristicCurves item writes a
        /// Density element.
        /// </summary>
        [XmlElement("ItemsElementName"), XmlIgnore]
        public ItemsChoiceType[] ItemsElementName;
        public byte[] BinaryData;
        /// <summary>
        /// Item follows the same choice rule as Coat.Item: a DescAndHash instance becomes a
        /// DescAndHash element, and a boxed uint becomes a Descriptor element.
        /// </summary>
        [XmlElement("DescAndHash", typeof(DescAndHash))]
        [XmlElement("Descriptor", typeof(uint))]
        public object Item;
        public string Comment;
        public uint InfoOptBits;
        public uint BibInfoOptBits;
        public IdAndProtect IdAndProtect;
        /// <summary>
        /// Entries are written as FluidLocalizedName elements inside a localizedName wrapper. XML
        /// names are case-sensitive, so LocalizedName would not match.
        /// </summary>
        public FluidLocalizedName[] localizedName;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class FluidHpiSettings
    {
        public float DensityAtBC;
        public float FlowCalibrationFactor;
        public byte AnalyticsWorkingPointIs;
        public float AnalyticsWorkingPoint;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class FluidHpiUserSettings
    {
        /// <summary>
        /// The three Active flags are ordinary bools written as elements. The serializer writes the
        /// paired values whether or not the flags are set.
        /// </summary>
        public byte AnalyticsWorkingPointIs;
        public bool UserDensityAtBCActive;
        public bool UserFlowCalibrationFactorActive;
        public bool UserAnalyticsWorkingPointActive;
        public float DensityAtBC;
        public float FlowCalibrationFactor;
        public float AnalyticsWorkingPoint;
        /// <summary>
        /// AnalyticsWorkingPointMin and AnalyticsWorkingPointMax are written as given, with no
        /// check that Min is not above Max.
        /// </summary>
        public float AnalyticsWorkingPointMin;
        public float AnalyticsWorkingPointMax;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class FluidLocalizedName
    {
        public uint languageId;
        public string name;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class FluidSteamCoeffs
    {
        /// <summary>
        /// Each of the three curves becomes its own nested CharacteristicCurves-shaped element, and
        /// each is left out when null.
        /// </summary>
        public CharacteristicCurves BoilingTemp;
        public CharacteristicCurves VaporizationHeat;
        public CharacteristicCurves EnthalpyCorr;
        public double BoilingRange;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetups
    {
        public GlobalSetupsMainModes MainModes;
        public GlobalSetupsConnections Connections;
        public GlobalSetupsEditAndShows EditAndShows;
        public GlobalSetupsTotalizer Totalizer;
        public GlobalSetupsFlowAndCalc FlowAndCalc;
        public GlobalSetupsDspMeasure DspMeasure;
        /// <summary>
        /// Each entry becomes an EmbeddedFile element inside an EmbeddedFiles wrapper.
        /// </summary>
        public EmbeddedFile[] EmbeddedFiles;
        public GlobalSetupsUnits Units;
        public GlobalSetupsV25Settings V25Settings;
        public GlobalSetupsSerialAndLogger SerialAndLogger;
        public uint InfoOptBits;
        public GlobalSetupsDiameterLimits DiameterLimits;
        public GlobalSetupsSetups6108 Setups6108;
        public GlobalSetupsChannelPipeConfig ChannelPipeConfig;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsChannelPipeConfig
    {
        public uint InfoOptBits;
        public uint Config_ENUM;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsConnections
    {
        /// <summary>
        /// COM0, COM1 and Debug each share the Connection shape of four uint codes.
        /// </summary>
        public Connection COM0;
        public Connection COM1;
        public Connection Debug;
        public IP4 IP4Adress;
        public IP4 IP4Gateway;
        public uint FieldbusMode_ENUM;
        /// <summary>
        /// FieldbusMode_ENUM, BusPort, IP_UseDHCP and IP4Port are the optional members of this
        /// class; each needs its Specified flag set to be written.
        /// </summary>
        [XmlIgnore] public bool FieldbusMode_ENUMSpecified;
        public byte DeviceAddress;
        public ushort BusPort;
        [XmlIgnore] public bool BusPortSpecified;
        public bool isHARTWriteProtection;
        public bool isFFsimulationMode;
        public uint InfoOptBits;
        public bool IP_UseDHCP;
        [XmlIgnore] public bool IP_UseDHCPSpecified;
        public byte IP4NetworkMask;
        public ushort IP4Port;
        [XmlIgnore] public bool IP4PortSpecified;
        /// <summary>
        /// BacNetDeviceInstace is a uint, so values up to 4294967295 round-trip.
        /// </summary>
        public uint BacNetDeviceInstace;
        public byte BacNetMaxMaster;
        public byte BacNetMaxInfoFrames;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsDiameterLimits
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsDspMeasure
    {
        /// <summary>
        /// Entries are written as GlobalSetupsDspMeasureChannel elements inside a dtOffset wrapper.
        /// </summary>
        public GlobalSetupsDspMeasureChannel[] dtOffset;
        public uint HWCheck_usage;
        public uint SmallPipePerLambda_usage;
        public uint KVR_usage;
        public uint LambWaveAdvance_usage;
        public uint LambWave2_usage;
        public byte StayOnChannel;
        public ushort CareBoot;
        /// <summary>
        /// FastFoodAdaption is optional through FastFoodAdaptionSpecified, while CareBoot, of the
        /// same type, is always written.
        /// </summary>
        public ushort FastFoodAdaption;
        [XmlIgnore] public bool FastFoodAdaptionSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsDspMeasureChannel
    {
        /// <summary>
        /// Offset_ps is a signed int and may hold negative values.
        /// </summary>
        public int Offset_ps;
        public string ID;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsEditAndShows
    {
        public uint LanguageID;
        public byte DisplayChannelToggelInterval;
        public byte BTUDisplayToggelInterval;
        /// <summary>
        /// BTUDisplayToggelInterval is optional, while DisplayChannelToggelInterval beside it is
        /// always written.
        /// </summary>
        [XmlIgnore] public bool BTUDisplayToggelIntervalSpecified;
        public bool isKeepDisplayValueMeasureEnab;
        public bool isEditCircumferenceEnab;
        /// <summary>
        /// isEditCoating, isEditLining2 and isPt100Pt1000CorrectionEnabled each need their
        /// Specified flag set; the other bools here are always written.
        /// </summary>
        public bool isEditCoating;
        [XmlIgnore] public bool isEditCoatingSpecified;
        public bool isEditLining2;
        [XmlIgnore] public bool isEditLining2Specified;
        public bool isCompareSoundspeedEnab;
        public bool isNaturalGasUserEnab;
        public bool isPt100Pt1000CorrectionEnabled;
        [XmlIgnore] public bool isPt100Pt1000CorrectionEnabledSpecified;
        public bool isEditProcErrorDelayEnab;
        public bool isRemeberTransducerDistanceEnab;
        public bool isFullTextEditEnab;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsFlowAndCalc
    {
        public uint MultiPointCalib_usage;
        public uint SteamInInlet_usage;
        public uint SmartDamping_usage;
        public uint AlphaCorrection_usage;
        public uint AlphaCorrWithWT_usage;
        /// <summary>
        /// DynamicDamping_usage is a byte, unlike the uint _usage fields above it, so it accepts
        /// only 0 through 255.
        /// </summary>
        public byte DynamicDamping_usage;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsMainModes
    {
        /// <summary>
        /// NormPressure and NormTemperature appear both here and inside each StdNormConditions
        /// member. The serializer writes every copy as given and does not keep them in step.
        /// </summary>
        public StdNormConditions GasNormConditions;
        public double NormPressure;
        public double NormTemperature;
        public StdNormConditions HpiNormConditions;
        public StdNormConditions AnalyticsNormConditions;
        public bool isProgramProtection;
        /// <summary>
        /// ProgramProtectionCode is written as plain element text, like any other string.
        /// </summary>
        public string ProgramProtectionCode;
        public bool isGASmeasEnab;
        public bool isHPImeasEnab;
        public bool isKNZmeasEnab;
        public bool isWIJEnab;
        public bool isFastFoodMeasEnab;
        public bool isPIGdetectionEnab;
        public bool isFlowDirModeEnab;
        public bool isMeasureOnPowerOnEnab;
        public bool isDelayedMeasureEnab;
        public bool isCurrentLoopsActive;
        public bool isAutoLightOffEnab;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsSerialAndLogger
    {
        /// <summary>
        /// Entries are written as GlobalSetupsSerialAndLoggerChannel elements inside a
        /// StorageOptions wrapper.
        /// </summary>
        public GlobalSetupsSerialAndLoggerChannel[] StorageOptions;
        public GlobalSetupsSerialAndLoggerFormats Formats;
        public GlobalSetupsSerialAndLoggerDspSnaps DspSnaps;
        public string SyncLoggerStart_TriggerSource;
        public string SyncLoggerStart_ChannelId;
        public bool isSendOfflineToRS485;
        public bool isStorageBeepEnab;
        public bool isLoggerAsRingBufferEnab;
        public bool isStoreKeilTempEnab;
        public bool isAverageStoringEnab;
        public bool isStoreDiagnosticsEnab;
        public bool isStoreBothTotalsEnab;
        public uint SyncLoggerStart_min;
        public double LoggerBufferingTimePreTrigger;
        public double LoggerBufferingTimePostTrigger;
        public double StorageRate;
        public double FastFoodStorageRate;
        public double TriggerNotActiveStorageRate;
        public uint SendAfterTriggerMode;
        public uint SendAfterTriggerFormat;
        public uint SendAfterTriggerContent;
        public uint SendAfterTriggerProtocol;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsSerialAndLoggerChannel
    {
        public string ID;
        public bool isLogging;
        public bool isSerialOut;
        public uint Options;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsSerialAndLoggerDspSnaps
    {
        public bool isEnabled;
        public bool isMemoryAsRingBuffer;
        public bool isSnapOnError;
        public bool isSnapOnR1active;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsSerialAndLoggerFormats
    {
        public bool isKillSpaces;
        public bool isCommataAsDecimalPoint;
        public bool isTabAsSeparator;
        /// <summary>
        /// isSendDateTime is the only optional member of this class.
        /// </summary>
        public bool isSendDateTime;
        [XmlIgnore] public bool isSendDateTimeSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsSetups6108
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsTotalizer
    {
        public uint Precision;
        /// <summary>
        /// IncrementTimeout is a ushort, limited to 0 through 65535. isShowOnLowerLineEnab below it
        /// is the only optional member of the totalizer.
        /// </summary>
        public ushort IncrementTimeout;
        public bool IsRecallEnab;
        public bool isWrapEnab;
        public bool isVolumeAndThermalEnab;
        public bool isResetBy3xKeyClearEnab;
        public bool isShowDifferenceEnab;
        public bool isShowOnLowerLineEnab;
        [XmlIgnore] public bool isShowOnLowerLineEnabSpecified;
        public bool isAutoToggleEnab;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsUnits
    {
        public uint UnitTemperature_ENUM;
        public uint UnitPressure_ENUM;
        public uint UnitLength_ENUM;
        public uint UnitSoundspeed_ENUM;
        public uint UnitDensity_ENUM;
        public uint UnitViscosityKIN_ENUM;
        public uint UnitViscosityDYN_ENUM;
        public uint UnitDamping_ENUM;
        public uint UnitConductance_ENUM;
        public uint VolumeFlowUnitPrefix_ENUM;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class GlobalSetupsV25Settings
    {
        public bool HpiAlwaysDetectFluid;
        public bool SteamInInlet;
        public bool DynamicDamping;
        public bool VeryLowFlow;
        public bool TransitTimeStatistics;
        public bool DifferentChannelStorageRates;
        /// <summary>
        /// The six storage rates are ushorts, each always written and each limited to 0 through
        /// 65535.
        /// </summary>
        public ushort StorageRateA;
        public ushort StorageRateB;
        public ushort StorageRateC;
        public ushort StorageRateD;
        public ushort StorageRateY;
        public ushort StorageRateZ;
        public bool KeilTempAsFluidTemp;
        public bool KNZWithoutMeasuredTemp;
        public bool IsLambWaveZweiNull;
        public bool ErrAnyMxMiscWasSetToZero;
        public bool BtuMeterMode;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class IP4
    {
        /// <summary>
        /// The four bytes are written as four separate decimal elements, _0_ to _3_, each between 0
        /// and 255.
        /// </summary>
        public byte _0_;
        public byte _1_;
        public byte _2_;
        public byte _3_;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class IdAndProtect
    {
        /// <summary>
        /// Created and Modified are ushorts, always written when IdAndProtect is not null.
        /// </summary>
        public ushort Created;
        public ushort Modified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class InputLink
    {
        public string MeasuredBy;
        public bool isEnabled;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Material
    {
        public byte[] BinaryData;
        /// <summary>
        /// Item uses the same DescAndHash-or-Descriptor choice as Fluid.Item and Coat.Item.
        /// </summary>
        [XmlElement("DescAndHash", typeof(DescAndHash))]
        [XmlElement("Descriptor", typeof(uint))]
        public object Item;
        public string Comment;
        public uint InfoOptBits;
        public string Name;
        public uint BibInfoOptBits;
        public uint PropertyBits;
        public bool isPlastic;
        public IdAndProtect IdAndProtect;
        public bool isDataAsBinary;
        [XmlIgnore] public bool isDataAsBinarySpecified;
        /// <summary>
        /// Because this array is XmlIgnore, declaring it ahead of Items has no effect on element
        /// order. It only names the element for each Items entry, using ItemsChoiceType1 values.
        /// </summary>
        [XmlElement("ItemsElementName"), XmlIgnore]
        public ItemsChoiceType1[] ItemsElementName;
        /// <summary>
        /// A Roughness entry is a boxed double written as text. The four curve names all use
        /// CharacteristicCurves, so ItemsElementName must say which one each entry is. Entries sit
        /// directly under Material with no wrapper.
        /// </summary>
        [XmlElement("SoundSpeedLong", typeof(CharacteristicCurves))]
        [XmlElement("SoundSpeedTrans", typeof(CharacteristicCurves))]
        [XmlElement("AttenuationLong", typeof(CharacteristicCurves))]
        [XmlElement("AttenuationTrans", typeof(CharacteristicCurves))]
        [XmlElement("Roughness", typeof(double))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items;
        /// <summary>
        /// Entries are written as MaterialLocalizedName elements inside a localizedName wrapper.
        /// </summary>
        public MaterialLocalizedName[] localizedName;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class MaterialLocalizedName
    {
        public uint languageId;
        public string name;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class MeasuringSet
    {
        public bool hasBeenMonitored;
        /// <summary>
        /// PointsCount is written as set. The serializer does not tie it to the length of
        /// MeasuringPoints.
        /// </summary>
        public uint PointsCount;
        /// <summary>
        /// StartDT and EndeDT are doubles, not DateTime, so they are written in xs:double form.
        /// </summary>
        public double StartDT;
        public double EndeDT;
        public string Comment;
        public bool isPointsAsBinary;
        public uint RegtriggerCount;
        public Setup Setup;
        /// <summary>
        /// ColDescriptions holds MeasuringSetCol elements and MeasuringPoints holds MeasuringSetP
        /// elements, each inside a wrapper element named after the field.
        /// </summary>
        public MeasuringSetCol[] ColDescriptions;
        public MeasuringSetP[] MeasuringPoints;
        public int BinaryPointSize;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class MeasuringSetCol
    {
        public string Chan;
        public uint Idx;
        public uint GPP_ENUM;
        public uint LogValType_ENUM;
        public MeasuringSetColInt2Akt Int2Akt;
        public uint ColID;
        public string RID;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class MeasuringSetColInt2Akt
    {
        /// <summary>
        /// UnitStr, FAK, OFS and NK are always written when Int2Akt is not null. NK is a signed
        /// int.
        /// </summary>
        public string UnitStr;
        public double FAK;
        public double OFS;
        public int NK;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class MeasuringSetP
    {
        public bool isTrg;
        /// <summary>
        /// isTrg is written only when isTrgSpecified is true.
        /// </summary>
        [XmlIgnore] public bool isTrgSpecified;
        /// <summary>
        /// Value is written as base64 text and left out when null.
        /// </summary>
        public byte[] Value;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannel
    {
        /// <summary>
        /// Every member is a reference type, so each of the twenty-two is left out when null.
        /// </summary>
        public ChannelIDandNames IDandNames;
        public ChannelPrimaryResultAndUnits PrimaryResultAndUnits;
        public ChannelDampings Dampings;
        public ChannelRemoteActions RemoteActions;
        public ChannelAlarms Alarms;
        public PhysicalChannelFluid Fluid;
        public PhysicalChannelInputLinkage InputLinkage;
        public PhysicalChannelWaveInjector WaveInjector;
        public PhysicalChannelHPI HPI;
        /// <summary>
        /// Despite the _ENUM suffix in its name, this member's type is a class, so it is written as
        /// a nested element with its own fields.
        /// </summary>
        public PhysicalChannelOverrideUsage_ENUM OverrideUsage_ENUM;
        public PhysicalChannelBTU BTU;
        public PhysicalChannelGeometry Geometry;
        public PhysicalChannelPipe Pipe;
        public PhysicalChannelInline Inline;
        /// <summary>
        /// PhysicalChannelDisturb declares no members here, so a non-null instance is written as an
        /// empty Disturb element.
        /// </summary>
        public PhysicalChannelDisturb Disturb;
        public PhysicalChannelTransducer Transducer;
        public PhysicalChannelSignal Signal;
        public PhysicalChannelProfileCorr ProfileCorr;
        public PhysicalChannelCorrections Corrections;
        public PhysicalChannelFlow Flow;
        public PhysicalChannelNoiseTrek NoiseTrek;
        public PhysicalChannelMiscSetups MiscSetups;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelBTU
    {
        public PhysicalChannelBTUTempDiffLowCut TempDiffLowCut;
        public bool isTransducerAtSupply;
        public bool isCoolingSystem;
        public bool isKeepSign;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelBTUTempDiffLowCut
    {
        public uint Usage_enum;
        public double TempDiff;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrections
    {
        public PhysicalChannelCorrectionsMultiPointCalibration MultiPointCalibration;
        public PhysicalChannelCorrectionsPreProfileCalibration PreProfileCalibration;
        public PhysicalChannelCorrectionsChannelWeighting ChannelWeighting;
        public PhysicalChannelCorrectionsLwtPipeWallCalibration LwtPipeWallCalibration;
        /// <summary>
        /// This uses the same AnalyticsCorrection class as UsedCorrection, so its Specified flags
        /// control which values appear here as well.
        /// </summary>
        public AnalyticsCorrection AnalyticsCorrection;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrectionsChannelWeighting
    {
        public uint Usage_enum;
        public double Factor;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrectionsLwtPipeWallCalibration
    {
        public uint Usage_enum;
        public double Factor;
        public DescAndHash WallMaterial;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrectionsMultiPointCalibration
    {
        /// <summary>
        /// Entries are written as PhysicalChannelCorrectionsMultiPointCalibrationPoint elements
        /// inside a Point wrapper. ItemCount is a separate byte that the serializer does not check
        /// against the array; for example, ItemCount 3 alongside five points writes both as given.
        /// </summary>
        public PhysicalChannelCorrectionsMultiPointCalibrationPoint[] Point;
        public byte ItemCount;
        public bool isEnabled;
        public uint InfoOptBits;
        public bool isMirrorMode;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrectionsMultiPointCalibrationPoint
    {
        public double DUT;
        public double Reference;
        public int Idx;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelCorrectionsPreProfileCalibration
    {
        public uint Usage_enum;
        public double Slope;
        public double Offset;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelDamping
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelDisturb
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelFallBack
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelFlow
    {
        /// <summary>
        /// CutOffFlow and MaxFlowVelocity share the Range shape: a uint Usage_enum plus Positive
        /// and Negative doubles.
        /// </summary>
        public Range CutOffFlow;
        public Range MaxFlowVelocity;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelFluid
    {
        public PhysicalChannelFluidFallBacks FallBacks;
        public uint PropertyBits;
        public uint InfoOptBits;
        public double Temperature;
        public double TemperatureAux;
        public double Pressure;
        public double PressureAux;
        public double Concentration;
        /// <summary>
        /// SelectedAnalytics here is a uint and optional through its flag, while
        /// AnalyticCalibrationSample.SelectedAnalytics is a byte that is always written.
        /// </summary>
        public uint SelectedAnalytics;
        [XmlIgnore] public bool SelectedAnalyticsSpecified;
        /// <summary>
        /// Item follows the same DescAndHash-or-Descriptor choice as the other Item members.
        /// </summary>
        [XmlElement("DescAndHash", typeof(DescAndHash))]
        [XmlElement("Descriptor", typeof(uint))]
        public object Item;
        public PhysicalChannelFluidMultiFluidDescs MultiFluidDescs;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelFluidFallBacks
    {
        public double SoundSpeedMIN;
        public double SoundSpeedMAX;
        public double Density;
        public double Viscocity;
        public double Damping;
        public double GasCompFactor;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelFluidMultiFluidDescs
    {
        /// <summary>
        /// With XmlElement on an array, no wrapper is written: each entry becomes a DescAndHash
        /// element directly under MultiFluidDescs. A null array writes nothing, and on read the
        /// repeated elements are gathered into the array.
        /// </summary>
        [XmlElement("DescAndHash")]
        public DescAndHash[] Items;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelGeometry
    {
        public uint OptBits;
        public uint DasaPipeID;
        public uint ID;
        public uint PipeDesc;
        /// <summary>
        /// Params_0_ to Params_3_ are floats, so values carry single precision in memory while
        /// being written as decimal text.
        /// </summary>
        public float Params_0_;
        public float Params_1_;
        public float Params_2_;
        public float Params_3_;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelHPI
    {
        public uint FluidSelector;
        public uint AlwaysDetectFluid;
        public uint DetectFluidAfterNewBatch;
        public uint ForceExtOnlyIfBatchIsStable;
        public ushort SlopeDamping;
        public ushort SlopeGlitchInterval;
        public ushort SlopeStretchInterface;
        /// <summary>
        /// SlopeThresholdIs is a byte, separate from the float SlopeThreshold; the serializer
        /// writes both as given.
        /// </summary>
        public byte SlopeThresholdIs;
        public float SlopeThreshold;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelID
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelInline
    {
        public PhysicalChannelInlineWettedWindow WettedWindow;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelInlineWettedWindow
    {
        [XmlElement("DescAndHash", typeof(DescAndHash))]
        [XmlElement("Descriptor", typeof(uint))]
        public object Item;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelInputLinkage
    {
        /// <summary>
        /// Each of the thirteen InputLink members has the same shape, MeasuredBy, isEnabled and
        /// InfoOptBits, and each is left out when null.
        /// </summary>
        public uint InfoOptBits;
        public InputLink FluidTemp;
        public InputLink FluidTempAux;
        public InputLink FluidPressure;
        public InputLink FluidPressureAux;
        public InputLink FluidDensity;
        public InputLink FluidViscosity;
        public InputLink FluidViscosityDYN;
        public InputLink GasCompFactor;
        public InputLink Common1;
        public InputLink Common2;
        public InputLink Common3;
        public InputLink Common4;
        public InputLink FluidSelection;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelMiscSetups
    {
        public uint LWT_Dispersion_usage;
        public double LWT_Dispersion;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelNoiseTrek
    {
        public uint InfoOptBits;
        public uint Usage_enum;
        public uint CheckTT;
        public uint KeepChecking;
        public uint NTtoTT;
        public uint TTtoNT;
        public uint NoiseTrekMode_ENUM;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelOverrideUsage_ENUM
    {
        /// <summary>
        /// StartMeasMode_enum, isStartMeasModeOnlyThisMode, tlMaxMean_usage and
        /// TransmEnergyFixedHi_usage are optional through their flags; the other members here are
        /// always written.
        /// </summary>
        public uint StartMeasMode_enum;
        [XmlIgnore] public bool StartMeasMode_enumSpecified;
        public bool isStartMeasModeOnlyThisMode;
        [XmlIgnore] public bool isStartMeasModeOnlyThisModeSpecified;
        public uint GasMeasure_usage;
        public uint HPIMeasure_usage;
        public uint PigDetection_usage;
        public uint SiCNR_usage;
        public uint WindowAdjust_usage;
        public uint Sound2Temp_usage;
        public uint GainDamping_usage;
        public uint tlMaxMean_usage;
        [XmlIgnore] public bool tlMaxMean_usageSpecified;
        public uint TransmEnergyFixedHi_usage;
        [XmlIgnore] public bool TransmEnergyFixedHi_usageSpecified;
        public uint DSPTurbulentMode;
        public bool HPIAlwaysDetectFluid;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelPipe
    {
        /// <summary>
        /// Wall, Coating, Lining1 and Lining2 all use the Coat shape, each with its own
        /// DescAndHash-or-Descriptor Item.
        /// </summary>
        public Coat Wall;
        public Coat Coating;
        public Coat Lining1;
        public Coat Lining2;
        public double OuterDiameter;
        public double Roughness;
        public bool isUseTypicalRoughness;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelProfileCorr
    {
        public uint Usage_enum;
        public uint TypeOfInterpolation_ENUM;
        public double Reynold_laminar;
        public double Reynold_turbolent;
        public double K_Laminar;
        /// <summary>
        /// The eight LT_Coeffs doubles have no flags, so all eight are always written.
        /// </summary>
        public double LT_Coeffs_0_;
        public double LT_Coeffs_1_;
        public double LT_Coeffs_2_;
        public double LT_Coeffs_3_;
        public double LT_Coeffs_4_;
        public double LT_Coeffs_5_;
        public double LT_Coeffs_6_;
        public double LT_Coeffs_7_;
        public double DisturbSourceDistance;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelRemoteActionLinkage
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSetpoint
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSignal
    {
        public PhysicalChannelSignalPipeSignalDetection PipeSignalDetection;
        public PhysicalChannelSignalGain Gain;
        public PhysicalChannelSignalWindowCorr WindowCorr;
        public PhysicalChannelSignalThresholds Thresholds;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSignalGain
    {
        public uint Usage_enum;
        public double GainToInvalid;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSignalPipeSignalDetection
    {
        public uint Usage_enum;
        public double ThresholdAbs;
        public double ThresholdRel;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSignalThresholds
    {
        public uint InfoOptBits;
        public uint Usage_enum;
        public byte BU;
        public byte BL;
        public byte FU;
        public byte FL;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelSignalWindowCorr
    {
        /// <summary>
        /// This field is named Usage without the _enum suffix used by the sibling signal classes,
        /// so its element is named Usage.
        /// </summary>
        public uint Usage;
        public double Factor;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelTransducer
    {
        public PhysicalChannelTransducerFallBacks FallBacks;
        public PhysicalChannelTransducerSetup Setup;
        public PhysicalChannelTransducerUsed Used;
        public PhysicalChannelTransducerMounting Mounting;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelTransducerFallBacks
    {
        /// <summary>
        /// Data_1 to Data_5 are doubles while Data_6 is a uint, so Data_6 accepts only whole
        /// non-negative numbers on read.
        /// </summary>
        public uint Desc;
        public double Data_1;
        public double Data_2;
        public double Data_3;
        public double Data_4;
        public double Data_5;
        public uint Data_6;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelTransducerMounting
    {
        public uint InfoOptBits;
        public float SoundPathDeviation;
        public float AxisDeviation;
        public float CompassAngle;
        public double Distance;
        public uint SoundPathsNumber;
        public double AddCableLength;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelTransducerSetup
    {
        public uint InfoOptBits;
        public uint Use_ENUM;
        /// <summary>
        /// Type is a byte while Desc is a uint, so Type is limited to 0 through 255.
        /// </summary>
        public byte Type;
        public uint Desc;
        public string Name;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelTransducerUsed
    {
        public uint InfoOptBits;
        public string SerialNumber;
        public byte SensorClass;
        public uint NomFrequency;
        public uint Desc;
        public double Angle;
        public double Soundspeed;
        public double PathLength;
        public double EdgeOffset;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelWaveInjector
    {
        public uint Type_ENUM;
        /// <summary>
        /// WithSensorBox is written only when WithSensorBoxSpecified is true.
        /// </summary>
        public bool WithSensorBox;
        [XmlIgnore] public bool WithSensorBoxSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class PhysicalChannelnames
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessInput
    {
        public bool isActivated;
        public bool UseAsActiveCurrentInput;
        public uint Measure_AsGPP_ENUM;
        public string UserMeasureName;
        public string UserMeasureUnit;
        public uint UserMeasureDigits;
        public ProcessInputScaling Scaling;
        public ProcessInputTrigger Trigger;
        /// <summary>
        /// TempSensorPT1000 and NegateBinaryInput are bytes, not bools, so they are written as
        /// numbers.
        /// </summary>
        public byte TempSensorPT1000;
        public byte NegateBinaryInput;
        public ProcessInputTempOffset TempOffset;
        public string Name;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessInputScaling
    {
        public double InputFrom_per;
        public double InputTo_per;
        public double PropertyFrom;
        public double PropertyTo;
        public bool isErrorDetection;
        public double ErrorValue_per;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessInputTempOffset
    {
        public bool isEnabled;
        public double Value;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessInputTrigger
    {
        public bool isEnabled;
        public double Value;
        public double Hysteresis;
        public double GlitchInterval;
        /// <summary>
        /// Condition is a signed int, written only when ConditionSpecified is true.
        /// </summary>
        public int Condition;
        [XmlIgnore] public bool ConditionSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessOutput
    {
        public bool isActivated;
        public bool isSrcTakeStatus;
        /// <summary>
        /// isNormallyClosed is the only optional member of ProcessOutput.
        /// </summary>
        public bool isNormallyClosed;
        [XmlIgnore] public bool isNormallyClosedSpecified;
        public string SourceChannel;
        public string SourceItemRID;
        public ProcessOutputScaling Scaling;
        public bool isLinked;
        public uint InfoOptBits;
        public string Name;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class ProcessOutputScaling
    {
        public double SourceFrom;
        public double SourceTo;
        public double PhysicalFrom_per;
        public double PhysicalTo_per;
        public double PhysicalError_per;
        public uint ErrorMode_ENUM;
        public bool isAbsOfSource;
        public double PulseValue;
        public double PulseWidth_us;
        /// <summary>
        /// KombiMode_ENUM is optional, while ErrorMode_ENUM above it is always written.
        /// </summary>
        public uint KombiMode_ENUM;
        [XmlIgnore] public bool KombiMode_ENUMSpecified;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class RIDValuePair
    {
        public string RID;
        public double Value;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Range
    {
        public uint Usage_enum;
        public double Positive;
        public double Negative;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class RemoteAction
    {
        public string ActivatedBy;
        public bool isEnabled;
        public uint InfoOptBits;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class Setup
    {
        /// <summary>
        /// Every member of Setup is a reference type, so members left null produce no child
        /// elements.
        /// </summary>
        public SetupSnapLogger SnapLogger;
        public PhysicalChannel[] PhysicalChannels;
        public ProcessInput[] ProcessInputs;
        public Device Device;
        public GlobalSetups GlobalSetups;
        public ProcessOutput[] ProcessOutputs;
        public SetupUserSubstances UserSubstances;
        /// <summary>
        /// Entries are written as AnalyticCalibrationSampleContainer elements inside an
        /// AnalyticFieldCalibrationProbes wrapper.
        /// </summary>
        public AnalyticCalibrationSampleContainer[] AnalyticFieldCalibrationProbes;
        public SetupSubstanceScrollLists SubstanceScrollLists;
        public CalculationChannel[] CalculationChannels;
        public SetupEOILogger EOILogger;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class SetupEOILogger
    {
        /// <summary>
        /// ItemCount and ItemSize are written as set, with no check against the length of Items.
        /// </summary>
        public uint ItemCount;
        public SetupEOILoggerItem[] Items;
        public uint ItemSize;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class SetupEOILoggerItem
    {
        public uint TimeStamp;
        public ushort EventCount;
        public string ClassChr;
        public string ModuleMemberChr;
        public uint InfoBits;
        public uint Data1;
        public uint Data2;
        public string Data3Chr;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class SetupSnapLogger
    {
        public string AsTxt;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class SetupSubstanceScrollLists
    {
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class SetupUserSubstances
    {
        /// <summary>
        /// UserAnalytics, UserFluids and UserMaterials are each written as a wrapper element named
        /// after the field, with one element per entry named after its class.
        /// </summary>
        public string Comment;
        public Analytics[] UserAnalytics;
        public Fluid[] UserFluids;
        public Material[] UserMaterials;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class StdNormConditions
    {
        /// <summary>
        /// Both values are always written when the containing member is not null.
        /// </summary>
        public double NormTemperature;
        public double NormPressure;
    }

    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1")]
    public partial class interp
    {
    }

    /// <summary>
    /// IncludeInSchema = false keeps this enum out of any schema exported from these classes. It
    /// serves only as the choice identifier for Material.Items, and its value names are matched
    /// against that member's element names.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1", IncludeInSchema = false)]
    public enum ItemsChoiceType1
    {
        SoundSpeedLong,
        SoundSpeedTrans,
        DampLong,
        DampTrans,
        TypicalRoughness,
        AttenuationLong,
        AttenuationTrans,
        Roughness,
    }

    /// <summary>
    /// Like ItemsChoiceType1, this enum is left out of exported schemas. It names the element for
    /// each entry of Fluid.Items by matching value names to element names.
    /// </summary>
    [Serializable, XmlType(Namespace = "http://www.schemas.telvetia.com/fluxus/V1", IncludeInSchema = false)]
    public enum ItemsChoiceType
    {
        SoundSpeed,
        Density,
        Viscosity,
        DampLong,
        GasCompFactor,
        Enthalpy,
        EquilibriumPressure,
        SteamCoeffs,
        KinematicViscosity,
        CompressibilityFactorZn,
        GasComponentFactor,
        SteamCoefficients,
    }

}
