namespace LordeNo.Localization.Setup {
    public partial class Setup {
        
        public static string MeasurementTaskMeasuringPointsRemoveToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsRemoveToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTableFluidToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTableFluidToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTableIsActiveToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTableIsActiveToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTableMeasurandToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTableMeasurandToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTableNameToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTableNameToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTablePipeToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTablePipeToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskMeasuringPointsTableTransducerLayoutToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskMeasuringPointsTableTransducerLayoutToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTableAddToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTableAddToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTableMeasuringPointsToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTableMeasuringPointsToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTableNameToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTableNameToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTableRemoveToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTableRemoveToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTransmitterUnitLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTransmitterUnitLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTransmitterUnitTotalLabelToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTransmitterUnitTotalLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTaskTreeNodeToolTip {
            get {
                return ResourceManager.GetString("MeasurementTaskTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string MeasurementTreeNodeToolTip {
            get {
                return ResourceManager.GetString("MeasurementTreeNodeToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringCareBoot {
            get {
                return ResourceManager.GetString("MeasuringCareBoot", resourceCulture);
            }
        }
        
        public static string MeasuringDynamicDamping {
            get {
                return ResourceManager.GetString("MeasuringDynamicDamping", resourceCulture);
            }
        }
        
        public static string MeasuringFastFoodAdaption {
            get {
                return ResourceManager.GetString("MeasuringFastFoodAdaption", resourceCulture);
            }
        }
        
        public static string MeasuringFastFoodAdaptionMinutes {
            get {
                return ResourceManager.GetString("MeasuringFastFoodAdaptionMinutes", resourceCulture);
            }
        }
        
        public static string MeasuringFastFoodAdaptionSeconds {
            get {
                return ResourceManager.GetString("MeasuringFastFoodAdaptionSeconds", resourceCulture);
            }
        }
        
        public static string MeasuringMultipointCalibration {
            get {
                return ResourceManager.GetString("MeasuringMultipointCalibration", resourceCulture);
            }
        }
        
        public static string MeasuringOffsetDeltaTCalibrations {
            get {
                return ResourceManager.GetString("MeasuringOffsetDeltaTCalibrations", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerEnabledToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerEnabledToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerFailDelayToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerFailDelayToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerFunctionToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerFunctionToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerGlitchIntervalToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerGlitchIntervalToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerHoldIntervalToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerHoldIntervalToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerHysteresisToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerHysteresisToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerMeasurandToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerMeasurandToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerModeToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerModeToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerRangeCenterToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerRangeCenterToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerRangeWidthToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerRangeWidthToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointEventTriggerTriggerValueToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointEventTriggerTriggerValueToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCCalibrationCurveGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCCalibrationCurveGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCCalibrationTableDutyColumnToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCCalibrationTableDutyColumnToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCCalibrationTableGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCCalibrationTableGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCCalibrationTableReferenceColumnToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCCalibrationTableReferenceColumnToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCCalibrationTableSignMirrorModeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCCalibrationTableSignMirrorModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCEditModesDutyPointToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCEditModesDutyPointToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCEditModesGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCEditModesGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCEditModesReferencePointToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCEditModesReferencePointToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCEnabledLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCEnabledLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCEnvironmentGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCEnvironmentGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCLiningLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCLiningLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalMPCWallThicknessLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalMPCWallThicknessLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrKLaminarLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrKLaminarLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrLaminarLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrLaminarLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrLTXLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrLTXLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrProfileCorrGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrProfileCorrGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrReynoldBoundsGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrReynoldBoundsGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrTransitionZoneGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrTransitionZoneGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalProfilCorrTurbulentLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalProfilCorrTurbulentLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibAnalyticsResultOffsetLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibAnalyticsResultOffsetLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibAnalyticsTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibAnalyticsTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibCutOffFlowGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibCutOffFlowGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibCutOffFlowNegativeValuesLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibCutOffFlowNegativeValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibCutOffFlowPositiveValuesLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibCutOffFlowPositiveValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibFlowVelocityLimitGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibFlowVelocityLimitGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibFlowVelocityLimitNegativeValuesLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibFlowVelocityLimitNegativeValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibFlowVelocityLimitPositiveValuesLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibFlowVelocityLimitPositiveValuesLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLimitsFailIfGainLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLimitsFailIfGainLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLimitsGainLimitGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLimitsGainLimitGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLimitsTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLimitsTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLWTCalibrationFactorToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLWTCalibrationFactorToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLWTCalibrationGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLWTCalibrationGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibLWTCalibrationMaterialToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibLWTCalibrationMaterialToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibThermalLowCutGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibThermalLowCutGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibThermalLowCutTempDiffLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibThermalLowCutTempDiffLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibVelocityCalibFactorLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibVelocityCalibFactorLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibVelocityCalibGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibVelocityCalibGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibVelocityCalibOffsetLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibVelocityCalibOffsetLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibWeightingFactorFactorToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibWeightingFactorFactorToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointFieldCalVelocityCalibWeightingFactorGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointFieldCalVelocityCalibWeightingFactorGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxInputToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxInputToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxInputToolTip1 {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxInputToolTip1", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxInputToolTip2 {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxInputToolTip2", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxInputToolTip3 {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxInputToolTip3", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxPressureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxPressureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesAuxTemperatureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesAuxTemperatureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesCompressibilityCoefToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesCompressibilityCoefToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesDensityToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesDensityToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesDynamicViscosityToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesDynamicViscosityToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesFluidPressureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesFluidPressureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesFluidSelectorToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesFluidSelectorToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesFluidTemperatureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesFluidTemperatureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesKinematicViscosityToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesKinematicViscosityToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesTableEnabledToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesTableEnabledToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesTableMeasuredByToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesTableMeasuredByToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesTableNameToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesTableNameToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointInputLinkagesTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointInputLinkagesTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidActivationAndNamesGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidActivationAndNamesGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidAnalyticsPhysicalQuantityLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidAnalyticsPhysicalQuantityLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidDampingLabelTooltip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidDampingLabelTooltip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidErrorValueDelayLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidErrorValueDelayLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidFluidGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidFluidGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidFluidLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidFluidLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidFluidSelectionModeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidFluidSelectionModeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidFluidTypeLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidFluidTypeLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidHeatingCoolingLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidHeatingCoolingLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidMeasurandLabelTooltip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidMeasurandLabelTooltip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidMeasurementGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidMeasurementGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidMeasuringPointIdLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidMeasuringPointIdLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidMeasuringPointNameLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidMeasuringPointNameLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidTransducerLocationLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidTransducerLocationLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidTransmitterUnitLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidTransmitterUnitLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidTransmitterUnitTotalLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidTransmitterUnitTotalLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWaveInjectorLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWaveInjectorLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterAnalyticsToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterAnalyticsToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterAuxPressureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterAuxPressureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterAuxTemperatureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterAuxTemperatureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterColumnToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterColumnToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterPressureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterPressureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterTemperatureToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterTemperatureToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMeasAndFluidWorkingPointParameterValueToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMeasAndFluidWorkingPointParameterValueToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousGainDampingLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousGainDampingLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousLWTDispersionFactorLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousLWTDispersionFactorLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousLWTDispersionGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousLWTDispersionGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousRangeAdjustmentLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousRangeAdjustmentLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousRangeStretchFactorLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousRangeStretchFactorLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousRangeStretchGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousRangeStretchGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSiCNRLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSiCNRLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSignalThresholdsBackLowerLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSignalThresholdsBackLowerLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSignalThresholdsBackUpperLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSignalThresholdsBackUpperLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSignalThresholdsFrontLowerLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSignalThresholdsFrontLowerLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSignalThresholdsFrontUpperLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSignalThresholdsFrontUpperLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSignalThresholdsGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSignalThresholdsGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSoundSpeedToTempLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSoundSpeedToTempLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousSpecialMeasurementSetupGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousSpecialMeasurementSetupGroupToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousTabToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousTlMaxMeanLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousTlMaxMeanLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointMiscellaneousTransmitterEnergyFixedHiLabelToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointMiscellaneousTransmitterEnergyFixedHiLabelToolTip", resourceCulture);
            }
        }
        
        public static string MeasuringPointPerformanceHpiBatchDetectionGroupToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointPerformanceHpiBatchDetectionGroupToolTip", resourceCulture);
            }
        }
    }
}
