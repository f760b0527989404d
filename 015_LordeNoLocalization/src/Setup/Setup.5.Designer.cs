namespace LordeNo.Localization.Setup {
    public partial class Setup {
        
        public static string DeviceDisplayTotalizerDefaultTotalizerTimeoutLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerDefaultTotalizerTimeoutLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerDisplayAutoToggleLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerDisplayAutoToggleLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerEnableWrappingLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerEnableWrappingLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerPrecisionDigitsLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerPrecisionDigitsLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerRecallLastValuesLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerRecallLastValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerShowAlsoOnLowerDisplayLineLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerShowAlsoOnLowerDisplayLineLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerShowDifferenctLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerShowDifferenctLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerTabToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerTabToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerTotalizerTimeoutLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerTotalizerTimeoutLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerVolumeTotalizerIfThermalFlowLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerVolumeTotalizerIfThermalFlowLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTreeNodeToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string DeviceFirmwareVersion {
            get {
                return ResourceManager.GetString("DeviceFirmwareVersion", resourceCulture);
            }
        }
        
        public static string DeviceGlobalUnitsGasVolumeFlowPrefix {
            get {
                return ResourceManager.GetString("DeviceGlobalUnitsGasVolumeFlowPrefix", resourceCulture);
            }
        }
        
        public static string DeviceGlobalUnitsLength {
            get {
                return ResourceManager.GetString("DeviceGlobalUnitsLength", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Address {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Address", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Byte0 {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Byte0", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Byte1 {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Byte1", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Byte2 {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Byte2", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Byte3 {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Byte3", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4Gateway {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4Gateway", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIp4NetworkMask {
            get {
                return ResourceManager.GetString("DeviceNetworkIp4NetworkMask", resourceCulture);
            }
        }
        
        public static string DeviceNetworkIsDhcpEnabled {
            get {
                return ResourceManager.GetString("DeviceNetworkIsDhcpEnabled", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceBuildDateLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceBuildDateLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceConfigurationDateLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceConfigurationDateLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceDeviceTypeLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceDeviceTypeLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceFirmwareVersionLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceFirmwareVersionLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceFluxusInStockLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceFluxusInStockLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceFrontEndLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceFrontEndLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceGasLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceGasLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceHpiLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceHpiLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDevicePioxLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDevicePioxLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDevicePortableDeviceLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDevicePortableDeviceLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDevicePowerSupplyLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDevicePowerSupplyLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceProductionDateLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceProductionDateLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceSerialNumberLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceSerialNumberLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsDeviceUpdateProtectionActiveLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsDeviceUpdateProtectionActiveLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsDebugPortToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsDebugPortToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsDeviceRevisionLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsDeviceRevisionLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsEthernetToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsEthernetToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsFieldbusLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsFieldbusLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsFirmwareVersionLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsFirmwareVersionLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsSerialInterfaceToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsSerialInterfaceToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsSupportsProcessInputsLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsSupportsProcessInputsLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsUsbDeviceToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsUsbDeviceToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsFieldbusAndComsUsbHostToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsFieldbusAndComsUsbHostToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsMiscellaniousAnalyticsToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsMiscellaniousAnalyticsToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsMiscellaniousFastFoodToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsMiscellaniousFastFoodToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsMiscellaniousNoiseTrekToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsMiscellaniousNoiseTrekToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsMiscellaniousWaveInjectorToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsMiscellaniousWaveInjectorToolTip", resourceCulture);
            }
        }
        
        public static string DeviceSettingsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("DeviceSettingsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string DeviceTreeNodeToolTip {
            get {
                return ResourceManager.GetString("DeviceTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string DisplayBTUToggelInterval {
            get {
                return ResourceManager.GetString("DisplayBTUToggelInterval", resourceCulture);
            }
        }
        
        public static string DisplayChannelToggle {
            get {
                return ResourceManager.GetString("DisplayChannelToggle", resourceCulture);
            }
        }
        
        public static string DisplayIsCompareSoundspeedEnabled {
            get {
                return ResourceManager.GetString("DisplayIsCompareSoundspeedEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsFullTextEditEnabled {
            get {
                return ResourceManager.GetString("DisplayIsFullTextEditEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsKeepDisplayValueMeasureEnabled {
            get {
                return ResourceManager.GetString("DisplayIsKeepDisplayValueMeasureEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsNaturalGasUserEnabled {
            get {
                return ResourceManager.GetString("DisplayIsNaturalGasUserEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsPipeCircumferenceEnabled {
            get {
                return ResourceManager.GetString("DisplayIsPipeCircumferenceEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsPipeCoatingEnabled {
            get {
                return ResourceManager.GetString("DisplayIsPipeCoatingEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsPipeLining2Enabled {
            get {
                return ResourceManager.GetString("DisplayIsPipeLining2Enabled", resourceCulture);
            }
        }
        
        public static string DisplayIsProcErrorDelayEnabled {
            get {
                return ResourceManager.GetString("DisplayIsProcErrorDelayEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsPt100Pt1000CorrectionEnabled {
            get {
                return ResourceManager.GetString("DisplayIsPt100Pt1000CorrectionEnabled", resourceCulture);
            }
        }
        
        public static string DisplayIsRememberTransducerDistanceEnabled {
            get {
                return ResourceManager.GetString("DisplayIsRememberTransducerDistanceEnabled", resourceCulture);
            }
        }
        
        public static string DisplayLanguage {
            get {
                return ResourceManager.GetString("DisplayLanguage", resourceCulture);
            }
        }
        
        public static string Disturbances180Bend {
            get {
                return ResourceManager.GetString("Disturbances180Bend", resourceCulture);
            }
        }
        
        public static string Disturbances90Bend {
            get {
                return ResourceManager.GetString("Disturbances90Bend", resourceCulture);
            }
        }
        
        public static string DisturbancesCoriolis {
            get {
                return ResourceManager.GetString("DisturbancesCoriolis", resourceCulture);
            }
        }
        
        public static string DisturbancesDoubleBendInPlane {
            get {
                return ResourceManager.GetString("DisturbancesDoubleBendInPlane", resourceCulture);
            }
        }
        
        public static string DisturbancesDoubleBendOutOfPlane {
            get {
                return ResourceManager.GetString("DisturbancesDoubleBendOutOfPlane", resourceCulture);
            }
        }
        
        public static string DisturbancesExpansion {
            get {
                return ResourceManager.GetString("DisturbancesExpansion", resourceCulture);
            }
        }
        
        public static string DisturbancesMagMeter {
            get {
                return ResourceManager.GetString("DisturbancesMagMeter", resourceCulture);
            }
        }
        
        public static string DisturbancesNone {
            get {
                return ResourceManager.GetString("DisturbancesNone", resourceCulture);
            }
        }
        
        public static string DisturbancesOrifice {
            get {
                return ResourceManager.GetString("DisturbancesOrifice", resourceCulture);
            }
        }
        
        public static string DisturbancesPosDisplacement {
            get {
                return ResourceManager.GetString("DisturbancesPosDisplacement", resourceCulture);
            }
        }
        
        public static string DisturbancesPump {
            get {
                return ResourceManager.GetString("DisturbancesPump", resourceCulture);
            }
        }
        
        public static string DisturbancesReduction {
            get {
                return ResourceManager.GetString("DisturbancesReduction", resourceCulture);
            }
        }
        
        public static string DisturbancesTBranch {
            get {
                return ResourceManager.GetString("DisturbancesTBranch", resourceCulture);
            }
        }
        
        public static string DisturbancesTurbine {
            get {
                return ResourceManager.GetString("DisturbancesTurbine", resourceCulture);
            }
        }
        
        public static string DisturbancesUSInline {
            get {
                return ResourceManager.GetString("DisturbancesUSInline", resourceCulture);
            }
        }
        
        public static string DisturbancesValve {
            get {
                return ResourceManager.GetString("DisturbancesValve", resourceCulture);
            }
        }
        
        public static string DisturbancesVenturi {
            get {
                return ResourceManager.GetString("DisturbancesVenturi", resourceCulture);
            }
        }
        
        public static string DisturbancesVortexMeter {
            get {
                return ResourceManager.GetString("DisturbancesVortexMeter", resourceCulture);
            }
        }
        
        public static string FactoryDefault {
            get {
                return ResourceManager.GetString("FactoryDefault", resourceCulture);
            }
        }
        
        public static string FastFood {
            get {
                return ResourceManager.GetString("FastFood", resourceCulture);
            }
        }
        
        public static string FieldBus {
            get {
                return ResourceManager.GetString("FieldBus", resourceCulture);
            }
        }
        
        public static string FieldCalibrationFlowVelocityLowCut {
            get {
                return ResourceManager.GetString("FieldCalibrationFlowVelocityLowCut", resourceCulture);
            }
        }
        
        public static string FieldCalibrationGainLimit {
            get {
                return ResourceManager.GetString("FieldCalibrationGainLimit", resourceCulture);
            }
        }
        
        public static string FieldCalibrationGainLimitValue {
            get {
                return ResourceManager.GetString("FieldCalibrationGainLimitValue", resourceCulture);
            }
        }
        
        public static string FieldCalibrationMaxVelocityLimit {
            get {
                return ResourceManager.GetString("FieldCalibrationMaxVelocityLimit", resourceCulture);
            }
        }
        
        public static string FieldCalibrationMaxVelocityLimitNegativeValues {
            get {
                return ResourceManager.GetString("FieldCalibrationMaxVelocityLimitNegativeValues", resourceCulture);
            }
        }
        
        public static string FieldCalibrationMaxVelocityLimitPositiveValues {
            get {
                return ResourceManager.GetString("FieldCalibrationMaxVelocityLimitPositiveValues", resourceCulture);
            }
        }
        
        public static string FieldCalibrationThermalLowCut {
            get {
                return ResourceManager.GetString("FieldCalibrationThermalLowCut", resourceCulture);
            }
        }
        
        public static string FieldCalibrationThermalLowCutTemperatureDiff {
            get {
                return ResourceManager.GetString("FieldCalibrationThermalLowCutTemperatureDiff", resourceCulture);
            }
        }
        
        public static string FlowCalibrationFactor {
            get {
                return ResourceManager.GetString("FlowCalibrationFactor", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsCompressibilityCoefficientToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsCompressibilityCoefficientToolTip", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsKinematicViscosityToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsKinematicViscosityToolTip", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsMaxSoundSpeedToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsMaxSoundSpeedToolTip", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsMinSoundSpeedToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsMinSoundSpeedToolTip", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsTableDampingToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsTableDampingToolTip", resourceCulture);
            }
        }
        
        public static string FluidsOtherFluidsTableDensityToolTip {
            get {
                return ResourceManager.GetString("FluidsOtherFluidsTableDensityToolTip", resourceCulture);
            }
        }
        
        public static string FluidsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("FluidsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string FluidsUserFluidsTableAnalyticWorkingPointColumnToolTip {
            get {
                return ResourceManager.GetString("FluidsUserFluidsTableAnalyticWorkingPointColumnToolTip", resourceCulture);
            }
        }
        
        public static string FluidsUserFluidsTableDensityAtBCColumnToolTip {
            get {
                return ResourceManager.GetString("FluidsUserFluidsTableDensityAtBCColumnToolTip", resourceCulture);
            }
        }
        
        public static string FluidsUserFluidsTableFlowCalibrationFactorColumnToolTip {
            get {
                return ResourceManager.GetString("FluidsUserFluidsTableFlowCalibrationFactorColumnToolTip", resourceCulture);
            }
        }
        
        public static string FractionMass {
            get {
                return ResourceManager.GetString("FractionMass", resourceCulture);
            }
        }
        
        public static string FractionMol {
            get {
                return ResourceManager.GetString("FractionMol", resourceCulture);
            }
        }
        
        public static string FractionVolume {
            get {
                return ResourceManager.GetString("FractionVolume", resourceCulture);
            }
        }
        
        public static string FrequencyOutputPulsesPerUnit {
            get {
                return ResourceManager.GetString("FrequencyOutputPulsesPerUnit", resourceCulture);
            }
        }
        
        public static string FurtherSettings {
            get {
                return ResourceManager.GetString("FurtherSettings", resourceCulture);
            }
        }
        
        public static string FurtherSettingsContainer {
            get {
                return ResourceManager.GetString("FurtherSettingsContainer", resourceCulture);
            }
        }
        
        public static string Hart {
            get {
                return ResourceManager.GetString("Hart", resourceCulture);
            }
        }
        
        public static string HartOutput {
            get {
                return ResourceManager.GetString("HartOutput", resourceCulture);
            }
        }
        
        public static string HpiBatchDetection {
            get {
                return ResourceManager.GetString("HpiBatchDetection", resourceCulture);
            }
        }
        
        public static string HpiGlitchInterval {
            get {
                return ResourceManager.GetString("HpiGlitchInterval", resourceCulture);
            }
        }
        
        public static string HpiMinDuration {
            get {
                return ResourceManager.GetString("HpiMinDuration", resourceCulture);
            }
        }
        
        public static string HpiPostStretching {
            get {
                return ResourceManager.GetString("HpiPostStretching", resourceCulture);
            }
        }
        
        public static string HpiSlopeDamping {
            get {
                return ResourceManager.GetString("HpiSlopeDamping", resourceCulture);
            }
        }
        
        public static string HpiSlopeThreshold {
            get {
                return ResourceManager.GetString("HpiSlopeThreshold", resourceCulture);
            }
        }
        
        public static string HpiWatch {
            get {
                return ResourceManager.GetString("HpiWatch", resourceCulture);
            }
        }
        
        public static string InnerDiameter {
            get {
                return ResourceManager.GetString("InnerDiameter", resourceCulture);
            }
        }
        
        public static string InnerPipeDiameterGlobalViolationError {
            get {
                return ResourceManager.GetString("InnerPipeDiameterGlobalViolationError", resourceCulture);
            }
        }
        
        public static string InOutPinsImpulseScaling {
            get {
                return ResourceManager.GetString("InOutPinsImpulseScaling", resourceCulture);
            }
        }
        
        public static string InOutPinsInputs {
            get {
                return ResourceManager.GetString("InOutPinsInputs", resourceCulture);
            }
        }
        
        public static string InOutPinsOutputs {
            get {
                return ResourceManager.GetString("InOutPinsOutputs", resourceCulture);
            }
        }
        
        public static string InOutPinsScaling {
            get {
                return ResourceManager.GetString("InOutPinsScaling", resourceCulture);
            }
        }
        
        public static string InOutPinsTerminals {
            get {
                return ResourceManager.GetString("InOutPinsTerminals", resourceCulture);
            }
        }
        
        public static string InputLinkagesContainer {
            get {
                return ResourceManager.GetString("InputLinkagesContainer", resourceCulture);
            }
        }
        
        public static string InputTemperatureSensor {
            get {
                return ResourceManager.GetString("InputTemperatureSensor", resourceCulture);
            }
        }
        
        public static string InputTrigger {
            get {
                return ResourceManager.GetString("InputTrigger", resourceCulture);
            }
        }
        
        public static string InputUserValue {
            get {
                return ResourceManager.GetString("InputUserValue", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationBaudRateToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationBaudRateToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationDataBitsToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationDataBitsToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationFieldBusBusModeLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationFieldBusBusModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationFieldBusDeviceAdressToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationFieldBusDeviceAdressToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationFieldBusDeviceWriteProtectedLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationFieldBusDeviceWriteProtectedLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationFieldBusEnableFieldBusAsProcInputLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationFieldBusEnableFieldBusAsProcInputLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationNetworkIPV4AddressLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationNetworkIPV4AddressLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationNetworkIPV4GatewayLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationNetworkIPV4GatewayLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationNetworkMaskToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationNetworkMaskToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationNetworkOptainIpAdressAutoLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationNetworkOptainIpAdressAutoLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationNetworkPortTypeLabelToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationNetworkPortTypeLabelToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationParityToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationParityToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationStopBitsToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationStopBitsToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesCommunicationTabToolTip {
            get {
                return ResourceManager.GetString("InterfacesCommunicationTabToolTip", resourceCulture);
            }
        }
        
        public static string InterfacesTreeNodeToolTip {
            get {
                return ResourceManager.GetString("InterfacesTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string IsMirrorMode {
            get {
                return ResourceManager.GetString("IsMirrorMode", resourceCulture);
            }
        }
        
        public static string LibrariesTreeNodeToolTip {
            get {
                return ResourceManager.GetString("LibrariesTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string LoggerDspSnapsAutoSnapOnError {
            get {
                return ResourceManager.GetString("LoggerDspSnapsAutoSnapOnError", resourceCulture);
            }
        }
        
        public static string LoggerDspSnapsEnable {
            get {
                return ResourceManager.GetString("LoggerDspSnapsEnable", resourceCulture);
            }
        }
        
        public static string LoggerDspSnapsMemoryAsRingbuffer {
            get {
                return ResourceManager.GetString("LoggerDspSnapsMemoryAsRingbuffer", resourceCulture);
            }
        }
        
        public static string LoggerDspSnapsSnapOnR1 {
            get {
                return ResourceManager.GetString("LoggerDspSnapsSnapOnR1", resourceCulture);
            }
        }
        
        public static string LoggerSerialOutputOptionsCommaAsDecimalPoint {
            get {
                return ResourceManager.GetString("LoggerSerialOutputOptionsCommaAsDecimalPoint", resourceCulture);
            }
        }
        
        public static string LoggerSerialOutputOptionsNoSpaceCharacters {
            get {
                return ResourceManager.GetString("LoggerSerialOutputOptionsNoSpaceCharacters", resourceCulture);
            }
        }
        
        public static string LoggerSerialOutputOptionsSendDateAndTime {
            get {
                return ResourceManager.GetString("LoggerSerialOutputOptionsSendDateAndTime", resourceCulture);
            }
        }
        
        public static string LoggerSerialOutputOptionsSendLoggedValuesViaFieldbus {
            get {
                return ResourceManager.GetString("LoggerSerialOutputOptionsSendLoggedValuesViaFieldbus", resourceCulture);
            }
        }
        
        public static string LoggerSerialOutputOptionsTabulatorAsColumnSeparator {
            get {
                return ResourceManager.GetString("LoggerSerialOutputOptionsTabulatorAsColumnSeparator", resourceCulture);
            }
        }
        
        public static string LoggerSettingsFastfoodStorageRate {
            get {
                return ResourceManager.GetString("LoggerSettingsFastfoodStorageRate", resourceCulture);
            }
        }
        
        public static string LoggerSettingsIsLogging {
            get {
                return ResourceManager.GetString("LoggerSettingsIsLogging", resourceCulture);
            }
        }
        
        public static string LoggerSettingsIsSerialOut {
            get {
                return ResourceManager.GetString("LoggerSettingsIsSerialOut", resourceCulture);
            }
        }
        
        public static string LoggerSettingsLoggerStartSource {
            get {
                return ResourceManager.GetString("LoggerSettingsLoggerStartSource", resourceCulture);
            }
        }
        
        public static string LoggerSettingsLoggerStartSourceChannel {
            get {
                return ResourceManager.GetString("LoggerSettingsLoggerStartSourceChannel", resourceCulture);
            }
        }
        
        public static string LoggerSettingsStorageRate {
            get {
                return ResourceManager.GetString("LoggerSettingsStorageRate", resourceCulture);
            }
        }
        
        public static string LoggerSettingsTriggeredStorageRate {
            get {
                return ResourceManager.GetString("LoggerSettingsTriggeredStorageRate", resourceCulture);
            }
        }
        
        public static string LoggerSettingsUntriggeredStorageRate {
            get {
                return ResourceManager.GetString("LoggerSettingsUntriggeredStorageRate", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsAverageStoringEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsAverageStoringEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsRingBufferEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsRingBufferEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsStorageBeepEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsStorageBeepEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsStoreDiagnosticValuesEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsStoreDiagnosticValuesEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsStoreKeilTemperatureEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsStoreKeilTemperatureEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupIsStoreTotalsEnabled {
            get {
                return ResourceManager.GetString("LoggerSetupIsStoreTotalsEnabled", resourceCulture);
            }
        }
        
        public static string LoggerSetupStorageTimeAfterTrigger {
            get {
                return ResourceManager.GetString("LoggerSetupStorageTimeAfterTrigger", resourceCulture);
            }
        }
        
        public static string LoggerSetupStorageTimeBeforeTrigger {
            get {
                return ResourceManager.GetString("LoggerSetupStorageTimeBeforeTrigger", resourceCulture);
            }
        }
        
        public static string LoggerSetupTimeToStartLogger {
            get {
                return ResourceManager.GetString("LoggerSetupTimeToStartLogger", resourceCulture);
            }
        }
        
        public static string LwtDispersionUsage {
            get {
                return ResourceManager.GetString("LwtDispersionUsage", resourceCulture);
            }
        }
        
        public static string LwtPipeCalibrationContainer {
            get {
                return ResourceManager.GetString("LwtPipeCalibrationContainer", resourceCulture);
            }
        }
        
        public static string LwtPipeCalibrationUsage {
            get {
                return ResourceManager.GetString("LwtPipeCalibrationUsage", resourceCulture);
            }
        }
        
        public static string LwtPipeCalibrationUsageContainer {
            get {
                return ResourceManager.GetString("LwtPipeCalibrationUsageContainer", resourceCulture);
            }
        }
        
        public static string LwtPipeCalibrationWallCalibrationMaterial {
            get {
                return ResourceManager.GetString("LwtPipeCalibrationWallCalibrationMaterial", resourceCulture);
            }
        }
        
        public static string MainModesIsAutoLightOffEnabled {
            get {
                return ResourceManager.GetString("MainModesIsAutoLightOffEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsCurrentLoopsAsActiveEnabled {
            get {
                return ResourceManager.GetString("MainModesIsCurrentLoopsAsActiveEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsDelayedMeasureEnabled {
            get {
                return ResourceManager.GetString("MainModesIsDelayedMeasureEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsFastFoodModeEnabled {
            get {
                return ResourceManager.GetString("MainModesIsFastFoodModeEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsFlowDirectionModeEnabled {
            get {
                return ResourceManager.GetString("MainModesIsFlowDirectionModeEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsMeasureOnPowerOnEnabled {
            get {
                return ResourceManager.GetString("MainModesIsMeasureOnPowerOnEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsPigDetectionModeEnabled {
            get {
                return ResourceManager.GetString("MainModesIsPigDetectionModeEnabled", resourceCulture);
            }
        }
        
        public static string MainModesIsProgramProtectionEnabled {
            get {
                return ResourceManager.GetString("MainModesIsProgramProtectionEnabled", resourceCulture);
            }
        }
        
        public static string MainModesNormPressure {
            get {
                return ResourceManager.GetString("MainModesNormPressure", resourceCulture);
            }
        }
        
        public static string MainModesNormTemperature {
            get {
                return ResourceManager.GetString("MainModesNormTemperature", resourceCulture);
            }
        }
        
        public static string MainModesProgramProtectionCode {
            get {
                return ResourceManager.GetString("MainModesProgramProtectionCode", resourceCulture);
            }
        }
        
        public static string MaterialFallbackDamping {
            get {
                return ResourceManager.GetString("MaterialFallbackDamping", resourceCulture);
            }
        }
        
        public static string MaterialFallbackPropertyBits {
            get {
                return ResourceManager.GetString("MaterialFallbackPropertyBits", resourceCulture);
            }
        }
        
        public static string MaterialFallbackRoughness {
            get {
                return ResourceManager.GetString("MaterialFallbackRoughness", resourceCulture);
            }
        }
        
        public static string MaterialFallbackSoundspeed {
            get {
                return ResourceManager.GetString("MaterialFallbackSoundspeed", resourceCulture);
            }
        }
        
        public static string MaterialName {
            get {
                return ResourceManager.GetString("MaterialName", resourceCulture);
            }
        }
        
        public static string MaterialsOtherMaterialsDampingToolTip {
            get {
                return ResourceManager.GetString("MaterialsOtherMaterialsDampingToolTip", resourceCulture);
            }
        }
        
        public static string MaterialsOtherMaterialsIsPlasticToolTip {
            get {
                return ResourceManager.GetString("MaterialsOtherMaterialsIsPlasticToolTip", resourceCulture);
            }
        }
        
        public static string MaterialsOtherMaterialsMeasuringPointToolTip {
            get {
                return ResourceManager.GetString("MaterialsOtherMaterialsMeasuringPointToolTip", resourceCulture);
            }
        }
        
        public static string MaterialsOtherMaterialsRoughnessToolTip {
            get {
                return ResourceManager.GetString("MaterialsOtherMaterialsRoughnessToolTip", resourceCulture);
            }
        }
        
        public static string MaterialsOtherMaterialsSoundSpeedToolTip {
            get {
                return ResourceManager.GetString("MaterialsOtherMaterialsSoundSpeedToolTip", resourceCulture);
            }
        }
        
        public static string MaterialsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("MaterialsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementAnalyticNormConditionsGroupToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementAnalyticNormConditionsGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementCareBootValueToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementCareBootValueToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementDelayedMeasurementLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementDelayedMeasurementLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementDynamicDampingLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementDynamicDampingLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementEnableFastFoodLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementEnableFastFoodLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementFastFoodAdaptionValueToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementFastFoodAdaptionValueToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementFlowDirectionModeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementFlowDirectionModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementHpiNormConditionsGroupToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementHpiNormConditionsGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementMeasureOnPowerOnLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementMeasureOnPowerOnLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementNormConditionsGroupToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementNormConditionsGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementNormPressureToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementNormPressureToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementNormTemperatureToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementNormTemperatureToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementPigDetectionModeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementPigDetectionModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementStayOnChannelValueToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementStayOnChannelValueToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementSteamInInletLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementSteamInInletLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementSwiftDampingLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementSwiftDampingLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMeasurementTabToolTip {
            get {
                return ResourceManager.GetString("MeasurementMeasurementTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousAlphaCorrectionLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousAlphaCorrectionLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousHardwareCheckLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousHardwareCheckLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousKVRCorrectionLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousKVRCorrectionLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousLambWavePD2LabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousLambWavePD2LabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousLambWaveTwoLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousLambWaveTwoLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousSmallPipeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousSmallPipeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousTabtoolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousTabtoolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousTransitTimeStatisticsLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousTransitTimeStatisticsLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousUseTransducerTemperatureLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousUseTransducerTemperatureLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementMiscellaneousVeryLowFlowLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementMiscellaneousVeryLowFlowLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementPerformancePipeSignalDetection {
            get {
                return ResourceManager.GetString("MeasurementPerformancePipeSignalDetection", resourceCulture);
            }
        }
        
        public static string MeasurementPerformanceStartWith {
            get {
                return ResourceManager.GetString("MeasurementPerformanceStartWith", resourceCulture);
            }
        }
        
        public static string MeasurementPerformanceStartWithOnlyThisMode {
            get {
                return ResourceManager.GetString("MeasurementPerformanceStartWithOnlyThisMode", resourceCulture);
            }
        }
        
        public static string MeasurementPerformanceThresholdAbsolute {
            get {
                return ResourceManager.GetString("MeasurementPerformanceThresholdAbsolute", resourceCulture);
            }
        }
        
        public static string MeasurementPerformanceThresholdRelative {
            get {
                return ResourceManager.GetString("MeasurementPerformanceThresholdRelative", resourceCulture);
            }
        }
        
        public static string MeasurementPerformanceTurbolenceMode {
            get {
                return ResourceManager.GetString("MeasurementPerformanceTurbolenceMode", resourceCulture);
            }
        }
        
        public static string MeasurementPointContainer {
            get {
                return ResourceManager.GetString("MeasurementPointContainer", resourceCulture);
            }
        }
        
        public static string MeasurementTaskContainer {
            get {
                return ResourceManager.GetString("MeasurementTaskContainer", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasurandLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasurandLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasurementTaskLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasurementTaskLabelToolTip", resourceCulture);
            }
        }
        
        public static string ThermalLowCutTempDiff {
            get {
                return ResourceManager.GetString("ThermalLowCutTempDiff", resourceCulture);
            }
        }
        
        public static string VelocityCalibrationOffset {
            get {
                return ResourceManager.GetString("VelocityCalibrationOffset", resourceCulture);
            }
        }
        
        public static string VelocityCalibrationSlope {
            get {
                return ResourceManager.GetString("VelocityCalibrationSlope", resourceCulture);
            }
        }
        
        public static string WeightingFactorFactor {
            get {
                return ResourceManager.GetString("WeightingFactorFactor", resourceCulture);
            }
        }
        
        public static string WindowStretchFactor {
            get {
                return ResourceManager.GetString("WindowStretchFactor", resourceCulture);
            }
        }
    }
}
