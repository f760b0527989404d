namespace LordeNo.Localization.Setup {
    public partial class Setup {
        
        public static string ProcessInputsProcessInputsGroupToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsGroupToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsProcessInputsIsActiveColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsIsActiveColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsProcessInputsLinkageColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsLinkageColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsProcessInputsMeasurandColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsMeasurandColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsProcessInputsNameColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsNameColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsProcessInputsTypeColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsProcessInputsTypeColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTableIsActiveToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTableIsActiveToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTableLinkageToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTableLinkageToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTableMeasurandToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTableMeasurandToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTableNameToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTableNameToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTableTypeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTableTypeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTemperatureInputsConnectedSensorToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTemperatureInputsConnectedSensorToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTemperatureInputsEnableOffsetToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTemperatureInputsEnableOffsetToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTemperatureInputsOffsetToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTemperatureInputsOffsetToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTemperatureInputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTemperatureInputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputsVoltageInputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsVoltageInputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessInputTemperatureConnectedSensor {
            get {
                return ResourceManager.GetString("ProcessInputTemperatureConnectedSensor", resourceCulture);
            }
        }
        
        public static string ProcessInputTemperatureEnableOffset {
            get {
                return ResourceManager.GetString("ProcessInputTemperatureEnableOffset", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerActivate {
            get {
                return ResourceManager.GetString("ProcessInputTriggerActivate", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerCondition {
            get {
                return ResourceManager.GetString("ProcessInputTriggerCondition", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerHysteresis {
            get {
                return ResourceManager.GetString("ProcessInputTriggerHysteresis", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerValue {
            get {
                return ResourceManager.GetString("ProcessInputTriggerValue", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerWindowCenter {
            get {
                return ResourceManager.GetString("ProcessInputTriggerWindowCenter", resourceCulture);
            }
        }
        
        public static string ProcessInputTriggerWindowWidth {
            get {
                return ResourceManager.GetString("ProcessInputTriggerWindowWidth", resourceCulture);
            }
        }
        
        public static string ProcessInputUseAsActiveInput {
            get {
                return ResourceManager.GetString("ProcessInputUseAsActiveInput", resourceCulture);
            }
        }
        
        public static string ProcessInputUserValueName {
            get {
                return ResourceManager.GetString("ProcessInputUserValueName", resourceCulture);
            }
        }
        
        public static string ProcessInputUserValuePrecision {
            get {
                return ResourceManager.GetString("ProcessInputUserValuePrecision", resourceCulture);
            }
        }
        
        public static string ProcessInputUserValueUnit {
            get {
                return ResourceManager.GetString("ProcessInputUserValueUnit", resourceCulture);
            }
        }
        
        public static string ProcessOutputCurrentOutputType {
            get {
                return ResourceManager.GetString("ProcessOutputCurrentOutputType", resourceCulture);
            }
        }
        
        public static string ProcessOutputIdleState {
            get {
                return ResourceManager.GetString("ProcessOutputIdleState", resourceCulture);
            }
        }
        
        public static string ProcessOutputPulseValue {
            get {
                return ResourceManager.GetString("ProcessOutputPulseValue", resourceCulture);
            }
        }
        
        public static string ProcessOutputPulseWidth {
            get {
                return ResourceManager.GetString("ProcessOutputPulseWidth", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsBeginMeasuringRangeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsBeginMeasuringRangeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsChannelToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsChannelToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsEndMeasuringRangeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsEndMeasuringRangeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsErrorOutputToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsErrorOutputToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsIdentifierColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsIdentifierColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsIdleStateToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsIdleStateToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsIsActiveToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsIsActiveToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsMeasurandToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsMeasurandToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsOutputMaximumToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsOutputMaximumToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsOutputMinimumToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsOutputMinimumToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsScalingErrorModeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsScalingErrorModeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsTakeAbsoluteSourceValueToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsTakeAbsoluteSourceValueToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsAllOuputsTypeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsAllOuputsTypeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsBinaryOutputsScalingPulseValueToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsBinaryOutputsScalingPulseValueToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsBinaryOutputsScalingPulseWidthToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsBinaryOutputsScalingPulseWidthToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsBinaryOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsBinaryOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingErrorMode {
            get {
                return ResourceManager.GetString("ProcessOutputScalingErrorMode", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingOutputErrorOut {
            get {
                return ResourceManager.GetString("ProcessOutputScalingOutputErrorOut", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingOutputMax {
            get {
                return ResourceManager.GetString("ProcessOutputScalingOutputMax", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingOutputMin {
            get {
                return ResourceManager.GetString("ProcessOutputScalingOutputMin", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingSourceMax {
            get {
                return ResourceManager.GetString("ProcessOutputScalingSourceMax", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingSourceMin {
            get {
                return ResourceManager.GetString("ProcessOutputScalingSourceMin", resourceCulture);
            }
        }
        
        public static string ProcessOutputScalingTakeAbsoluteSource {
            get {
                return ResourceManager.GetString("ProcessOutputScalingTakeAbsoluteSource", resourceCulture);
            }
        }
        
        public static string ProcessOutputsCurrentOutputsCurrentLoopsAsActiveLabelToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsCurrentOutputsCurrentLoopsAsActiveLabelToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsCurrentOutputsGeneralGroupToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsCurrentOutputsGeneralGroupToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsCurrentOutputsOutputTypeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsCurrentOutputsOutputTypeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsCurrentOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsCurrentOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsFrequencyOutputsPulsesPerUnitToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsFrequencyOutputsPulsesPerUnitToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsFrequencyOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsFrequencyOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsGroupToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsGroupToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsMultifunctionalOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsMultifunctionalOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsMultiPurposeOutputKombiModeTooltip {
            get {
                return ResourceManager.GetString("ProcessOutputsMultiPurposeOutputKombiModeTooltip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsProcessOutputsGroupToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsProcessOutputsGroupToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsProcessOutputsTableIsActiveColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsProcessOutputsTableIsActiveColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsProcessOutputsTableMeasurandColumntToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsProcessOutputsTableMeasurandColumntToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsProcessOutputsTableNameColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsProcessOutputsTableNameColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsProcessOutputsTableTypeColumnToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsProcessOutputsTableTypeColumnToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsTableIsActiveToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsTableIsActiveToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsTableMeasurandToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsTableMeasurandToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsTableNameToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsTableNameToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsTableTypeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsTableTypeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProcessOutputsVoltageOutputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessOutputsVoltageOutputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionCoeffLT {
            get {
                return ResourceManager.GetString("ProfileCorrectionCoeffLT", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionDisturbSourceDistance {
            get {
                return ResourceManager.GetString("ProfileCorrectionDisturbSourceDistance", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionFactorKLaminar {
            get {
                return ResourceManager.GetString("ProfileCorrectionFactorKLaminar", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionReynoldBoundsLaminar {
            get {
                return ResourceManager.GetString("ProfileCorrectionReynoldBoundsLaminar", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionReynoldBoundsTurbolent {
            get {
                return ResourceManager.GetString("ProfileCorrectionReynoldBoundsTurbolent", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionTransitionZoneInterpolation {
            get {
                return ResourceManager.GetString("ProfileCorrectionTransitionZoneInterpolation", resourceCulture);
            }
        }
        
        public static string ProfileCorrectionUsage {
            get {
                return ResourceManager.GetString("ProfileCorrectionUsage", resourceCulture);
            }
        }
        
        public static string Promptly {
            get {
                return ResourceManager.GetString("Promptly", resourceCulture);
            }
        }
        
        public static string Pt100 {
            get {
                return ResourceManager.GetString("Pt100", resourceCulture);
            }
        }
        
        public static string Pt1000 {
            get {
                return ResourceManager.GetString("Pt1000", resourceCulture);
            }
        }
        
        public static string Reflex {
            get {
                return ResourceManager.GetString("Reflex", resourceCulture);
            }
        }
        
        public static string Refractometer {
            get {
                return ResourceManager.GetString("Refractometer", resourceCulture);
            }
        }
        
        public static string RemoteActionsContainer {
            get {
                return ResourceManager.GetString("RemoteActionsContainer", resourceCulture);
            }
        }
        
        public static string ResetTotalizer {
            get {
                return ResourceManager.GetString("ResetTotalizer", resourceCulture);
            }
        }
        
        public static string ResultOffsetContainer {
            get {
                return ResourceManager.GetString("ResultOffsetContainer", resourceCulture);
            }
        }
        
        public static string ResultOffsetUsage {
            get {
                return ResourceManager.GetString("ResultOffsetUsage", resourceCulture);
            }
        }
        
        public static string Return {
            get {
                return ResourceManager.GetString("Return", resourceCulture);
            }
        }
        
        public static string Rs485 {
            get {
                return ResourceManager.GetString("Rs485", resourceCulture);
            }
        }
        
        public static string Russian {
            get {
                return ResourceManager.GetString("Russian", resourceCulture);
            }
        }
        
        public static string SdCard {
            get {
                return ResourceManager.GetString("SdCard", resourceCulture);
            }
        }
        
        public static string SeeParameterPage {
            get {
                return ResourceManager.GetString("SeeParameterPage", resourceCulture);
            }
        }
        
        public static string Serial {
            get {
                return ResourceManager.GetString("Serial", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerAdditionalDiagnostics {
            get {
                return ResourceManager.GetString("SerialAndLoggerAdditionalDiagnostics", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerAdditionalDiagnostics_Short {
            get {
                return ResourceManager.GetString("SerialAndLoggerAdditionalDiagnostics_Short", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerLoggingEnabled {
            get {
                return ResourceManager.GetString("SerialAndLoggerLoggingEnabled", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerRingBufferEnabled {
            get {
                return ResourceManager.GetString("SerialAndLoggerRingBufferEnabled", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerRingBufferEnabled_Short {
            get {
                return ResourceManager.GetString("SerialAndLoggerRingBufferEnabled_Short", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerSerialOutEnabled {
            get {
                return ResourceManager.GetString("SerialAndLoggerSerialOutEnabled", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerStorageMode {
            get {
                return ResourceManager.GetString("SerialAndLoggerStorageMode", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerStorageModeAverage {
            get {
                return ResourceManager.GetString("SerialAndLoggerStorageModeAverage", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerStorageModeSample {
            get {
                return ResourceManager.GetString("SerialAndLoggerStorageModeSample", resourceCulture);
            }
        }
        
        public static string SerialAndLoggerStorageRate {
            get {
                return ResourceManager.GetString("SerialAndLoggerStorageRate", resourceCulture);
            }
        }
        
        public static string SetupText {
            get {
                return ResourceManager.GetString("SetupText", resourceCulture);
            }
        }
        
        public static string SevenSec {
            get {
                return ResourceManager.GetString("SevenSec", resourceCulture);
            }
        }
        
        public static string SG_BC_SS {
            get {
                return ResourceManager.GetString("SG_BC_SS", resourceCulture);
            }
        }
        
        public static string ShowDiffersFromDefaultValueTooltip {
            get {
                return ResourceManager.GetString("ShowDiffersFromDefaultValueTooltip", resourceCulture);
            }
        }
        
        public static string SignalLock {
            get {
                return ResourceManager.GetString("SignalLock", resourceCulture);
            }
        }
        
        public static string SignalProcessingAlphaCorrection {
            get {
                return ResourceManager.GetString("SignalProcessingAlphaCorrection", resourceCulture);
            }
        }
        
        public static string SignalProcessingHardwareCheck {
            get {
                return ResourceManager.GetString("SignalProcessingHardwareCheck", resourceCulture);
            }
        }
        
        public static string SignalProcessingKvrCorrection {
            get {
                return ResourceManager.GetString("SignalProcessingKvrCorrection", resourceCulture);
            }
        }
        
        public static string SignalProcessingLambWave2Point0 {
            get {
                return ResourceManager.GetString("SignalProcessingLambWave2Point0", resourceCulture);
            }
        }
        
        public static string SignalProcessingLambWaveAdvance {
            get {
                return ResourceManager.GetString("SignalProcessingLambWaveAdvance", resourceCulture);
            }
        }
        
        public static string SignalProcessingSmallPipePerLambda {
            get {
                return ResourceManager.GetString("SignalProcessingSmallPipePerLambda", resourceCulture);
            }
        }
        
        public static string SignalProcessingUseWedgeTemp {
            get {
                return ResourceManager.GetString("SignalProcessingUseWedgeTemp", resourceCulture);
            }
        }
        
        public static string SingleFluid {
            get {
                return ResourceManager.GetString("SingleFluid", resourceCulture);
            }
        }
        
        public static string SingleProduct {
            get {
                return ResourceManager.GetString("SingleProduct", resourceCulture);
            }
        }
        
        public static string SixSec {
            get {
                return ResourceManager.GetString("SixSec", resourceCulture);
            }
        }
        
        public static string SMTP {
            get {
                return ResourceManager.GetString("SMTP", resourceCulture);
            }
        }
        
        public static string SnapCallerGenericMeasure {
            get {
                return ResourceManager.GetString("SnapCallerGenericMeasure", resourceCulture);
            }
        }
        
        public static string SnapCallerNoiseTrek {
            get {
                return ResourceManager.GetString("SnapCallerNoiseTrek", resourceCulture);
            }
        }
        
        public static string SnapCallerSoundSpeed {
            get {
                return ResourceManager.GetString("SnapCallerSoundSpeed", resourceCulture);
            }
        }
        
        public static string SnapCallerTransitTime {
            get {
                return ResourceManager.GetString("SnapCallerTransitTime", resourceCulture);
            }
        }
        
        public static string SnapCallerUserPosition {
            get {
                return ResourceManager.GetString("SnapCallerUserPosition", resourceCulture);
            }
        }
        
        public static string SnapCallerWallThickness {
            get {
                return ResourceManager.GetString("SnapCallerWallThickness", resourceCulture);
            }
        }
        
        public static string SnapFluidDetectionMode {
            get {
                return ResourceManager.GetString("SnapFluidDetectionMode", resourceCulture);
            }
        }
        
        public static string SnapFluidDetectionModeFluidFrom {
            get {
                return ResourceManager.GetString("SnapFluidDetectionModeFluidFrom", resourceCulture);
            }
        }
        
        public static string SnapFluidDetectionModeFluidTo {
            get {
                return ResourceManager.GetString("SnapFluidDetectionModeFluidTo", resourceCulture);
            }
        }
        
        public static string SnapFluidDetectionModePipeFrom {
            get {
                return ResourceManager.GetString("SnapFluidDetectionModePipeFrom", resourceCulture);
            }
        }
        
        public static string SnapFluidDetectionModePipeTo {
            get {
                return ResourceManager.GetString("SnapFluidDetectionModePipeTo", resourceCulture);
            }
        }
        
        public static string SoundSpeedBC {
            get {
                return ResourceManager.GetString("SoundSpeedBC", resourceCulture);
            }
        }
        
        public static string SoundSpeedMeasured {
            get {
                return ResourceManager.GetString("SoundSpeedMeasured", resourceCulture);
            }
        }
        
        public static string SoundspeedOffsetContainer {
            get {
                return ResourceManager.GetString("SoundspeedOffsetContainer", resourceCulture);
            }
        }
        
        public static string SoundspeedOffsetUsage {
            get {
                return ResourceManager.GetString("SoundspeedOffsetUsage", resourceCulture);
            }
        }
        
        public static string SoundspeedSlopeContainer {
            get {
                return ResourceManager.GetString("SoundspeedSlopeContainer", resourceCulture);
            }
        }
        
        public static string SoundspeedSlopeUsage {
            get {
                return ResourceManager.GetString("SoundspeedSlopeUsage", resourceCulture);
            }
        }
        
        public static string SourceAlarmStatus {
            get {
                return ResourceManager.GetString("SourceAlarmStatus", resourceCulture);
            }
        }
        
        public static string SourceExtendedDiagnostics {
            get {
                return ResourceManager.GetString("SourceExtendedDiagnostics", resourceCulture);
            }
        }
        
        public static string SourceFlowMoment {
            get {
                return ResourceManager.GetString("SourceFlowMoment", resourceCulture);
            }
        }
        
        public static string SourceHpi {
            get {
                return ResourceManager.GetString("SourceHpi", resourceCulture);
            }
        }
        
        public static string SourceImpulse {
            get {
                return ResourceManager.GetString("SourceImpulse", resourceCulture);
            }
        }
        
        public static string SourceMiscInfo {
            get {
                return ResourceManager.GetString("SourceMiscInfo", resourceCulture);
            }
        }
        
        public static string SourceNoSource {
            get {
                return ResourceManager.GetString("SourceNoSource", resourceCulture);
            }
        }
        
        public static string SourceProperties {
            get {
                return ResourceManager.GetString("SourceProperties", resourceCulture);
            }
        }
        
        public static string SourceSignalDiagnostics {
            get {
                return ResourceManager.GetString("SourceSignalDiagnostics", resourceCulture);
            }
        }
        
        public static string SourceSoundspeed {
            get {
                return ResourceManager.GetString("SourceSoundspeed", resourceCulture);
            }
        }
        
        public static string SourceTotalizing {
            get {
                return ResourceManager.GetString("SourceTotalizing", resourceCulture);
            }
        }
        
        public static string Space {
            get {
                return ResourceManager.GetString("Space", resourceCulture);
            }
        }
        
        public static string Spanish {
            get {
                return ResourceManager.GetString("Spanish", resourceCulture);
            }
        }
        
        public static string SpecialCalculation {
            get {
                return ResourceManager.GetString("SpecialCalculation", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsGainDamping {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsGainDamping", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsSiCnr {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsSiCnr", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsSoundspeedToTemperature {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsSoundspeedToTemperature", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsTlMaxMean {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsTlMaxMean", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsTransitTimeStatistics {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsTransitTimeStatistics", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsTransmitterEnergyFixedHi {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsTransmitterEnergyFixedHi", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsVeryLowFlow {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsVeryLowFlow", resourceCulture);
            }
        }
        
        public static string SpecialMeasurementSettingsWindowAdjustment {
            get {
                return ResourceManager.GetString("SpecialMeasurementSettingsWindowAdjustment", resourceCulture);
            }
        }
        
        public static string SpecialPort {
            get {
                return ResourceManager.GetString("SpecialPort", resourceCulture);
            }
        }
        
        public static string StdFlowStdVol {
            get {
                return ResourceManager.GetString("StdFlowStdVol", resourceCulture);
            }
        }
        
        public static string StdVol {
            get {
                return ResourceManager.GetString("StdVol", resourceCulture);
            }
        }
        
        public static string StopBits1 {
            get {
                return ResourceManager.GetString("StopBits1", resourceCulture);
            }
        }
        
        public static string StopBits1point5 {
            get {
                return ResourceManager.GetString("StopBits1point5", resourceCulture);
            }
        }
        
        public static string StopBits2 {
            get {
                return ResourceManager.GetString("StopBits2", resourceCulture);
            }
        }
        
        public static string StopTotalizer {
            get {
                return ResourceManager.GetString("StopTotalizer", resourceCulture);
            }
        }
        
        public static string StorageOptionsContainer {
            get {
                return ResourceManager.GetString("StorageOptionsContainer", resourceCulture);
            }
        }
        
        public static string SubstitutionFluid {
            get {
                return ResourceManager.GetString("SubstitutionFluid", resourceCulture);
            }
        }
        
        public static string Supply {
            get {
                return ResourceManager.GetString("Supply", resourceCulture);
            }
        }
        
        public static string Switchable {
            get {
                return ResourceManager.GetString("Switchable", resourceCulture);
            }
        }
        
        public static string TCP {
            get {
                return ResourceManager.GetString("TCP", resourceCulture);
            }
        }
        
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        public static string TenSec {
            get {
                return ResourceManager.GetString("TenSec", resourceCulture);
            }
        }
        
        public static string Thermal {
            get {
                return ResourceManager.GetString("Thermal", resourceCulture);
            }
        }
        
        public static string ThermalFlow {
            get {
                return ResourceManager.GetString("ThermalFlow", resourceCulture);
            }
        }
        
        public static string ThreePipes {
            get {
                return ResourceManager.GetString("ThreePipes", resourceCulture);
            }
        }
        
        public static string ThreeSec {
            get {
                return ResourceManager.GetString("ThreeSec", resourceCulture);
            }
        }
        
        public static string ThresholdsBackLower {
            get {
                return ResourceManager.GetString("ThresholdsBackLower", resourceCulture);
            }
        }
        
        public static string ThresholdsBackUpper {
            get {
                return ResourceManager.GetString("ThresholdsBackUpper", resourceCulture);
            }
        }
        
        public static string ThresholdsFrontLower {
            get {
                return ResourceManager.GetString("ThresholdsFrontLower", resourceCulture);
            }
        }
        
        public static string ThresholdsFrontUpper {
            get {
                return ResourceManager.GetString("ThresholdsFrontUpper", resourceCulture);
            }
        }
        
        public static string ThresholdsUsage {
            get {
                return ResourceManager.GetString("ThresholdsUsage", resourceCulture);
            }
        }
        
        public static string TotalizerIncrementTime {
            get {
                return ResourceManager.GetString("TotalizerIncrementTime", resourceCulture);
            }
        }
        
        public static string TotalizerIsAutoPrecision {
            get {
                return ResourceManager.GetString("TotalizerIsAutoPrecision", resourceCulture);
            }
        }
        
        public static string TotalizerIsAutoToggle {
            get {
                return ResourceManager.GetString("TotalizerIsAutoToggle", resourceCulture);
            }
        }
        
        public static string TotalizerIsClearTotals {
            get {
                return ResourceManager.GetString("TotalizerIsClearTotals", resourceCulture);
            }
        }
        
        public static string TotalizerIsDefaultIncrementTime {
            get {
                return ResourceManager.GetString("TotalizerIsDefaultIncrementTime", resourceCulture);
            }
        }
        
        public static string TotalizerIsRecallLastValue {
            get {
                return ResourceManager.GetString("TotalizerIsRecallLastValue", resourceCulture);
            }
        }
    }
}
