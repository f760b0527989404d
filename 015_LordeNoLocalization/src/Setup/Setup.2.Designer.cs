#pragma warning disable 1591

namespace LordeNo.Localization.Setup {
    public partial class Setup {
        
        public static string CommonNoiseTrek {
            get {
                return ResourceManager.GetString("CommonNoiseTrek", resourceCulture);
            }
        }
        
        public static string CommonNormConditions {
            get {
                return ResourceManager.GetString("CommonNormConditions", resourceCulture);
            }
        }
        
        public static string CommonNumericError {
            get {
                return ResourceManager.GetString("CommonNumericError", resourceCulture);
            }
        }
        
        public static string CommonOffset {
            get {
                return ResourceManager.GetString("CommonOffset", resourceCulture);
            }
        }
        
        public static string CommonPassive {
            get {
                return ResourceManager.GetString("CommonPassive", resourceCulture);
            }
        }
        
        public static string CommonSoundspeed {
            get {
                return ResourceManager.GetString("CommonSoundspeed", resourceCulture);
            }
        }
        
        public static string CommonSource {
            get {
                return ResourceManager.GetString("CommonSource", resourceCulture);
            }
        }
        
        public static string CommonSourceChannel {
            get {
                return ResourceManager.GetString("CommonSourceChannel", resourceCulture);
            }
        }
        
        public static string CommonSourceParam {
            get {
                return ResourceManager.GetString("CommonSourceParam", resourceCulture);
            }
        }
        
        public static string CommonType {
            get {
                return ResourceManager.GetString("CommonType", resourceCulture);
            }
        }
        
        public static string CommonTypical {
            get {
                return ResourceManager.GetString("CommonTypical", resourceCulture);
            }
        }
        
        public static string CommonUnit {
            get {
                return ResourceManager.GetString("CommonUnit", resourceCulture);
            }
        }
        
        public static string CommonUsage {
            get {
                return ResourceManager.GetString("CommonUsage", resourceCulture);
            }
        }
        
        public static string CommonValue {
            get {
                return ResourceManager.GetString("CommonValue", resourceCulture);
            }
        }
        
        public static string CommonYes {
            get {
                return ResourceManager.GetString("CommonYes", resourceCulture);
            }
        }
        
        public static string ConcentrationSolution {
            get {
                return ResourceManager.GetString("ConcentrationSolution", resourceCulture);
            }
        }
        
        public static string ConcentrationSolvent {
            get {
                return ResourceManager.GetString("ConcentrationSolvent", resourceCulture);
            }
        }
        
        public static string ConnectionBaudrate {
            get {
                return ResourceManager.GetString("ConnectionBaudrate", resourceCulture);
            }
        }
        
        public static string ConnectionDataBits {
            get {
                return ResourceManager.GetString("ConnectionDataBits", resourceCulture);
            }
        }
        
        public static string ConnectionInterfaceDebug {
            get {
                return ResourceManager.GetString("ConnectionInterfaceDebug", resourceCulture);
            }
        }
        
        public static string ConnectionInterfaceFieldbus {
            get {
                return ResourceManager.GetString("ConnectionInterfaceFieldbus", resourceCulture);
            }
        }
        
        public static string ConnectionInterfaceRs232 {
            get {
                return ResourceManager.GetString("ConnectionInterfaceRs232", resourceCulture);
            }
        }
        
        public static string ConnectionParity {
            get {
                return ResourceManager.GetString("ConnectionParity", resourceCulture);
            }
        }
        
        public static string ConnectionStopBits {
            get {
                return ResourceManager.GetString("ConnectionStopBits", resourceCulture);
            }
        }
        
        public static string CoolingPhysicalSign {
            get {
                return ResourceManager.GetString("CoolingPhysicalSign", resourceCulture);
            }
        }
        
