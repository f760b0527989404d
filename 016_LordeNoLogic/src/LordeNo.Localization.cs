/*
 * Holds a fixed set of LocalizationInfo objects that XAML setup views bind to through x:Static.
 * Each object pairs a source for a label text with an optional source for a tooltip text. Most
 * entries pass LocalizationInfo parameterless lambdas that read a property of the UI or Setup
 * resource classes, so a resource is read only when LocalizationInfo invokes the delegate, not
 * while the field is built. Other entries pass an ECategory and a string key instead, sometimes
 * with a tooltip lambda, and a few add two more strings after the tooltip delegate. Every entry is
 * created during type initialization and never reassigned, so the only ordering need is that the
 * class initializes before a view reads a field.
 */
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
    /// <summary>
    /// Inside this class the bare identifier Localization binds to the class itself, which is why
    /// each resource access spells out the full namespace prefix. The fields are initialized in
    /// textual order by the type initializer. No initializer reads another field of this class, so
    /// reordering or regrouping entries does not change any result. If any LocalizationInfo
    /// constructor throws during that initialization, the runtime raises a
    /// TypeInitializationException on every later access to any field. One failing entry therefore
    /// makes the whole set unusable for the rest of the process.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.IsActiveOutput},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo IsActiveOutput = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonIsActive,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsProcessOutputsTableIsActiveColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.IsActiveInput},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo IsActiveInput = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonIsActive,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsIsActiveToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.IsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo IsEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonEnabled);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SourceRid},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SourceRid = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSource,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsChannelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SourceChannel},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SourceChannel = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSourceChannel,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsChannelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PhysicalLimitsRuleFormat},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PhysicalLimitsRuleFormat = new LocalizationInfo(
            ECategory.UI,
            "SetupViewToolTipErrorPhysicalLimitsRule");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ActiveAlarmLinkRuleFormat},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ActiveAlarmLinkRuleFormat = new LocalizationInfo(
            ECategory.UI,
            "SetupViewToolTipErrorActiveAlarmRule");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ActiveChannelRuleFormat},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ActiveChannelRuleFormat = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveChannelRule);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PrimaryMeasure},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PrimaryMeasure = new LocalizationInfo(
            ECategory.Setup,
            "ChannelPrimaryMeasureResult",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidMeasurandLabelTooltip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommonDescriptor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommonDescriptor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonDescriptor);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommonHash},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommonHash = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonHash);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommonUsage},mode=OneWay}"
        /// </summary>    
        public static readonly LocalizationInfo CommonUsage = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonUsage);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasurementPointFurtherSettings},mode=OneWay}"
        /// </summary>        
        public static readonly LocalizationInfo MeasurementPointFurtherSettings = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FurtherSettings);

        /// <summary>
        /// Begins a run of measuring-point tab-header entries built with the two-delegate overload:
        /// the first lambda reads a header from the UI resource class and the second reads a
        /// tooltip from the Setup resource class. Because the resource properties are named
        /// directly rather than passed as strings, renaming or removing either key breaks
        /// compilation here instead of failing quietly at run time. The string-key entries further
        /// down do not get this compile-time check.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerMeasurementAndFluid = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabMeasurementAndFluid,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidTabToolTip);

        /// <summary>
        /// Same split as the measurement-and-fluid tab entry: the header text comes from the UI
        /// class and the tooltip from the Setup class. Both are wrapped in lambdas that capture
        /// nothing. The field therefore holds no text of its own, only two delegates, and each call
        /// to a delegate reads the resource property anew.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerPipeAndTransducer = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabPipeAndTransducers,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTabToolTip);

        /// <summary>
        /// Header and tooltip for the input-linkages tab of the measuring-point container. The
        /// header key ends in Header, like the remote-actions, alarms and performance entries that
        /// follow. The tooltip key follows the MeasuringPoint…TabToolTip pattern used throughout
        /// this group, which helps when searching the Setup resources for all tab tooltips at once.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerInputLinkages = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabInputLinkagesHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesTabToolTip);

        /// <summary>
        /// Remote-actions tab header from the UI class, paired with the measuring-point
        /// remote-actions tooltip from the Setup class. Compare RemoteActionLinkage further down,
        /// which resolves a different UI text through the category-and-key overload instead of a
        /// typed property. Changing one of these texts does not affect the other.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerRemoteActions = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabRemoteActionsHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointRemoteActionsTabToolTip);

        /// <summary>
        /// The field name refers to an event trigger, while the header delegate reads the alarms
        /// tab header and the tooltip delegate reads the event-trigger tab tooltip. Within this
        /// class, SetupViewTabAlarmsHeader is read only here. When searching for where that header
        /// text appears, look for this field name rather than an alarm-named one.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerEventTrigger = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabAlarmsHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerTabToolTip);

        /// <summary>
        /// Performance tab header and tooltip. The controls inside that tab draw their labels from
        /// entries such as MeasurementPerformanceTurbolenceMode,
        /// PipeSignalDetectionThresholdAbsolute and the NoiseTrek and Hpi groups further down,
        /// which use the MeasuringPointPerformance… tooltip family.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerPerformance = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabPerformanceHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceTabToolTip);

        /// <summary>
        /// The header key here is named SetupViewFieldCalibrationTabHeader, which puts the words in
        /// a different order from the SetupViewTab…Header keys of the sibling tabs, so a pattern
        /// search on SetupViewTab will miss it. The group boxes inside this tab get their headers
        /// from the FieldCalibrationParameterContainer… entries below.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerFieldCalibration = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewFieldCalibrationTabHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalTabToolTip);

        /// <summary>
        /// The label delegate reads the advanced-performance tab header, while the tooltip delegate
        /// reads the miscellaneous tab tooltip. The field name, the label key and the tooltip key
        /// therefore use different words. When renaming resources, each of the three has to be
        /// followed separately, because nothing ties them together except this initializer.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerMiscellanious = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabAdvancedPerformanceHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousTabToolTip);

        /// <summary>
        /// Calculation tab header for the measuring-point container set. Unlike the tab entries
        /// above, its tooltip comes from the CalculationChannel… family of Setup keys, the same
        /// family used by the calculation-scaling and calculation-function entries further down.
        /// Searches by tooltip prefix will group it with those entries rather than with its tab
        /// siblings.
        /// </summary>
        public static readonly LocalizationInfo MeasurementPointParameterContainerCalculation = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabCalculationHeader,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationTabToolTip);

        /// <summary>
        /// Reads the same label property, CommonMeasurement, as
        /// MeasurementParameterContainerMeasurement further down. The two entries differ only in
        /// their tooltip, one from the calculation-channel family and one from the measurement
        /// family. Editing the CommonMeasurement resource text changes both headers at once.
        /// </summary>
        public static readonly LocalizationInfo CalculationParameterContainerMeasure = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonMeasurement,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelMeasurementTabToolTip);

        /// <summary>
        /// For FieldCalibration-Tab HeaderContainer_1 and Binding for GroupBox ProfileCorrection
        /// </summary>
        public static readonly LocalizationInfo FieldCalibrationParameterContainerProfileCorrection = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabCalibrationProfileCorrectionHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrTabToolTip);
        /// <summary>
        /// For FieldCalibration-Tab HeaderContainer_2 and Binding for GroupBox VelocityCalibration 
        /// </summary>
        public static readonly LocalizationInfo FieldCalibrationParameterContainerVelocityCalibration = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabCalibrationVelocityCalibration,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibTabToolTip);
        /// <summary>
        /// For FieldCalibration-Tab HeaderContainer_2 and Binding for GroupBox Limits
        /// </summary>
        public static readonly LocalizationInfo FieldCalibrationParameterContainerLimits = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabLimitsHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibLimitsTabToolTip);
        /// <summary>
        /// For FieldCalibration-Tab HeaderContainer_2 and Binding for GroupBox Analytics
        /// </summary>
        public static readonly LocalizationInfo FieldCalibrationParameterContainerAnalytics = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticsCorrection,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsTabToolTip);
        /// <summary>
        /// For FieldCalibration-Tab HeaderContainer_3 and Binding for GroupBox MultipointCalibration
        /// </summary>
        public static readonly LocalizationInfo FieldCalibrationParameterContainerMultipoint = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTabCalibrationMultiPointCalibrationHeader,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalMPCTabToolTip);

        /// <summary>
        /// For Measurement-Tab Header Container_1 and DataBinding for GroupBox Measurement
        /// </summary>
        public static readonly LocalizationInfo MeasurementParameterContainerMeasurement = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonMeasurement,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementTabToolTip);
        /// <summary>
        /// For Measurement-Tab Header Container_5 and DataBinding for GroupBox Miscellanious
        /// </summary>
        public static readonly LocalizationInfo MeasurementParameterContainerMiscellanious = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsMeasuringAdvancedSettingsHeader,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousTabtoolTip);

        /// <summary>
        /// For Measurement-Tab Header Container_2 and DataBinding Header for GroupBox DataLogger 
        /// </summary>
        public static readonly LocalizationInfo DataLoggerParameterContainerDataLogger = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabLoggerSettingsHeader,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsTabToolTip);
        /// <summary>
        /// For Measurement-Tab Header Container_3 and DataBinding Header for GroupBox SerialOutAndDsp 
        /// </summary>
        public static readonly LocalizationInfo DataLoggerParameterContainerSerialOutAndDsp = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsLoggerSerialOutAndDSPHeader,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspTabToolTip);
        /// <summary>
        /// For Measurement-Tab Header Container_5 and DataBinding Header for GroupBox Mscellanious 
        /// </summary>
        public static readonly LocalizationInfo DataLoggerParameterContainerMiscellanious = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsMeasuringAdvancedSettingsHeader,
            () => LordeNo.Localization.Setup.Setup.DataLoggerMiscellaneousTabToolTip);

        /// <summary>
        /// For Measurement-Tab Header Container_2 and DataBinding Header for GroupBox Modbus 
        /// </summary>
        public static readonly LocalizationInfo InterfacesParameterContainerCommunication = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewTreeViewInterfaces,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationTabToolTip);

        /// <summary>
        /// For Measurement-Tab Header Container_2 and DataBinding Header for GroupBox DisplayAndEdits 
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayParameterContainerDisplayAndEdits = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabDisplayAndEditsHeader,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsTabToolTip);
        /// <summary>
        /// For Measurement-Tab Header Container_2 and DataBinding Header for GroupBox Totalizer 
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayParameterContainerTotalizer = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTotalizerHeader,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerTabToolTip);
        /// <summary>
        /// For Measurement-Tab Header Container_2 and DataBinding Header for GroupBox GlobalUnits 
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayParameterContainerGlobalUnits = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceSettingsTabGlobalUnitsHeader,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsTabToolTip);

        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PrimaryMeasurementTaskType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PrimaryMeasurementTaskType = new LocalizationInfo(
            ECategory.UI,
            "SetupViewTreeViewMeasurementTask",
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskMeasurementTaskLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SecondaryMeasurementTaskType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SecondaryMeasurementTaskType = new LocalizationInfo(
            ECategory.Setup,
            "ChannelPrimaryMeasureResult",
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskMeasurandLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDescriptionProcessPinMinValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionProcessPinMinValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionProcessPinMinValue);
        /// <summary>
        /// Built with the single-delegate overload, so only a label source is supplied and any
        /// tooltip behaviour is left to LocalizationInfo. It continues the process-pin range
        /// started by the min-value entry above and precedes the nominal-end entry. All three read
        /// DeviceDescription… keys of the Setup class.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionProcessPinMaxValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionProcessPinMaxValue);
        /// <summary>
        /// Third of the process-pin entries, again label-only through the single-delegate overload.
        /// The label property name matches the field name apart from the class prefix, so a rename
        /// on either side is easy to trace, but the compiler only links the field to the resource
        /// and not the other way round.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionProcessPinNominalEnd = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionProcessPinNominalEnd);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDescriptionSerialNumber},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionSerialNumber = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonSerialNumber,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceSerialNumberLabelToolTip);
        /// <summary>
        /// Reads the same label property, DeviceFirmwareVersion, as
        /// DeviceCommunicationFieldbusVersion further down. The two entries show identical label
        /// text and differ only in their tooltip sources: one from the device-settings group and
        /// one from the fieldbus-and-communication group. A change to that single resource text
        /// therefore appears in both places.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionFirmwareVersion = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceFirmwareVersion,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceFirmwareVersionLabelToolTip);
        /// <summary>
        /// Label and tooltip both come from the Setup class here. The label key keeps the
        /// DeviceDescription prefix of the field, while the tooltip key uses the
        /// DeviceSettingsDevice…LabelToolTip pattern shared by most device-description entries in
        /// this run.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionBuildDate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionBuildDate,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceBuildDateLabelToolTip);
        /// <summary>
        /// One of the few device-description entries whose label comes from the UI class rather
        /// than the Setup class; the others here are the serial-number and configuration-date
        /// entries. Its tooltip still comes from the Setup class, so a translation change for this
        /// field touches two resource sets.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionProductionDate = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceProductionDate,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceProductionDateLabelToolTip);
        /// <summary>
        /// Like the production-date entry above, this reads its label from the UI class and its
        /// tooltip from the Setup device-settings group. The two date entries are kept as separate
        /// objects, so each can be bound independently even though their structure is identical.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionConfigurationDate = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewDeviceConfigurationDate,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceConfigurationDateLabelToolTip);
        /// <summary>
        /// Device-type label and tooltip, both from the Setup class. The delegates capture no
        /// state, so this entry behaves the same no matter which view binds it or how many views
        /// share it.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionDeviceType = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionDeviceType,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceDeviceTypeLabelToolTip);
        /// <summary>
        /// Power-supply label and tooltip. As with its neighbours, the public static readonly field
        /// fixes only the reference; the single LocalizationInfo object is shared by every binding
        /// that names this field.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionPowerSupply = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionPowerSupply,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDevicePowerSupplyLabelToolTip);
        /// <summary>
        /// Label-only entry: the single-delegate overload gives no tooltip source. The same holds
        /// for the channel-count, diameter and gain entries that follow, which makes this stretch
        /// of device-description fields different from the paired entries before it.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionTransducerType = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionTransducerType);
        /// <summary>
        /// Label-only count of physical channels, with the calculation-channel count directly after
        /// it. Both use the single-delegate overload, so neither carries a tooltip delegate.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionPhysicalChannelsCount = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionPhysicalChannelsCount);
        /// <summary>
        /// Second of the two channel-count entries. It is label-only, and its label key mirrors the
        /// field name with the DeviceDescription prefix.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionCalculationChannelsCount = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionCalculationChannelsCount);
        /// <summary>
        /// Minimum-diameter label, supplied with no tooltip. The maximum-diameter entry after it
        /// and the diameter-range entry at the end of this device-description run follow the same
        /// single-delegate form, so the three are separate labels rather than one combined text.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionMinimumDiameter = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionMinimumDiameter);
        /// <summary>
        /// Maximum-diameter label, the counterpart of the minimum-diameter entry just above. It is
        /// label-only through the single-delegate overload.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionMaximumDiameter = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionMaximumDiameter);
        /// <summary>
        /// Overall maximum-gain label without a tooltip. It closes the label-only stretch, and the
        /// IsCrt entry after it returns to the label-and-tooltip form.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionOverAllMaxGain = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionOverAllMaxGain);
        /// <summary>
        /// The tooltip key here keeps the DeviceDescription prefix
        /// (DeviceDescriptionIsCrtActiveToolTip) instead of the DeviceSettings…LabelToolTip pattern
        /// that most neighbouring tooltips use. A search by that pattern will not find it.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsCrtActive = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsCrtActive,
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsCrtActiveToolTip);
        /// <summary>
        /// The label property repeats the field name, while the tooltip property is named after
        /// update protection under the device-settings group. Keep both keys in mind when renaming,
        /// since they are linked only here.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsUserUpdateProtectionActive = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsUserUpdateProtectionActive,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceUpdateProtectionActiveLabelToolTip);
        /// <summary>
        /// Gas-equipment flag label and its device-settings tooltip. As with every lambda-based
        /// entry in this class, the properties are read when LocalizationInfo invokes the
        /// delegates, not when the class is initialized.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsGasEquipped = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsGasEquipped,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceGasLabelToolTip);
        /// <summary>
        /// The tooltip comes from the device-settings miscellaneous group rather than the device
        /// group used by the flags just above. The PhysicalChannelWaveInjectorType entry further
        /// down labels a related control through a UI-category string key instead of this property.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsWaveInjectorEquipped = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsWaveInjectorEquipped,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsMiscellaniousWaveInjectorToolTip);
        /// <summary>
        /// The field and label key speak of concentration, while the tooltip key is named after
        /// analytics in the miscellaneous group. Searching the resources for either word alone
        /// finds only half of this pairing.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsConcentrationEquipped = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsConcentrationEquipped,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsMiscellaniousAnalyticsToolTip);
        /// <summary>
        /// The label comes from a Common-prefixed Setup key rather than a DeviceDescription one.
        /// Any other view that reads the same common text shares its wording with this checkbox.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsNoiseTrekEquipped = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonNoiseTrek,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsMiscellaniousNoiseTrekToolTip);
        /// <summary>
        /// The label property is named only FastFood, with no prefix. The tooltip comes from the
        /// device-settings miscellaneous group, like the wave-injector and analytics entries above.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsFastFoodEquipped = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FastFood,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsMiscellaniousFastFoodToolTip);
        /// <summary>
        /// The field name and the label property name differ (…IsLowCostDevice on the resource
        /// side). Anyone renaming either one has to search for both spellings, because the field
        /// name does not appear in the resource key.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsLowCostFluxus = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsLowCostDevice,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceFluxusInStockLabelToolTip);
        /// <summary>
        /// Portable-device flag label and its device-group tooltip. The pairing follows the usual
        /// pattern: label key mirrors the field, and the tooltip key uses the
        /// DeviceSettingsDevice…LabelToolTip form.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsPortableDevice = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsPortableDevice,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDevicePortableDeviceLabelToolTip);
        /// <summary>
        /// The label is a device-description key, while the tooltip comes from the
        /// fieldbus-and-communication group. The communication entry
        /// CommunicationIsInputsViaBusEnabled further down uses a different label and tooltip pair
        /// for the related setting.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionIsInputsViaBusSupported = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionIsInputsViaBusSupported,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsSupportsProcessInputsLabelToolTip);
        /// <summary>
        /// Module label and its device-group tooltip. It is one of three hardware-module entries,
        /// together with the two that follow.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionPioxModule = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionPioxModule,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDevicePioxLabelToolTip);
        /// <summary>
        /// Second hardware-module entry, again with a DeviceDescription label key and a
        /// DeviceSettingsDevice tooltip key.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionHpiModule = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionHpiModule,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceHpiLabelToolTip);
        /// <summary>
        /// The field name ends in Module but the label property is named DeviceDescriptionFrontEnd,
        /// so the two names are not a direct match. The tooltip follows the usual device-group
        /// pattern.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionFrontEndModule = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionFrontEnd,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsDeviceFrontEndLabelToolTip);
        /// <summary>
        /// Label-only diameter-range entry. It sits apart from the minimum and maximum diameter
        /// entries, and none of the three carries a tooltip delegate.
        /// </summary>
        public static readonly LocalizationInfo DeviceDescriptionDiameterRange = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceDescriptionDiameterRange);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceCommunicationFieldbusModule},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationFieldbusModule = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationFieldbusModule,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsFieldbusLabelToolTip);
        /// <summary>
        /// Reads the same DeviceFirmwareVersion label as DeviceDescriptionFirmwareVersion above.
        /// Only the tooltip, taken here from the fieldbus-and-communication group, tells the two
        /// apart, so the visible label is the same text in both views.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationFieldbusVersion = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceFirmwareVersion,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsFirmwareVersionLabelToolTip);
        /// <summary>
        /// Revision label with a tooltip key named after the device revision. It is the last of the
        /// fieldbus module, version and revision trio.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationFieldbusRevision = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationFieldbusRevision,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsDeviceRevisionLabelToolTip);
        /// <summary>
        /// Starts a run of interface-availability flags. Each reads a DeviceCommunicationIs… label
        /// and a DeviceSettingsFieldbusAndComs… tooltip, all from the Setup class.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationIsEthernet = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsEthernet,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsEthernetToolTip);
        /// <summary>
        /// USB host flag. Its label and tooltip keys both end in UsbHost, which makes this pairing
        /// easy to trace.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationIsUsbHost = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsUsbHost,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsUsbHostToolTip);
        /// <summary>
        /// USB device flag, the counterpart of the host entry above. It is kept as a separate
        /// object so that each checkbox can bind its own texts.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationIsUsbDevice = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsUsbDevice,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsUsbDeviceToolTip);
        /// <summary>
        /// The tooltip key speaks of a serial interface while the label key speaks of a serial
        /// port. Both names are needed when locating this pair in the resources.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationIsSerialPort = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsSerialPort,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsSerialInterfaceToolTip);
        /// <summary>
        /// Debug-port flag, the last of the interface-availability entries. Its tooltip key follows
        /// the same fieldbus-and-communication naming as the others in this run.
        /// </summary>
        public static readonly LocalizationInfo DeviceCommunicationIsDebugPort = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsDebugPort,
            () => LordeNo.Localization.Setup.Setup.DeviceSettingsFieldbusAndComsDebugPortToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureGasNormConditions},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureGasNormConditions = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NormConditionsGas,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementNormConditionsGroupToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureAnalyticNormConditions},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureAnalyticNormConditions = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NormConditionsAnalytic,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementAnalyticNormConditionsGroupToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureHpiNormConditions},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureHpiNormConditions = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NormConditionsHpi,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementHpiNormConditionsGroupToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureNormPressure},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureNormPressure = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesNormPressure,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementNormPressureToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureNormTemperature},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureNormTemperature = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesNormTemperature,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementNormTemperatureToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsMeasureOnPowerOnEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsMeasureOnPowerOnEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsMeasureOnPowerOnEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementMeasureOnPowerOnLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsDelayedMeasureEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsDelayedMeasureEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsDelayedMeasureEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementDelayedMeasurementLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsCurrentLoopsAsActiveEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsCurrentLoopsAsActiveEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsCurrentLoopsAsActiveEnabled,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsCurrentOutputsCurrentLoopsAsActiveLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsFastFoodModeEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsFastFoodModeEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsFastFoodModeEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementEnableFastFoodLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsPigDetectionModeEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsPigDetectionModeEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsPigDetectionModeEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementPigDetectionModeLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasureIsFlowDirectionModeEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsFlowDirectionModeEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsFlowDirectionModeEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementFlowDirectionModeLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasuringSmartDamping},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringSmartDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringSmartDamping,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementSwiftDampingLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasuringDynamicDamping},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringDynamicDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringDynamicDamping,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementDynamicDampingLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingAlphaCorrection},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingAlphaCorrection = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingAlphaCorrection,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousAlphaCorrectionLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingHardwareCheck},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingHardwareCheck = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingHardwareCheck,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousHardwareCheckLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingKvrCorrection},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingKvrCorrection = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingKvrCorrection,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousKVRCorrectionLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingLambdaWaveAdvance},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingLambdaWaveAdvance = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingLambWaveAdvance,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousLambWavePD2LabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingLambdaWave2PointZero},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingLambdaWave2PointZero = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingLambWave2Point0,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousLambWaveTwoLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingSmallPipePerLambda},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingSmallPipePerLambda = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingSmallPipePerLambda,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousSmallPipeLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingUseWedgeTemp},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingUseWedgeTemp = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SignalProcessingUseWedgeTemp,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousUseTransducerTemperatureLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingVeryLowFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingVeryLowFlow = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsVeryLowFlow,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousVeryLowFlowLabelToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.SignalProcessingTransitTimeStatistics},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SignalProcessingTransitTimeStatistics = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsTransitTimeStatistics,
            () => LordeNo.Localization.Setup.Setup.MeasurementMiscellaneousTransitTimeStatisticsLabelToolTip);

        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringMultipointCalibrationUsage},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringMultipointCalibrationUsage = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringMultipointCalibration);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringCareBoot},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringCareBoot = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringCareBoot,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementCareBootValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringCareBootIsFactoryDefault},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringCareBootIsFactoryDefault = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FactoryDefault,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementCareBootValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringStayOnChannel},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringStayOnChannel = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringStayOnChannel,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementStayOnChannelValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringStayOnChannelIsFactoryDefault},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringStayOnChannelIsFactoryDefault = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FactoryDefault,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementStayOnChannelValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringFastFoodAdaption},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringFastFoodAdaption = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FactoryDefault,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementFastFoodAdaptionValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringFastFoodAdaptionMinutes},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringFastFoodAdaptionMinutes = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringFastFoodAdaptionMinutes,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementFastFoodAdaptionValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringFastFoodAdaptionSeconds},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringFastFoodAdaptionSeconds = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringFastFoodAdaptionSeconds,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementFastFoodAdaptionValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsRingBufferEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsRingBufferEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsRingBufferEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsDataLoggerAsRingbufferLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsAverageStoringEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsAverageStoringEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsAverageStoringEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsAverageStoringLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsStoreDiagnosticValuesEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsStoreDiagnosticValuesEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsStoreDiagnosticValuesEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStoreDiagnosticValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsStoreTotalsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsStoreTotalsEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsStoreTotalsEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorePositiveAndNegativeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsStoreKeilTemperatureEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsStoreKeilTemperatureEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsStoreKeilTemperatureEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStoreTransducerTemperatureLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsStorageBeepEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsStorageBeepEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupIsStorageBeepEnabled,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsBeepOnStorageLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsTimeToStartLogger},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsTimeToStartLogger = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupTimeToStartLogger,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStartLoggerLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsStorageTimeBeforeTrigger},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsStorageTimeBeforeTrigger = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupStorageTimeBeforeTrigger,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorageTimeBeforeTriggerLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsStorageTimeAfterTrigger},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsStorageTimeAfterTrigger = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSetupStorageTimeAfterTrigger,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorageTimeAfterTriggerLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSerialOutputNoSpaces},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSerialOutputNoSpaces = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSerialOutputOptionsNoSpaceCharacters,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspNoSpaceCharactersLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSerialOutputCommaAsDecimalPoint},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSerialOutputCommaAsDecimalPoint = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSerialOutputOptionsCommaAsDecimalPoint,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspCommaAsDecimalLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSerialOutputTabAsColumnSeparator},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSerialOutputTabAsColumnSeparator = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSerialOutputOptionsTabulatorAsColumnSeparator,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspTabulatorAsColumnLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSerialOutputSendDateTime},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSerialOutputSendDateTime = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSerialOutputOptionsSendDateAndTime,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspSensDateAndTimeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSerialOutputSendLoggedValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSerialOutputSendLoggedValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSerialOutputOptionsSendLoggedValuesViaFieldbus);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerDspSnapsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerDspSnapsEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerDspSnapsEnable,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspEnableSnapsToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerDspSnapsMemoryAsRingbuffer},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerDspSnapsMemoryAsRingbuffer = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerDspSnapsMemoryAsRingbuffer,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspMemoryAsRingBufferToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerDspSnapsAutoSnapOnError},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerDspSnapsAutoSnapOnError = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerDspSnapsAutoSnapOnError,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspAutoSnapOnSignalErrorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerDspSnapsSnapOnR1},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerDspSnapsSnapOnR1 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerDspSnapsSnapOnR1,
            () => LordeNo.Localization.Setup.Setup.DataLoggerSerialOutAndDspSnapOnR1GoesActiveLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsLoggerStartSourceChannel},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsLoggerStartSourceChannel = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsLoggerStartSourceChannel,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsChannelLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsLoggerStartSource},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsLoggerStartSource = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsLoggerStartSource,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsMeasurandLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsStorageRate},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsStorageRate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsStorageRate,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorageRateLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsFastfoodStorageRate},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsFastfoodStorageRate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsFastfoodStorageRate,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsFastFoodStorageRateLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsTriggeredStorageRate},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsTriggeredStorageRate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsTriggeredStorageRate,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorageRateIfTriggerIsActiveToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsUntriggeredStorageRate},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsUntriggeredStorageRate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsUntriggeredStorageRate,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsStorageRateIfTriggerIsInactiveToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsLogging},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsLogging = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsIsLogging,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsLoggingAndSerialTableLoggingColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LoggerSettingsIsSerialOut},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LoggerSettingsIsSerialOut = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LoggerSettingsIsSerialOut,
            () => LordeNo.Localization.Setup.Setup.DataLoggerDataLoggerSettingsLoggingAndSerialTableSerialOutColumnToolTip);

        /// <summary>
        /// Label from the UI class and tooltip from the Setup class for the logger's advanced
        /// triggered mode. The mode, protocol and MQTT entries form one group and share this
        /// mixed-class structure.
        /// </summary>
        public static readonly LocalizationInfo LoggerMiscellaneousAdvancedTriggeredMode = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.LoggerMiscellaneousAdvancedTriggeredMode,
            () => LordeNo.Localization.Setup.Setup.DataLoggerMiscellaneousModeLabelToolTip);

        /// <summary>
        /// Protocol label for the same advanced triggered logger group. Like its neighbours, the
        /// label lives in the UI class, so a translation change touches both resource sets.
        /// </summary>
        public static readonly LocalizationInfo LoggerMiscellaneousAdvancedTriggeredProtocol = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.LoggerMiscellaneousAdvancedTriggeredProtocol,
            () => LordeNo.Localization.Setup.Setup.DataLoggerMiscellaneousProtocolLabelToolTip);

        /// <summary>
        /// MQTT label and tooltip closing the advanced-triggered logger group. The acronym is kept
        /// exactly as it stands in both the UI key and the Setup tooltip key.
        /// </summary>
        public static readonly LocalizationInfo LoggerMiscellaneousAdvancedTriggeredMQTT = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.LoggerMiscellaneousAdvancedTriggeredMQTT,
            () => LordeNo.Localization.Setup.Setup.DataLoggerMiscellaneousMQTTLabelToolTip);

        /// <summary>
        /// Begins the serial-interface settings: each label reads a Connection… key and each
        /// tooltip reads an InterfacesCommunication…ToolTip key, both from the Setup class. The
        /// baud-rate, data-bits, stop-bits and parity entries share this shape.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceBaudrate = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionBaudrate,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationBaudRateToolTip);

        /// <summary>
        /// Data-bits label and tooltip. Because the properties are referenced directly, removing
        /// either resource key makes this initializer fail to compile.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceDataBits = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionDataBits,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationDataBitsToolTip);

        /// <summary>
        /// Stop-bits entry of the serial-interface group, with the same label-from-Connection and
        /// tooltip-from-InterfacesCommunication split.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceStopBits = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionStopBits,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationStopBitsToolTip);

        /// <summary>
        /// Parity entry, the last serial setting that carries a tooltip. The interface-kind entries
        /// after it supply labels only.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceParity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionParity,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationParityToolTip);

        /// <summary>
        /// Label-only entry for the fieldbus interface kind. This entry and the RS232 and debug
        /// entries below use the single-delegate overload, so they give LocalizationInfo no tooltip
        /// source.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceFieldbus = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionInterfaceFieldbus);

        /// <summary>
        /// RS232 interface-kind label, without a tooltip. Its key follows the ConnectionInterface…
        /// naming of its two neighbours.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceRs232 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionInterfaceRs232);

        /// <summary>
        /// Debug interface-kind label, the last of the three label-only interface entries.
        /// </summary>
        public static readonly LocalizationInfo SerialInterfaceDebug = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ConnectionInterfaceDebug);


        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationBusMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationBusMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationBusMode,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationFieldBusBusModeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationDeviceAddress},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationDeviceAddress = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationDeviceAddress,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationFieldBusDeviceAdressToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationPort},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationPort = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationPort);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationPortType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationPortType = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationPortType,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkPortTypeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationIsInputsViaBusEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationIsInputsViaBusEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsInputsViaBusEnabled,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationFieldBusEnableFieldBusAsProcInputLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationIsWriteProtected},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationIsWriteProtected = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsWriteProtected,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationFieldBusDeviceWriteProtectedLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationIsSimulationMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationIsSimulationMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationIsSimulationMode);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationBacNetAddress},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationBacNetAddress = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationBacNetAddress);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationBacNetDeviceInstance},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationBacNetDeviceInstance = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationBacNetDeviceInstance);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationBacNetMaxMaster},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationBacNetMaxMaster = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationBacNetMaxMaster);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CommunicationBacNetMaxInfoFrames},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CommunicationBacNetMaxInfoFrames = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceCommunicationBacNetMaxInfoFrames);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIsDhcpEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIsDhcpEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIsDhcpEnabled,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkOptainIpAdressAutoLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Address},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Address = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Address,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4AddressLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Gateway},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Gateway = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Gateway,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4GatewayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4NetworkMask},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4NetworkMask = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4NetworkMask,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkMaskToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Byte0},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Byte0 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte0,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4AddressLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Byte1},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Byte1 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte1,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4AddressLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Byte2},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Byte2 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte2,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4AddressLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4Byte3},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4Byte3 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte3,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4AddressLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4GatewayByte0},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4GatewayByte0 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte0,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4GatewayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4GatewayByte1},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4GatewayByte1 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte1,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4GatewayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4GatewayByte2},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4GatewayByte2 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte2,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4GatewayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NetworkIp4GatewayByte3},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NetworkIp4GatewayByte3 = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceNetworkIp4Byte3,
            () => LordeNo.Localization.Setup.Setup.InterfacesCommunicationNetworkIPV4GatewayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayMeasureIsProgramProtectionEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayMeasureIsProgramProtectionEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsProgramProtectionEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsProgramProtectionActivatePasswortToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayMeasureProgramProtectionCode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayMeasureProgramProtectionCode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesProgramProtectionCode,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsProgramsProtectionPasswortToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayLanguage},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayLanguage = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayLanguage,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsLanguageLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayChannelToggleInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayChannelToggleInterval = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayChannelToggle,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsChannelDisplayToggleLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayBtuToggleInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayBtuToggleInterval = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayBTUToggelInterval,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsBTUDisplayToggleLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsKeepDisplayValueMeasureEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsKeepDisplayValueMeasureEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsKeepDisplayValueMeasureEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsDisplayLastValidValueLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureIsAutoLightOffEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureIsAutoLightOffEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MainModesIsAutoLightOffEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsAutoLightOffLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsCircumferenceEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsCircumferenceEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsPipeCircumferenceEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsPipeCircumferenceLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsPipeCoatingEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsPipeCoatingEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsPipeCoatingEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsPipeCoatingLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsPipeLining2Enabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsPipeLining2Enabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsPipeLining2Enabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsPipeLining2LabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsCompareSoundspeedEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsCompareSoundspeedEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsCompareSoundspeedEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsCompareFluidSoundSpeedLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsNaturalGasUserEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsNaturalGasUserEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsNaturalGasUserEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsUserNaturalGasAvailiableLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsPt100Pt1000CorrectionEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsPt100Pt1000CorrectionEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsPt100Pt1000CorrectionEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsPTCorrectionLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsProcErrorDelayEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsProcErrorDelayEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsProcErrorDelayEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsProcessOutputErrorDelayLabelTooLTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsRememberTransducerDistanceEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsRememberTransducerDistanceEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsRememberTransducerDistanceEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsRememberTransducerDistanceLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DeviceDisplayIsFullTextEditEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DeviceDisplayIsFullTextEditEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DisplayIsFullTextEditEnabled,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayDisplayAndEditsMeasuringPointAsTextLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerPrecisionDigits},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerPrecisionDigits = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerPrecisionDigits,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerPrecisionDigitsLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsAutoPrecision},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsAutoPrecision = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsAutoPrecision,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerAutoPrecisionLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsDefaultIncrementTime},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsDefaultIncrementTime = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsDefaultIncrementTime,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerDefaultTotalizerTimeoutLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIncrementTime},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIncrementTime = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIncrementTime,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerTotalizerTimeoutLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsRecallLastValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsRecallLastValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsRecallLastValue,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerRecallLastValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsWrappingValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsWrappingValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsWrappingValues,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerEnableWrappingLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsVolumeAndHeatTotalizing},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsVolumeAndHeatTotalizing = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsVolumeAndHeatTotalizing,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerVolumeTotalizerIfThermalFlowLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsShowDifference},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsShowDifference = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsShowDifference,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerShowDifferenctLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsShowTotalsOnLowerDisplay},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsShowTotalsOnLowerDisplay = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsShowTotalsOnLowerDisplay,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerShowAlsoOnLowerDisplayLineLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TotalizerIsAutoToggle},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TotalizerIsAutoToggle = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TotalizerIsAutoToggle,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayTotalizerDisplayAutoToggleLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitTemperature},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitTemperature = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidTemperature,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsTemperatureLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitPressure},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitPressure = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidPressure,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsPressureLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitLength},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitLength = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceGlobalUnitsLength,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsLengthLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitSoundSpeed},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitSoundSpeed = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSoundspeed,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsSoundSpeedLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitDensity},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitDensity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidDensity,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsDensityLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UnitViscosityKin},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UnitViscosityKin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidViscosity,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsKinematicViscosityLabelToolTip);
        /// <summary>
        /// Unlike the typed-property lambdas around it, this entry and the next two use the
        /// category-and-key overload with ECategory.General and a literal key, and pass no tooltip.
        /// The compiler cannot check such keys, so a wrong or renamed key cannot be detected at
        /// build time. The key text is used exactly as written here.
        /// </summary>
        public static readonly LocalizationInfo UnitDamping = new LocalizationInfo(ECategory.General, "GPP08");
        /// <summary>
        /// Another General-category entry resolved by literal key rather than through a resource
        /// property. Changing the key string changes which resource LocalizationInfo is asked for;
        /// nothing else in this class refers to it.
        /// </summary>
        public static readonly LocalizationInfo UnitConductance = new LocalizationInfo(ECategory.General, "GPP24");
        /// <summary>
        /// Third General-category literal-key entry. With the two above, it is one of the few unit
        /// labels that bypass the Setup resource class properties entirely.
        /// </summary>
        public static readonly LocalizationInfo UnitViscosityDYN = new LocalizationInfo(ECategory.General, "GPP22");
        /// <summary>
        /// The label reads the gas volume-flow prefix key and the tooltip reads the gas-prefix
        /// tooltip. The field name does not mention gas, so the resource keys are the place to
        /// check which prefix this label describes.
        /// </summary>
        public static readonly LocalizationInfo VolumeFlowUnitPrefix = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DeviceGlobalUnitsGasVolumeFlowPrefix,
            () => LordeNo.Localization.Setup.Setup.DeviceDisplayGlobalUnitsVolumeFlowPrefixGasLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasuringSteamInInlet},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasuringSteamInInlet = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasuringSteamInInlet,
            () => LordeNo.Localization.Setup.Setup.MeasurementMeasurementSteamInInletLabelToolTip);

        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerLogicDescriptor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerLogicDescriptor = new LocalizationInfo(ECategory.Setup, "ChannelTransducer");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MaterialLogicDescriptor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MaterialLogicDescriptor = new LocalizationInfo(ECategory.Setup, "PipeCoatMaterial");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MediumLogicDescriptor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MediumLogicDescriptor = new LocalizationInfo(
            ECategory.Setup,
            "ChannelFluidMedium",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidFluidLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MediumName},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MediumName = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelFluid,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidFluidLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MediumLogicPropertyBits},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MediumLogicPropertyBits = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelFluidMediumPropertyBits);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MaterialName},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MaterialName = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeCoatMaterial);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureUserName},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureUserName = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputUserValueName,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsUserValueNameToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureUserUnit},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureUserUnit = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputUserValueUnit,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsUserValueUnitToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureUserPrecision},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureUserPrecision = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputUserValuePrecision,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsUserValuePrecisionToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CalculationScaling},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationScaling = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CalculationScaling,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationScalingCheckBoxToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CalculationScalingSlope},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationScalingSlope = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonSlope,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationScalingFactorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CalculationScalingOffset},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationScalingOffset = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonOffset,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationScalingOffsetLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TemperatureSensorType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TemperatureSensorType = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTemperatureConnectedSensor,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsTemperatureInputsConnectedSensorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TemperatureSensorIsOffsetEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TemperatureSensorIsOffsetEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTemperatureEnableOffset,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsTemperatureInputsEnableOffsetToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TemperatureSensorOffset},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TemperatureSensorOffset = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonOffset,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsTemperatureInputsOffsetToolTip);
        /// <summary>
        /// Pulse-value label with a tooltip from the binary-outputs scaling group. It is paired
        /// with the pulse-width entry just after it.
        /// </summary>
        public static readonly LocalizationInfo ImpulseScalingPulseValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputPulseValue,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsBinaryOutputsScalingPulseValueToolTip);
        /// <summary>
        /// Pulse-width counterpart of the pulse-value entry. Both take their labels from
        /// ProcessOutput… keys and their tooltips from ProcessOutputsBinaryOutputsScaling… keys.
        /// </summary>
        public static readonly LocalizationInfo ImpulseScalingPulseWidth = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputPulseWidth,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsBinaryOutputsScalingPulseWidthToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelIsActive},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelIsActive = new LocalizationInfo(ECategory.UI, "CommonIsActive");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelMeasuringPointName},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelMeasuringPointName = new LocalizationInfo(
            ECategory.Setup,
            "ChannelMeasuringPointName",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidMeasuringPointNameLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelMeasuringPointId},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelMeasuringPointId = new LocalizationInfo(
            ECategory.Setup,
            "ChannelMeasuringPointId",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidMeasuringPointIdLabelToolTip);
        /// <summary>
        /// The label is resolved through the Setup category by the string key CommonDampingTime,
        /// while MediumFallbackDamping and MaterialFallbackDamping further down read a property of
        /// the same name directly. Two routes therefore lead to one resource name: renaming it
        /// breaks those property references at compile time, but not this string key.
        /// </summary>
        public static readonly LocalizationInfo ChannelMeasureDamping = new LocalizationInfo(
            ECategory.Setup,
            "CommonDampingTime",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidDampingLabelTooltip);
        /// <summary>
        /// Category-and-key entry: the label key is the string ChannelDampingErrorDelay in the
        /// Setup category, and the tooltip is a typed lambda. Only the tooltip half is checked by
        /// the compiler, so the label key has to be kept in step with the resources by hand.
        /// </summary>
        public static readonly LocalizationInfo ChannelMeasureProcErrorDelay = new LocalizationInfo(
            ECategory.Setup,
            "ChannelDampingErrorDelay",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidErrorValueDelayLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitSoundspeed},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitSoundspeed = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "Soundspeed");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitFlowVelocity},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitFlowVelocity = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "FlowVelocity");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitVolumeFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitVolumeFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "VolumeFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitMassFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitMassFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "MassFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitHeatFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitHeatFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "HeatFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterUnitAnalytics},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterUnitAnalytics = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnit,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitLabelToolTip,
            string.Empty,
            "Analytics");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterTotalUnitVolumeFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterTotalUnitVolumeFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnitTotal,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitTotalLabelToolTip,
            string.Empty,
            "VolumeFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterTotalUnitMassFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterTotalUnitMassFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnitTotal,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitTotalLabelToolTip,
            string.Empty,
            "MassFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterTotalUnitHeatFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterTotalUnitHeatFlow = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnitTotal,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitTotalLabelToolTip,
            string.Empty,
            "HeatFlow");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasureTransmitterTotalUnitAnalytics},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasureTransmitterTotalUnitAnalytics = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewMeasureTransmitterUnitTotal,
            () => LordeNo.Localization.Setup.Setup.MeasurementTaskTransmitterUnitTotalLabelToolTip,
            string.Empty,
            "Analytics");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelTransducerLocation},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelTransducerLocation = new LocalizationInfo(
            ECategory.Setup,
            "ChannelTransducerLocation",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidTransducerLocationLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelHeatingCooling},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelHeatingCooling = new LocalizationInfo(
            ECategory.Setup,
            "ChannelHeatingCooling",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidHeatingCoolingLabelToolTip);
        /// <summary>
        /// The label comes from the UI category by the string key SetupViewWaveInjector, and the
        /// tooltip from a typed Setup property. DeviceDescriptionIsWaveInjectorEquipped above uses
        /// a different, property-based label, so editing one text does not change the other.
        /// </summary>
        public static readonly LocalizationInfo PhysicalChannelWaveInjectorType = new LocalizationInfo(
            ECategory.UI,
            "SetupViewWaveInjector",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWaveInjectorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CalculationSourceChannelChannelId},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationSourceChannelChannelId = new LocalizationInfo(
             () => LordeNo.Localization.Setup.Setup.CalculationSourceChannelChannelId,
             () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationInputXSelectorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CalculationSourceChannelSignHandling},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationSourceChannelSignHandling = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CalculationSourceChannelSignHandling,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationSignSelectorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelCalculationCalculationType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelCalculationCalculationType = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationType,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationTypeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelCalculationCalculationFunction},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelCalculationCalculationFunction = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationFunction,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationFunctionLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelCalculationCalculationIsMean},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelCalculationCalculationIsMean = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonMean,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationAverageCheckBoxToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ChannelCalculationCalculationIgnoreFailInputs},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ChannelCalculationCalculationIgnoreFailInputs = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelCalculationCalculationIgnoreFailInputs,
            () => LordeNo.Localization.Setup.Setup.ChannelCalculationCalculationIgnoreFailInputsToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.RemoteActionLinkage},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo RemoteActionLinkage = new LocalizationInfo(
            ECategory.UI,
            "SetupViewChannelRemoteActionWithInput");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProcessInputLinkageMeasuredBy},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputLinkageMeasuredBy = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelInputLinkageMeasuredBy,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsLinkageToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmTrigger},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmTrigger = new LocalizationInfo(
            ECategory.Setup,
            "AlarmTriggerValue",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerTriggerValueToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmHysterese},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmHysterese = new LocalizationInfo(
            ECategory.Setup,
            "AlarmHysteresis",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerHysteresisToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmHoldInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmHoldInterval = new LocalizationInfo(
            ECategory.Setup,
            "AlarmHoldInterval",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerHoldIntervalToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmGlitchInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmGlitchInterval = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonGlitchInterval,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerGlitchIntervalToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmFailDelay},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmFailDelay = new LocalizationInfo(
            ECategory.Setup,
            "AlarmFailDelay",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerFailDelayToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmIsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmIsEnabled = new LocalizationInfo(ECategory.Setup, "CommonEnabled",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerEnabledToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmFunction},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmFunction = new LocalizationInfo(ECategory.Setup, "CommonFunction",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerFunctionToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmSourceCategory},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmSourceCategory = new LocalizationInfo(ECategory.All, "Source Category",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerMeasurandToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmSourceRid},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmSourceRid = new LocalizationInfo(ECategory.Setup, "CommonSource",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerMeasurandToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AlarmMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmMode = new LocalizationInfo(ECategory.Setup, "CommonMode",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerModeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.AlarmTriggerWindowCenter},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmTriggerWindowCenter = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerWindowCenter,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerRangeCenterToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.AlarmTriggerWindowWidth},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AlarmTriggerWindowWidth = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerWindowWidth,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointEventTriggerRangeWidthToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationHighClipPositiveValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationHighClipPositiveValues = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationViewPositiveValues,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationHighClipValueToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationHighClipNegativeValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationHighClipNegativeValues = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationViewNegativeValues,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationHighClipValueToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationLowCutPositiveValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationLowCutPositiveValues = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationViewPositiveValues,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationLowCutPositiveValuesToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationLowCutNegativeValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationLowCutNegativeValues = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.SetupViewCalculationViewNegativeValues,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationLowCutNegativeValuesToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationHighClipPositiveValuesClippingMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationHighClipPositiveValuesClippingMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CalculationHighClipPositiveValuesClippingMode,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationHighClipBehaviorSelectorToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.CalculationHighClipNegativeValuesClippingMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CalculationHighClipNegativeValuesClippingMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CalculationHighClipNegativeValuesClippingMode,
            () => LordeNo.Localization.Setup.Setup.CalculationChannelCalculationHighClipBehaviorSelectorToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerIsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerIsEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerActivate,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsActivateTriggerToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerCondition},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerCondition = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerCondition,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsTriggerConditionToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerValue,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsTriggerValueToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerHysteresis},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerHysteresis = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerHysteresis,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsHysteresisToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerWindowCenter},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerWindowCenter = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerWindowCenter,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsRangeCenterToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerWindowWidth},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerWindowWidth = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputTriggerWindowWidth,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsRangeWidthToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputTriggerGlitchInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputTriggerGlitchInterval = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonGlitchInterval,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsGlitchIntervalToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingInputMinInfo},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingInputMinInfo = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputScalingSensorMin,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsInputMinimumToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingInputMaxInfo},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingInputMaxInfo = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputScalingSensorMax,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsInputMaximumToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingMeasureMinInfo},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingMeasureMinInfo = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputScalingPropertyMin,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsBeginMeasuringRangeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingMeasureMaxInfo},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingMeasureMaxInfo = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputScalingPropertyMax,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsEndMeasuringRangeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingIsErrorDetection},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingIsErrorDetection = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputErrorDetectionEnable,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsEnableErrorDetectionToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessInputScalingErrorValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessInputScalingErrorValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputErrorDetectionValue,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsAllInputsErrorValueToolTip);

        /// <summary>
        ///  "{Binding Source={x:Static localization:Localization.ProcessOutputSourceTakeStatus},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputSourceTakeStatus = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSourceParam,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsTypeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputSourceCategory},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputSourceCategory = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SourceProperties,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsMeasurandToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingSourceMin},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingSourceMin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingSourceMin,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsBeginMeasuringRangeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingSourceMax},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingSourceMax = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingSourceMax,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsEndMeasuringRangeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingTakeAbsoluteValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingTakeAbsoluteValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingTakeAbsoluteSource,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsTakeAbsoluteSourceValueToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingOutputError},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingOutputError = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingOutputErrorOut,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsErrorOutputToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingErrorMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingErrorMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingErrorMode,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsScalingErrorModeToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingOutputMin},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingOutputMin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingOutputMin,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsOutputMinimumToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputScalingOutputMax},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputScalingOutputMax = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputScalingOutputMax,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsOutputMaximumToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.ProcessOutputIdleState},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputIdleState = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputIdleState,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsAllOuputsIdleStateToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.FrequencyOutputPulsesPerUnit},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FrequencyOutputPulsesPerUnit = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FrequencyOutputPulsesPerUnit,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsFrequencyOutputsPulsesPerUnitToolTip);
        /// <summary>
        ///"{Binding Source={x:Static localization:Localization.MpoKombiOutout},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MpoKombiOutout = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonMode,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsMultiPurposeOutputKombiModeTooltip);
        /// <summary>
        ///"{Binding Source={x:Static localization:Localization.ProcessOutputCurrentOutputType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProcessOutputCurrentOutputType = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessOutputCurrentOutputType,
            () => LordeNo.Localization.Setup.Setup.ProcessOutputsCurrentOutputsOutputTypeToolTip);
        /// <summary>
        ///"{Binding Source={x:Static localization:Localization.BinaryInputNegateInput},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo BinaryInputNegateInput = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputNegateInput,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsBinaryInputsNegateInputToolTip);
        /// <summary>
        ///"{Binding Source={x:Static localization:Localization.CurrentInputUseAsActiveInput},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CurrentInputUseAsActiveInput = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProcessInputUseAsActiveInput,
            () => LordeNo.Localization.Setup.Setup.ProcessInputsCurrentInputsUseAsActiveCurrentInputTooltip);

        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackEdgeOffset}"
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackEdgeOffset = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonEdgeOffset,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersEdgeOffsetToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackPiezoAngle}
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackPiezoAngle = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerPiezoAngle,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersPiezoAngleToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackSoundpathLength}
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackSoundpathLength = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackSoundPathLength,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersSoundPathLengthToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackSoundspeedMin},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackSoundspeedMin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackSoundspeedMin,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersMinSoundspeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackSoundspeedMax},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackSoundspeedMax = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackSoundspeedMax,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersMaxSoundSpeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerFallbackTolerance},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerFallbackTolerance = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackTolerance,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersToleranceToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerUsedEdgeOffset}"
        /// </summary>
        public static readonly LocalizationInfo TransducerUsedEdgeOffset = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UsedTransducerEdgeOffset,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersEdgeOffsetToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerUsedPiezoAngle}
        /// </summary>
        public static readonly LocalizationInfo TransducerUsedPiezoAngle = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UsedTransducerPiezoAngle,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersPiezoAngleToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerUsedSoundpathLength}
        /// </summary>
        public static readonly LocalizationInfo TransducerUsedSoundpathLength = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UsedTransducerSoundPathLength,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersSoundPathLengthToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerUsedSoundspeedMin},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerUsedSoundspeedMin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UsedTransducerSoundspeedMin,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersMinSoundspeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.TransducerUsedSoundspeedMax},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerUsedSoundspeedMax = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UsedTransducerSoundspeedMax,
            () => LordeNo.Localization.Setup.Setup.TransducersOtherTransducersMaxSoundSpeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackDamping}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonDampingTime,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsTableDampingToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackDensity}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackDensity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidDensity,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsTableDensityToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackGasCompressionFactor}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackGasCompressionFactor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidGasCompFactor,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsCompressibilityCoefficientToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackSoundspeedMin}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackSoundspeedMin = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackSoundspeedMin,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsMinSoundSpeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackSoundspeedMax}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackSoundspeedMax = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerFallbackSoundspeedMax,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsMaxSoundSpeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MediumFallbackViscosity}
        /// </summary>
        public static readonly LocalizationInfo MediumFallbackViscosity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeFluidViscosity,
            () => LordeNo.Localization.Setup.Setup.FluidsOtherFluidsKinematicViscosityToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MaterialFallbackPropertyBits}"
        /// </summary>
        public static readonly LocalizationInfo MaterialFallbackPropertyBits = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MaterialFallbackPropertyBits,
            () => LordeNo.Localization.Setup.Setup.MaterialsOtherMaterialsMeasuringPointToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MaterialFallbackIsPlastic}"
        /// </summary>
        public static readonly LocalizationInfo MaterialFallbackIsPlastic = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeCoatIsPlastic,
            () => LordeNo.Localization.Setup.Setup.MaterialsOtherMaterialsIsPlasticToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MaterialFallbackDamping}
        /// </summary>
        public static readonly LocalizationInfo MaterialFallbackDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonDampingTime,
            () => LordeNo.Localization.Setup.Setup.MaterialsOtherMaterialsDampingToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MaterialFallbackSoundspeed}
        /// </summary>
        public static readonly LocalizationInfo MaterialFallbackSoundspeed = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSoundspeed,
            () => LordeNo.Localization.Setup.Setup.MaterialsOtherMaterialsSoundSpeedToolTip);
        /// <summary>
        // "{Binding Source={x:Static localization:Localization.MaterialFallbackRoughness}
        /// </summary>
        public static readonly LocalizationInfo MaterialFallbackRoughness = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeRoughness,
            () => LordeNo.Localization.Setup.Setup.MaterialsOtherMaterialsRoughnessToolTip);

        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.PipeOuterDiameter},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeOuterDiameter = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeOuterDiameter,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransOuterDiameterLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeRoughness},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeRoughness = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeRoughness,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransRoughnessLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeUseTypicalRoughness},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeUseTypicalRoughness = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeUseTypicalRoughness,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransUseTypicalRoughnessLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeEffectiveRoughness},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeEffectiveRoughness = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeEffectiveRoughness,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransRoughnessLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.CoatThickness},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo CoatThickness = new LocalizationInfo(
            ECategory.Setup,
            "PipeCoatThickness");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerEmptyType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerEmptyType = new LocalizationInfo(
            () => string.Empty,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTransTableTransducerTypeSelectorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerTypeSerialNumber},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerTypeSerialNumber = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerUsedTypeSerialNumber,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTransTableSerialNumberToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerSoundpathNumber},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerSoundpathNumber = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerMountingSoundPathsNumber,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTransTableSoundPathNumberToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerCableLength},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerCableLength = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerMountingAddCableLength,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTransTableExtensionCableToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.TransducerDistance},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo TransducerDistance = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.TransducerMountingDistance,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPipeAndTransTransTableTransducerDistanceToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidType},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidType = new LocalizationInfo(
            ECategory.Setup,
            "ChannelFluidType",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidFluidTypeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidSelectionMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidSelectionMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelHpiFluidSelectionMode,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidFluidSelectionModeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidTemperature},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidTemperature = new LocalizationInfo(
            ECategory.Setup,
            "PipeFluidTemperature",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWorkingPointParameterTemperatureToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidPressure},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidPressure = new LocalizationInfo(
            ECategory.Setup,
            "PipeFluidPressure",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWorkingPointParameterPressureToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidTemperatureAux},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidTemperatureAux = new LocalizationInfo(
            ECategory.Setup,
            "PipeFluidTemperatureAux",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWorkingPointParameterAuxTemperatureToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidPressureAux},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidPressureAux = new LocalizationInfo(
            ECategory.Setup,
            "PipeFluidPressureAux",
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWorkingPointParameterAuxPressureToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalytics},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalytics = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.Analytics,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidWorkingPointParameterAnalyticsToolTip);
        /// <summary>
        /// Label-only entry built from the channel HPI application key. It sits between the
        /// analytics entry and the fraction entries, all of which except the first use the
        /// single-delegate overload.
        /// </summary>
        public static readonly LocalizationInfo FluidHpiApplication = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelHpiApplication);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsFracMass},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsFracMass = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FractionMass);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsFracMol},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsFracMol = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FractionMol);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsFracVolume},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsFracVolume = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FractionVolume);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsDensity},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsDensity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.Density);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsNormDensity},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsNormDensity = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NormDensity);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FluidAnalyticsSoundspeed},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FluidAnalyticsSoundspeed = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonSoundspeed);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasurementPerformanceTurbolenceMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasurementPerformanceTurbolenceMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasurementPerformanceTurbolenceMode,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceTurbulenceModeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MeasurementPerformanceStartWith},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasurementPerformanceStartWith = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasurementPerformanceStartWith,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceStartWithToolTip);
        /// <summary>
        /// "{Binding Source={x:Static localization:Localization.MeasurementPerformanceStartWithOnlyThisMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MeasurementPerformanceStartWithOnlyThisMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasurementPerformanceStartWithOnlyThisMode,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceOnlyThisModeToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeSignalDetectionUsage},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeSignalDetectionUsage = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonUsage);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeSignalDetectionThresholdAbsolute},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeSignalDetectionThresholdAbsolute = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasurementPerformanceThresholdAbsolute,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformancePipeSigThresholdAbsoluteLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeSignalDetectionThresholdRelative},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeSignalDetectionThresholdRelative = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.MeasurementPerformanceThresholdRelative,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformancePipeSigThresholdRelativeLabaleToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NoiseTrekMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NoiseTrekMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonMode,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceNoiseTrekModeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NoiseTrekCheckTransitTime},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NoiseTrekCheckTransitTime = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NoiseTrekCheckTransitTime,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceNoiseTrekCheckTTLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NoiseTrekKeepChecking},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NoiseTrekKeepChecking = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NoiseTrekKeepChecking,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceNoiseTrekKeepCheckingToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NoiseTrekNoiseTrekToTransitTime},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NoiseTrekNoiseTrekToTransitTime = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NoiseTrekNoiseTrekToTransitTime,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceNoiseTrekNTToTTLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.NoiseTrekTransitTimeToNoiseTrek},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo NoiseTrekTransitTimeToNoiseTrek = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.NoiseTrekTransitTimeToNoiseTrek,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceNoiseTrekTTToNTLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiWatch},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiWatch = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiWatch,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiWatchLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiSlopeDamping},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiSlopeDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiSlopeDamping,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiSlopeDampingToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiSlopeThreshold},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiSlopeThreshold = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiSlopeThreshold,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiSlopeThresholdToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiGlitchInterval},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiGlitchInterval = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiGlitchInterval,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiGlitchIntervalToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiMinDuration},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiMinDuration = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiMinDuration,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiMinDurationToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.HpiPostStretching},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo HpiPostStretching = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.HpiPostStretching,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointPerformanceHpiPostStretchingToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsGainDamping},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsGainDamping = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsGainDamping,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousGainDampingLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsTransitTimeStatistics},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsTransitTimeStatistics = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsTransitTimeStatistics);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsSoundspeedToTemperature},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsSoundspeedToTemperature = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsSoundspeedToTemperature,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSoundSpeedToTempLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsVeryLowFlow},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsVeryLowFlow = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsVeryLowFlow);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsWindowAdjustment},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsWindowAdjustment = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsWindowAdjustment,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousRangeAdjustmentLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsSiCnr},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsSiCnr = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsSiCnr,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSiCNRLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsTlMaxMean},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsTlMaxMean = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsTlMaxMean,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousTlMaxMeanLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.SpecialMeasurementSettingsTransmitterEnergyFixedHi},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo SpecialMeasurementSettingsTransmitterEnergyFixedHi = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.SpecialMeasurementSettingsTransmitterEnergyFixedHi,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousTransmitterEnergyFixedHiLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ThresholdsBackLower},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ThresholdsBackLower = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ThresholdsBackLower,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSignalThresholdsBackLowerLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ThresholdsBackUpper},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ThresholdsBackUpper = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ThresholdsBackUpper,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSignalThresholdsBackUpperLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ThresholdsFrontLower},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ThresholdsFrontLower = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ThresholdsFrontLower,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSignalThresholdsFrontLowerLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ThresholdsFrontUpper},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ThresholdsFrontUpper = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ThresholdsFrontUpper,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousSignalThresholdsFrontUpperLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.WindowStretchFactor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo WindowStretchFactor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonFactor,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousRangeStretchFactorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.LwtDispersionFactor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo LwtDispersionFactor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonFactor,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMiscellaneousLWTDispersionFactorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.VelocityCalibrationSlope},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo VelocityCalibrationSlope = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonSlope,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibVelocityCalibFactorLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.VelocityCalibrationOffset},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo VelocityCalibrationOffset = new LocalizationInfo(
            () => LordeNo.Localization.UI.UI.CommonOffset,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibVelocityCalibOffsetLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.WeightingFactorFactor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo WeightingFactorFactor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonFactor,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibWeightingFactorFactorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeCalibrationFactor},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeCalibrationFactor = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonFactor,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibLWTCalibrationFactorToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.PipeWallCalibrationMaterial},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo PipeWallCalibrationMaterial = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.LwtPipeCalibrationWallCalibrationMaterial,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibLWTCalibrationMaterialToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionUsage},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionUsage = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionUsage,
            () => LordeNo.Localization.Setup.Setup.CommonFactoryDefaultTooltip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionIsReynoldBoundsFactoryDefault},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionIsReynoldBoundsFactoryDefault = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FactoryDefault,
            () => LordeNo.Localization.Setup.Setup.CommonFactoryDefaultTooltip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionReynoldBoundsLaminar},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionReynoldBoundsLaminar = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionReynoldBoundsLaminar,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLaminarLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionReynoldBoundsTurbolent},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionReynoldBoundsTurbolent = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionReynoldBoundsTurbolent,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrTurbulentLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionTransitionZoneInterpolation},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionTransitionZoneInterpolation = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionTransitionZoneInterpolation);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionFactorKLaminar},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionFactorKLaminar = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionFactorKLaminar,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrKLaminarLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionDisturbSourceDistance},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionDisturbSourceDistance = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ProfileCorrectionDisturbSourceDistance);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt0},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt0 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 0),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt1},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt1 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 1),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt2},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt2 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 2),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt3},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt3 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 3),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt4},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt4 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 4),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt5},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt5 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 5),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt6},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt6 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 6),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ProfileCorrectionCoeffLt7},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ProfileCorrectionCoeffLt7 = new LocalizationInfo(
            () => string.Format(LordeNo.Localization.Setup.Setup.ProfileCorrectionCoeffLT, 7),
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalProfilCorrLTXLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MaxVelocityLimitPositiveValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MaxVelocityLimitPositiveValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationMaxVelocityLimitPositiveValues,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibFlowVelocityLimitPositiveValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MaxVelocityLimitNegativeValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MaxVelocityLimitNegativeValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationMaxVelocityLimitNegativeValues,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibFlowVelocityLimitNegativeValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FlowVelocityLowCutPositiveValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FlowVelocityLowCutPositiveValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationMaxVelocityLimitPositiveValues,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibCutOffFlowPositiveValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FlowVelocityLowCutNegativeValues},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FlowVelocityLowCutNegativeValues = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationMaxVelocityLimitNegativeValues,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibCutOffFlowNegativeValuesLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.GainLimitValue},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo GainLimitValue = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationGainLimitValue,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibLimitsFailIfGainLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ThermalLowCutTempDiff},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ThermalLowCutTempDiff = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FieldCalibrationThermalLowCutTemperatureDiff,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibThermalLowCutTempDiffLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticSoundspeedOffset},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticSoundspeedOffset = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticsCorrectionSoundspeedCalibrationOffset,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticSounspeedSlope},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticSounspeedSlope = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticsCorrectionSoundspeedCalibrationSlope,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticResultOffset},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticResultOffset = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticsCorrectionResultOffset,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsResultOffsetLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MultiPointCalibrationIsEnabled},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MultiPointCalibrationIsEnabled = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.CommonEnabled,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalMPCEnabledLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MultiPointCalibrationIsMirrorMode},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MultiPointCalibrationIsMirrorMode = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.IsMirrorMode,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalMPCCalibrationTableSignMirrorModeLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MultiPointCalibrationWallThickness},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MultiPointCalibrationWallThickness = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeWallThickness,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalMPCWallThicknessLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MultiPointCalibrationLining},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MultiPointCalibrationLining = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.PipeLining,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalMPCLiningLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.MultiPointCalibrationFluid},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo MultiPointCalibrationFluid = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.ChannelFluid,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidFluidLabelToolTip);
        /// <summary>
        /// Passes ECategory.All and string.Empty as the key, with no tooltip delegate, so what text
        /// it yields depends entirely on LocalizationInfo. It is the only field in this class whose
        /// key argument is the empty-string literal, which means a search for a resource name will
        /// not lead to it.
        /// </summary>
        public static readonly LocalizationInfo IsHpiMeasure = new LocalizationInfo(ECategory.All, string.Empty);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticMeasure},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticMeasure = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticMeasure,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsPhysicalQuantityLabelToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitConcentration},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitConcentration = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "Concentration");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitFracMass},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitFracMass = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "FracMass");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitFracMol},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitFracMol = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "FracMol");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitFracVolume},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitFracVolume = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "FracVolume");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitGlobal},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitGlobal = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "Global");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.AnalyticUnitUser},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo AnalyticUnitUser = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticUnit,
            () => LordeNo.Localization.Setup.Setup.MeasuringPointMeasAndFluidAnalyticsUnitLabelToolTip,
            string.Empty,
            "User");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.WorkingPointLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo WorkingPointLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.AnalyticWorkingPoint,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableAnalyticWorkingPointColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.DensityAtBcLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo DensityAtBcLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.DensityAtBc,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableDensityAtBCColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.FlowCalibrationLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo FlowCalibrationLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.FlowCalibrationFactor,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableFlowCalibrationFactorColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UserWorkingPointLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UserWorkingPointLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UserAnalyticWorkingPoint,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableAnalyticWorkingPointColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UserDensityAtBcLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UserDensityAtBcLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UserDensityAtBc,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableDensityAtBCColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.UserFlowCalibrationLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo UserFlowCalibrationLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.UserFlowCalibrationFactor,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableFlowCalibrationFactorColumnToolTip);
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ActivateWorkingPointLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ActivateWorkingPointLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.User,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableAnalyticWorkingPointColumnToolTip,
            string.Empty,
            "Analytics");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ActivateDensityAtBcLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ActivateDensityAtBcLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.User,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableDensityAtBCColumnToolTip,
            string.Empty,
            "Density");
        /// <summary>
        /// DataContext="{Binding Source={x:Static localization:Localization.ActivateFlowCalibrationLocalization},mode=OneWay}"
        /// </summary>
        public static readonly LocalizationInfo ActivateFlowCalibrationLocalization = new LocalizationInfo(
            () => LordeNo.Localization.Setup.Setup.User,
            () => LordeNo.Localization.Setup.Setup.FluidsUserFluidsTableFlowCalibrationFactorColumnToolTip,
            string.Empty,
            "FlowCalibration");
    }
}