        public static string CoolingPositiveSign {
            get {
                return ResourceManager.GetString("CoolingPositiveSign", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentLoop {
            get {
                return ResourceManager.GetString("CurrentLoop", resourceCulture);
            }
        }
        
        public static string CurrentOutputOnCalc {
            get {
                return ResourceManager.GetString("CurrentOutputOnCalc", resourceCulture);
            }
        }
        
        public static string CurrentOutputOnPhys {
            get {
                return ResourceManager.GetString("CurrentOutputOnPhys", resourceCulture);
            }
        }
        
        public static string Czech {
            get {
                return ResourceManager.GetString("Czech", resourceCulture);
            }
        }
        
        public static string Danish {
            get {
                return ResourceManager.GetString("Danish", resourceCulture);
            }
        }
        
        public static string DataBits6 {
            get {
                return ResourceManager.GetString("DataBits6", resourceCulture);
            }
        }
        
        public static string DataBits7 {
            get {
                return ResourceManager.GetString("DataBits7", resourceCulture);
            }
        }
        
        public static string DataBits8 {
            get {
                return ResourceManager.GetString("DataBits8", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsAverageStoringLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsAverageStoringLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsBeepOnStorageLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsBeepOnStorageLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsChannelLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsChannelLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsDataLoggerAsRingbufferLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsDataLoggerAsRingbufferLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsDataLoggerSetupGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsDataLoggerSetupGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsFastFoodStorageRateLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsFastFoodStorageRateLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsLoggingAndSerialOutGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsLoggingAndSerialOutGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsLoggingAndSerialTableLoggingColumnToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsLoggingAndSerialTableLoggingColumnToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsLoggingAndSerialTableSerialOutColumnToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsLoggingAndSerialTableSerialOutColumnToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsMeasurandLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsMeasurandLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsRateAndActivationGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsRateAndActivationGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStartLoggerLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStartLoggerLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorageRateIfTriggerIsActiveToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorageRateIfTriggerIsActiveToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorageRateIfTriggerIsInactiveToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorageRateIfTriggerIsInactiveToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorageRateLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorageRateLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorageTimeAfterTriggerLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorageTimeAfterTriggerLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorageTimeBeforeTriggerLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorageTimeBeforeTriggerLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStoreDiagnosticValuesLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStoreDiagnosticValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStorePositiveAndNegativeLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStorePositiveAndNegativeLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsStoreTransducerTemperatureLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsStoreTransducerTemperatureLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerDataLoggerSettingsTabToolTip {
            get {
                return ResourceManager.GetString("DataLoggerDataLoggerSettingsTabToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerMiscellaneousAdvancedTriggeredLoggerSettingsGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerMiscellaneousAdvancedTriggeredLoggerSettingsGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerMiscellaneousModeLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerMiscellaneousModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerMiscellaneousMQTTLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerMiscellaneousMQTTLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerMiscellaneousProtocolLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerMiscellaneousProtocolLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerMiscellaneousTabToolTip {
            get {
                return ResourceManager.GetString("DataLoggerMiscellaneousTabToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspAutoSnapOnSignalErrorLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspAutoSnapOnSignalErrorLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspCommaAsDecimalLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspCommaAsDecimalLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspDspSignalSnapGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspDspSignalSnapGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspEnableSnapsToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspEnableSnapsToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspMemoryAsRingBufferToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspMemoryAsRingBufferToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspNoSpaceCharactersLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspNoSpaceCharactersLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspSensDateAndTimeLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspSensDateAndTimeLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspSerialOutputOptionsGroupToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspSerialOutputOptionsGroupToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspSnapOnR1GoesActiveLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspSnapOnR1GoesActiveLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspTabToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspTabToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerSerialOutAndDspTabulatorAsColumnLabelToolTip {
            get {
                return ResourceManager.GetString("DataLoggerSerialOutAndDspTabulatorAsColumnLabelToolTip", resourceCulture);
            }
        }
        
        public static string DataLoggerTreeNodeToolTip {
            get {
                return ResourceManager.GetString("DataLoggerTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }
        
        public static string Density {
            get {
                return ResourceManager.GetString("Density", resourceCulture);
            }
        }
        
        public static string DensityAtBc {
            get {
                return ResourceManager.GetString("DensityAtBc", resourceCulture);
            }
        }
        
        public static string Device421 {
            get {
                return ResourceManager.GetString("Device421", resourceCulture);
            }
        }
        
        public static string Device521 {
            get {
                return ResourceManager.GetString("Device521", resourceCulture);
            }
        }
        
        public static string Device621 {
            get {
                return ResourceManager.GetString("Device621", resourceCulture);
            }
        }
        
        public static string Device721 {
            get {
                return ResourceManager.GetString("Device721", resourceCulture);
            }
        }
        
        public static string Device821 {
            get {
                return ResourceManager.GetString("Device821", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationBacNetAddress {
            get {
                return ResourceManager.GetString("DeviceCommunicationBacNetAddress", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationBacNetDeviceInstance {
            get {
                return ResourceManager.GetString("DeviceCommunicationBacNetDeviceInstance", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationBacNetMaxInfoFrames {
            get {
                return ResourceManager.GetString("DeviceCommunicationBacNetMaxInfoFrames", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationBacNetMaxMaster {
            get {
                return ResourceManager.GetString("DeviceCommunicationBacNetMaxMaster", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationBusMode {
            get {
                return ResourceManager.GetString("DeviceCommunicationBusMode", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationDeviceAddress {
            get {
                return ResourceManager.GetString("DeviceCommunicationDeviceAddress", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationFieldbusModule {
            get {
                return ResourceManager.GetString("DeviceCommunicationFieldbusModule", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationFieldbusRevision {
            get {
                return ResourceManager.GetString("DeviceCommunicationFieldbusRevision", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsBacNetOverIp {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsBacNetOverIp", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsDebugPort {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsDebugPort", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsEthernet {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsEthernet", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsInputsViaBusEnabled {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsInputsViaBusEnabled", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsModbusOverIp {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsModbusOverIp", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsSerialPort {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsSerialPort", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsSimulationMode {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsSimulationMode", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsUsbDevice {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsUsbDevice", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsUsbHost {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsUsbHost", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationIsWriteProtected {
            get {
                return ResourceManager.GetString("DeviceCommunicationIsWriteProtected", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationPort {
            get {
                return ResourceManager.GetString("DeviceCommunicationPort", resourceCulture);
            }
        }
        
        public static string DeviceCommunicationPortType {
            get {
                return ResourceManager.GetString("DeviceCommunicationPortType", resourceCulture);
            }
        }
        
        public static string DeviceDefault {
            get {
                return ResourceManager.GetString("DeviceDefault", resourceCulture);
            }
        }
        
        public static string DeviceDescription {
            get {
                return ResourceManager.GetString("DeviceDescription", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionBuildDate {
            get {
                return ResourceManager.GetString("DeviceDescriptionBuildDate", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionCalculationChannelsCount {
            get {
                return ResourceManager.GetString("DeviceDescriptionCalculationChannelsCount", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionDeviceType {
            get {
                return ResourceManager.GetString("DeviceDescriptionDeviceType", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionDiameterRange {
            get {
                return ResourceManager.GetString("DeviceDescriptionDiameterRange", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionFieldbus {
            get {
                return ResourceManager.GetString("DeviceDescriptionFieldbus", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionFrontEnd {
            get {
                return ResourceManager.GetString("DeviceDescriptionFrontEnd", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionHpiModule {
            get {
                return ResourceManager.GetString("DeviceDescriptionHpiModule", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsBacNetOverIpEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsBacNetOverIpEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsConcentrationEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsConcentrationEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsCrtActive {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsCrtActive", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsCrtActiveToolTip {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsCrtActiveToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsDebugPortEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsDebugPortEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsEthernetEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsEthernetEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsGasEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsGasEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsInlineTransducerEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsInlineTransducerEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsInputsViaBusSupported {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsInputsViaBusSupported", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsLowCostDevice {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsLowCostDevice", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsModbusOverIpEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsModbusOverIpEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsPortableDevice {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsPortableDevice", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsSerialPortEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsSerialPortEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsUsbDeviceEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsUsbDeviceEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsUsbHostEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsUsbHostEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsUserUpdateProtectionActive {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsUserUpdateProtectionActive", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionIsWaveInjectorEquipped {
            get {
                return ResourceManager.GetString("DeviceDescriptionIsWaveInjectorEquipped", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionMaximumDiameter {
            get {
                return ResourceManager.GetString("DeviceDescriptionMaximumDiameter", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionMinimumDiameter {
            get {
                return ResourceManager.GetString("DeviceDescriptionMinimumDiameter", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionOverAllMaxGain {
            get {
                return ResourceManager.GetString("DeviceDescriptionOverAllMaxGain", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionPhysicalChannelsCount {
            get {
                return ResourceManager.GetString("DeviceDescriptionPhysicalChannelsCount", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionPioxModule {
            get {
                return ResourceManager.GetString("DeviceDescriptionPioxModule", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionPowerSupply {
            get {
                return ResourceManager.GetString("DeviceDescriptionPowerSupply", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionProcessPinMaxValue {
            get {
                return ResourceManager.GetString("DeviceDescriptionProcessPinMaxValue", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionProcessPinMinValue {
            get {
                return ResourceManager.GetString("DeviceDescriptionProcessPinMinValue", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionProcessPinNominalEnd {
            get {
                return ResourceManager.GetString("DeviceDescriptionProcessPinNominalEnd", resourceCulture);
            }
        }
        
        public static string DeviceDescriptionTransducerType {
            get {
                return ResourceManager.GetString("DeviceDescriptionTransducerType", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsAutoLightOffLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsAutoLightOffLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsBTUDisplayToggleLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsBTUDisplayToggleLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsChannelDisplayToggleLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsChannelDisplayToggleLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsCompareFluidSoundSpeedLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsCompareFluidSoundSpeedLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsDisplayGroupToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsDisplayGroupToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsDisplayLastValidValueLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsDisplayLastValidValueLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsEditsGroupToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsEditsGroupToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsLanguageLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsLanguageLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsMeasuringPointAsTextLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsMeasuringPointAsTextLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsPipeCircumferenceLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsPipeCircumferenceLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsPipeCoatingLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsPipeCoatingLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsPipeLining2LabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsPipeLining2LabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsProcessOutputErrorDelayLabelTooLTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsProcessOutputErrorDelayLabelTooLTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsProgramProtectionActivatePasswortToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsProgramProtectionActivatePasswortToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsProgramProtectionGroupToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsProgramProtectionGroupToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsProgramsProtectionPasswortToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsProgramsProtectionPasswortToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsPTCorrectionLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsPTCorrectionLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsRememberTransducerDistanceLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsRememberTransducerDistanceLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsTabToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsTabToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayDisplayAndEditsUserNaturalGasAvailiableLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayDisplayAndEditsUserNaturalGasAvailiableLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsDensityLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsDensityLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsGlobalUnitsGroupToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsGlobalUnitsGroupToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsKinematicViscosityLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsKinematicViscosityLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsLengthLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsLengthLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsPressureLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsPressureLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsSoundSpeedLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsSoundSpeedLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsTabToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsTabToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsTemperatureLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsTemperatureLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayGlobalUnitsVolumeFlowPrefixGasLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayGlobalUnitsVolumeFlowPrefixGasLabelToolTip", resourceCulture);
            }
        }
        
        public static string DeviceDisplayTotalizerAutoPrecisionLabelToolTip {
            get {
                return ResourceManager.GetString("DeviceDisplayTotalizerAutoPrecisionLabelToolTip", resourceCulture);
            }
        }
    }
}
