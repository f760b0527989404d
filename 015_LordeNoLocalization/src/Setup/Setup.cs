namespace LordeNo.Localization.Setup {
    using System;
    
    
    public partial class Setup {
        
        /// <summary>
        ///   The time interval within that glitched measuring values are ignored. This will be overwritten if the measurand is Stroke Handling.
        /// </summary>
        public static string MeasuringPointPerformanceHpiGlitchIntervalToolTip {
            get {
                // Each read looks the text up again, so a change of display culture shows up on
                // the next read without restarting the view.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiGlitchIntervalToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The minimum duration of a measuring value slope. For Stroke Handling indication this will be set to 50 ms.
        /// </summary>
        public static string MeasuringPointPerformanceHpiMinDurationToolTip {
            get {
                // The key string must match the resource entry's name exactly; renaming the
                // property does not rename the key, so both have to change together.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiMinDurationToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The automatic post stretching of others in slope block mode. For Stroke Handling indication this will be fixed to 5 s.
        /// </summary>
        public static string MeasuringPointPerformanceHpiPostStretchingToolTip {
            get {
                // GetString returns null when no entry with this name exists in the chosen culture
                // or any of its fallbacks, so callers that concatenate or measure the text must
                // handle null.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiPostStretchingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The slope/s at which all measuring values are accepted.
        /// </summary>
        public static string MeasuringPointPerformanceHpiSlopeDampingToolTip {
            get {
                // When resourceCulture is null, ResourceManager uses the current UI culture of the
                // calling thread; otherwise the culture held in that field wins.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiSlopeDampingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The slope at which measuring values is recognized as start of pressure stroke measurement.
        /// </summary>
        public static string MeasuringPointPerformanceHpiSlopeThresholdToolTip {
            get {
                // Lookup falls back from a specific culture to its parent and then to the neutral
                // resources, so a missing translation shows the neutral text rather than failing.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiSlopeThresholdToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The watch label which will appear in measuring view if HPI indication is running. This can be used to distinguish the measuring channels during an indication on multi channel devices.
        /// </summary>
        public static string MeasuringPointPerformanceHpiWatchLabelToolTip {
            get {
                // This property and its key are spelled alike; keeping that match lets a search
                // for either one find the other.
                return ResourceManager.GetString("MeasuringPointPerformanceHpiWatchLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Indication Modes for semiauto leak detection.
        /// </summary>
        public static string MeasuringPointPerformanceModesGroupToolTip {
            get {
                // Group tooltips are looked up like any other entry; the group and its members
                // each need their own key.
                return ResourceManager.GetString("MeasuringPointPerformanceModesGroupToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If this is checked the transit time measurement will be stricktly locked to noise treks with 100% validity during measuring break. Otherwise it will also use any (even cavitating) noisetreks and transit times steep out of the neighbor noisetreks.
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekCheckTTLabelToolTip {
            get {
                // The key is part of the contract with the resource files; a key that differs only
                // in case is a separate lookup.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekCheckTTLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The performance monitoring modes on NoiseTrek™.
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekGroupToolTip {
            get {
                // The text contains a trademark sign, so the resource file must be stored in an
                // encoding that keeps it, or the tooltip shows a replacement character.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekGroupToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If this is checked all trek groups will be evaluated and noise values will be updated. On overhead of processor loading transit time will be checked too. Otherwise the selected mode will be respected. 
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekKeepCheckingToolTip {
            get {
                // The returned text is whatever the resource holds; nothing here trims trailing
                // spaces.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekKeepCheckingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Option to use any noise to transit time mode. During a break all noises and transit times will be used for update. Indication modes may be changed on the fly.
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekModeLabelToolTip {
            get {
                // The key and the property name are the same, so changing the label in the
                // resource file alone is enough to change the wording.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekModeLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If this is checked the noise trek measurement will be stricktly locked to transit time measurements. Isolated noise treks will be ignored. Otherwise it will also use any period and cavitating values out of transitimes.
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekNTToTTLabelToolTip {
            get {
                // The lookup is keyed by the literal string, not by the property name at run time,
                // so refactoring tools will not update it.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekNTToTTLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If this is checked the transit time measurement will be stricktly locked to transit times with 100% validity during measuring break. Otherwise it will also use any transit times steep out of the neighbor ones.
        /// </summary>
        public static string MeasuringPointPerformanceNoiseTrekTTToNTLabelToolTip {
            get {
                // Every culture that provides this entry must use this exact name, or that culture
                // silently falls back to the parent text.
                return ResourceManager.GetString("MeasuringPointPerformanceNoiseTrekTTToNTLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If checked the selected mode remains unchangeble and will not be overwritten.
        /// </summary>
        public static string MeasuringPointPerformanceOnlyThisModeToolTip {
            get {
                // A null result means no culture in the fallback chain holds the entry.
                return ResourceManager.GetString("MeasuringPointPerformanceOnlyThisModeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Smart damping aka filtering of pipe signals on factory side. Will be overwritten if pipe sig indication is running.
        /// </summary>
        public static string MeasuringPointPerformancePipeSigGroupToolTip {
            get {
                // The text is read as is; any mention of settings being overwritten is only
                // wording, with no logic attached here.
                return ResourceManager.GetString("MeasuringPointPerformancePipeSigGroupToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The threshold for status positive filtering of signals in Absolute mode. A smaller value closes the window.
        /// </summary>
        public static string MeasuringPointPerformancePipeSigThresholdAbsoluteLabelToolTip {
            get {
                // Keys for the absolute and the relative threshold are separate entries and must
                // be kept apart in each culture.
                return ResourceManager.GetString("MeasuringPointPerformancePipeSigThresholdAbsoluteLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The threshold for status positive filtering of signals in Reldev mode. A smaller value closes the window.
        /// </summary>
        public static string MeasuringPointPerformancePipeSigThresholdRelativeLabaleToolTip {
            get {
                // The key is spelled exactly as the property, including its odd spelling;
                // correcting one without the other breaks the lookup and yields null.
                return ResourceManager.GetString("MeasuringPointPerformancePipeSigThresholdRelativeLabaleToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   If checked the start of an indication in the assigned measuring channels will be automatically enabled.
        /// </summary>
        public static string MeasuringPointPerformanceStartWithToolTip {
            get {
                // No caching happens here, so frequent reads each go through the resource lookup.
                return ResourceManager.GetString("MeasuringPointPerformanceStartWithToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Performance related settings for channel.
        /// </summary>
        public static string MeasuringPointPerformanceTabToolTip {
            get {
                // The leading space in the neutral text, if kept in the resource, is returned
                // unchanged.
                return ResourceManager.GetString("MeasuringPointPerformanceTabToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Indication mode for semiauto turbulence detection - not yet implemented yet.
        /// </summary>
        public static string MeasuringPointPerformanceTurbulenceModeLabelToolTip {
            get {
                // The property only returns text; whether the feature it names is active is
                // decided elsewhere.
                return ResourceManager.GetString("MeasuringPointPerformanceTurbulenceModeLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Add a row to the transducer types table. 
        ///    It will be filled with default values.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransAddSensorToolTip {
            get {
                // Multi-line entries keep their line breaks and leading blanks, so controls that
                // show them must allow wrapping or the text is cut.
                return ResourceManager.GetString("MeasuringPointPipeAndTransAddSensorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Name of the medium that provides corrosion or wear protection on the wetted surface of the wall tube or the fittings. 
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableCoatingToolTip {
            get {
                // Table column tooltips use one key per column; a new column needs a new entry in
                // every culture that should translate it.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableCoatingToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Check to enable this coating layer, uncheck to omit this layer in calculations.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableEnabledToolTip {
            get {
                // The key name ties this text to the enable column only.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableEnabledToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   For the inner layer this is the physical constant of the coating, for the outer layer this is the per mill coefficient used to damp Pressure effects on Sound Speed. 
        ///   For Pressure effects on Sound Speed please refer to the material properties list.
        /// 
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableLayerToolTip {
            get {
                // Inner and outer layer meanings share one entry, so both must be changed together
                // in every translation.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableLayerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Check if a lining is inside the pipe.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableLining1ToolTip {
            get {
                // Inner and outer lining each have their own key, distinguished only by the digit.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableLining1ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Check if a lining is outside the pipe.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableLining2ToolTip {
            get {
                // Keep this key distinct from the inner lining key; they differ only in the
                // trailing digit.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableLining2ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Check this box, if the lining consists of plastic material, uncheck if it consists of metal.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableMaterialToolTip {
            get {
                // This entry describes a checkbox meaning; the check state itself is not read
                // here.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableMaterialToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Thickness of the coating layer.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableThicknessToolTip {
            get {
                // Units are part of the translated text where present; this entry carries none.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableThicknessToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The thickness of a plastic liner in [mm].
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransCoatingTableWallToolTip {
            get {
                // Units in brackets are part of the text and must survive translation unchanged.
                return ResourceManager.GetString("MeasuringPointPipeAndTransCoatingTableWallToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Pipe effective roughness in [mm].
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransEffectiveRoughnessLabelToolTip {
            get {
                // The effective roughness and the material roughness are separate entries with
                // separate keys.
                return ResourceManager.GetString("MeasuringPointPipeAndTransEffectiveRoughnessLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Outer diameter of the wall tube in [mm].
        /// 
        /// </summary>
        public static string MeasuringPointPipeAndTransOuterDiameterLabelToolTip {
            get {
                // The millimetre unit is embedded in the text, not added by code.
                return ResourceManager.GetString("MeasuringPointPipeAndTransOuterDiameterLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The pipe parameters belong to the straight flow paths among the Sonotube® device. 
        ///   The wall tube is the steel pipe whose outer diameter and thickness are dimensioned for an outer 
        ///   pressure of up to 40 bar or an inner pressure of up to 320 bar respectively. 
        ///   If this pressure is exceeded additional mechanical reinforcements are required.
        /// 
        /// </summary>
        public static string MeasuringPointPipeAndTransPipeGroupToolTip {
            get {
                // Pressure figures are part of the translated text; changing the limits means
                // changing every culture's entry.
                return ResourceManager.GetString("MeasuringPointPipeAndTransPipeGroupToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Remove a row from the transducer types table. 
        ///    All data will be deleted permanently.
        ///   
        /// </summary>
        /// <remarks>
        ///   The data will become invalid if Sonotube® is provided with an unknown transducer type.
        /// </remarks>
        public static string MeasuringPointPipeAndTransRemoveSensorToolTip {
            get {
                // The remarks are documentation only; the returned text is just the summary entry.
                return ResourceManager.GetString("MeasuringPointPipeAndTransRemoveSensorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Absolute material roughness of the wall pipe wetted surface in [mm].
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransRoughnessLabelToolTip {
            get {
                // Keep apart from the effective roughness entry, which uses a different key.
                return ResourceManager.GetString("MeasuringPointPipeAndTransRoughnessLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Pipe geometry and fluid params as well as transducer types.
        /// </summary>
        public static string MeasuringPointPipeAndTransTabToolTip {
            get {
                // Tab tooltips follow the same key pattern as group and column tooltips.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTabToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Transducer params per SonoCoup® type.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransducersGroupToolTip {
            get {
                // The registered trademark sign must survive the resource file's encoding.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransducersGroupToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The length of an extension cable plugged to the SonoCoup®. 
        ///   This is very important for the run time to be calculated correctly.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransTableExtensionCableToolTip {
            get {
                // This text is shown as given; the cable length it mentions is handled elsewhere.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransTableExtensionCableToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Serial number of the transducer.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransTableSerialNumberToolTip {
            get {
                // Two properties can hold the same wording while keeping different keys; each is
                // looked up on its own.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransTableSerialNumberToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Number of paths on SonoCoup® control module.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransTableSoundPathNumberToolTip {
            get {
                // The key names the column; the count itself is not validated here.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransTableSoundPathNumberToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Distance of the soundpath in [mm].
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransTableTransducerDistanceToolTip {
            get {
                // The unit in brackets is part of the text, not formatted by code.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransTableTransducerDistanceToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Serial number of the transducer.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransTransTableTransducerTypeSelectorToolTip {
            get {
                // The key follows the column name; its text is maintained separately in each
                // culture.
                return ResourceManager.GetString("MeasuringPointPipeAndTransTransTableTransducerTypeSelectorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the effective absolute pipe roughness in [mm] will be calculated automatically on factory side if a supported material is selected. 
        ///   If checked the input to the effective absolute pipe roughness in [mm] may be manually edited. Enter 0 to disable pipe wall friction losses.
        ///
        /// </summary>
        public static string MeasuringPointPipeAndTransUseTypicalRoughnessLabelToolTip {
            get {
                // Both sentences live in one entry, so translators see them together.
                return ResourceManager.GetString("MeasuringPointPipeAndTransUseTypicalRoughnessLabelToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    If checked the fast food actions are enabled and the integrator may be immediatelly reset prior to actions.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsActivateFastFoodToolTip {
            get {
                // The key is spelled as the property; no text is composed here.
                return ResourceManager.GetString("MeasuringPointRemoteActionsActivateFastFoodToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked this remote action input is enabled, otherwise disabled.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsEnabledToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsEnabledToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The linkage to a digital process input. If 1, the action is started and if 0, the action is stopped depending on state machine settings.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsLinkageWithInputToolTip {
            get {
                // Digits shown in the text are literal characters, not values substituted at run
                // time.
                return ResourceManager.GetString("MeasuringPointRemoteActionsLinkageWithInputToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the measured value is set to 0 if this action is enabled. Otherwise the value remains at its current last value.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsMeasuredValueZeroToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsMeasuredValueZeroToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   A freely assignable name of the remote action.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsNameToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsNameToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    If checked the measuring is inhibited if this action is enabled. Detection of cavitation and idle is still running.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsNoMeasureFlowToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsNoMeasureFlowToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the output signal of this action will not be added to the total flow. Otherwise output will be respected.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsNotForCalculationToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsNotForCalculationToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    If checked the totalizer will be reset if this action is enabled.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsResetTotalizerToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsResetTotalizerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the totalizer will stop if this action is enabled.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsStopTotalizerToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsStopTotalizerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Settings on the conditioning of the raw input signals and which effect they should have on the measurement.
        ///
        /// </summary>
        public static string MeasuringPointRemoteActionsTabToolTip {
            get {
                return ResourceManager.GetString("MeasuringPointRemoteActionsTabToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Measuring Point
        /// </summary>
        public static string MeasuringPointTreeNodeToolTip {
            get {
                // Short labels are looked up the same way as long tooltips; a missing entry yields
                // null, not the key.
                return ResourceManager.GetString("MeasuringPointTreeNodeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Smart Damping
        /// </summary>
        public static string MeasuringSmartDamping {
            get {
                return ResourceManager.GetString("MeasuringSmartDamping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Stay on Channel if available
        /// </summary>
        public static string MeasuringStayOnChannel {
            get {
                return ResourceManager.GetString("MeasuringStayOnChannel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Steam in Inlet
        /// </summary>
        public static string MeasuringSteamInInlet {
            get {
                return ResourceManager.GetString("MeasuringSteamInInlet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Min
        /// </summary>
        public static string Min {
            get {
                // Min and Minimum are separate entries, so each must be translated on its own.
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Minimum
        /// </summary>
        public static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Minimum Value
        /// </summary>
        public static string MinOutput {
            get {
                return ResourceManager.GetString("MinOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 100 ~ 160 Millimeters
        /// </summary>
        public static string mm100to160 {
            get {
                // The range numbers are part of the text; the selection they label is not tied to
                // them here.
                return ResourceManager.GetString("mm100to160", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 10 ~ 260 Millimeters
        /// </summary>
        public static string mm10to260 {
            get {
                return ResourceManager.GetString("mm10to260", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 150 ~ 210 Millimeters
        /// </summary>
        public static string mm150to210 {
            get {
                return ResourceManager.GetString("mm150to210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 200 ~ 260 Millimeters
        /// </summary>
        public static string mm200to260 {
            get {
                return ResourceManager.GetString("mm200to260", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 25 ~ 60 Millimeters
        /// </summary>
        public static string mm25to60 {
            get {
                return ResourceManager.GetString("mm25to60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pipe Diameter 50 ~ 110 Millimeters
        /// </summary>
        public static string mm50to110 {
            get {
                return ResourceManager.GetString("mm50to110", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Modbus RTU (typically for RS485 or RS232 connection)
        /// </summary>
        public static string ModbusRtu {
            get {
                // Communication labels are plain text; selecting a protocol does not depend on
                // this string.
                return ResourceManager.GetString("ModbusRtu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Modbus RTU via Virtual Serial Port (typically for ETH or RS232 connection)
        /// </summary>
        public static string ModbusRtuVirt {
            get {
                return ResourceManager.GetString("ModbusRtuVirt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Modbus TCP (typically for Ethernet connection)
        /// </summary>
        public static string ModbusTcp {
            get {
                return ResourceManager.GetString("ModbusTcp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Modbus temperature sensor dedicated to heat flow calculations (8ch)
        /// </summary>
        public static string ModbusTempLinkages {
            get {
                return ResourceManager.GetString("ModbusTempLinkages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   MQTT
        /// </summary>
        public static string MQTT {
            get {
                // Even untranslated acronyms go through the lookup, so cultures can override them.
                return ResourceManager.GetString("MQTT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Multi Product
        /// </summary>
        public static string MultiProduct {
            get {
                return ResourceManager.GetString("MultiProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Non-Destructive Testing
        /// </summary>
        public static string NDT {
            get {
                return ResourceManager.GetString("NDT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Negate Value
        /// </summary>
        public static string NegateValue {
            get {
                return ResourceManager.GetString("NegateValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Nine seconds
        /// </summary>
        public static string NineSec {
            get {
                // The duration is written out in words inside the resource, not computed.
                return ResourceManager.GetString("NineSec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Other Measurands
        /// </summary>
        public static string NoCalcChanUse {
            get {
                // The key name and the neutral text differ; callers depend on the key, not the
                // wording.
                return ResourceManager.GetString("NoCalcChanUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No clipping
        /// </summary>
        public static string NoClipping {
            get {
                return ResourceManager.GetString("NoClipping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No Differences detected
        /// </summary>
        public static string NoDifferencesDetected {
            get {
                return ResourceManager.GetString("NoDifferencesDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No HPI
        /// </summary>
        public static string NoHpi {
            get {
                return ResourceManager.GetString("NoHpi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoiseTrek™
        /// </summary>
        public static string NoiseTrek {
            get {
                return ResourceManager.GetString("NoiseTrek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Check transit time
        /// </summary>
        public static string NoiseTrekCheckTransitTime {
            get {
                return ResourceManager.GetString("NoiseTrekCheckTransitTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Keep checking
        /// </summary>
        public static string NoiseTrekKeepChecking {
            get {
                return ResourceManager.GetString("NoiseTrekKeepChecking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Mode
        /// </summary>
        public static string NoiseTrekMode {
            get {
                return ResourceManager.GetString("NoiseTrekMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   NoiseTrek™ to transit time
        /// </summary>
        public static string NoiseTrekNoiseTrekToTransitTime {
            get {
                return ResourceManager.GetString("NoiseTrekNoiseTrekToTransitTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Transit time to NoiseTrek™
        /// </summary>
        public static string NoiseTrekTransitTimeToNoiseTrek {
            get {
                return ResourceManager.GetString("NoiseTrekTransitTimeToNoiseTrek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No limits
        /// </summary>
        public static string NoLimits {
            get {
                return ResourceManager.GetString("NoLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   None of these
        /// </summary>
        public static string None {
            get {
                // The property name None is only a key here; it is not related to any enumeration
                // value.
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Non-Hold
        /// </summary>
        public static string NonHold {
            get {
                return ResourceManager.GetString("NonHold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No PIOX
        /// </summary>
        public static string NoPiox {
            get {
                return ResourceManager.GetString("NoPiox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normally Closed
        /// </summary>
        public static string NormallyClosed {
            get {
                return ResourceManager.GetString("NormallyClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normally Open
        /// </summary>
        public static string NormallyOpen {
            get {
                return ResourceManager.GetString("NormallyOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normalized to Analytic Values
        /// </summary>
        public static string NormConditionsAnalytic {
            get {
                return ResourceManager.GetString("NormConditionsAnalytic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normalized to Gas
        /// </summary>
        public static string NormConditionsGas {
            get {
                return ResourceManager.GetString("NormConditionsGas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normalized to HPI
        /// </summary>
        public static string NormConditionsHpi {
            get {
                return ResourceManager.GetString("NormConditionsHpi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Norm Density
        /// </summary>
        public static string NormDensity {
            get {
                return ResourceManager.GetString("NormDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Norm Flow
        /// </summary>
        public static string NormFlow {
            get {
                return ResourceManager.GetString("NormFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Normalized Sound Speed
        /// </summary>
        public static string NormSoundSpeed {
            get {
                return ResourceManager.GetString("NormSoundSpeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Norm Volume Flow
        /// </summary>
        public static string NormVolumeFlow {
            get {
                return ResourceManager.GetString("NormVolumeFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Norwegian
        /// </summary>
        public static string Norwegian {
            get {
                return ResourceManager.GetString("Norwegian", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Not Available
        /// </summary>
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Odd (e.g. 1,2,3,5,7,1003)
        /// </summary>
        public static string Odd {
            get {
                // The sample numbers in the text are literal characters within the resource.
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Oechsle
        /// </summary>
        public static string OechsleScale {
            get {
                return ResourceManager.GetString("OechsleScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Off
        /// </summary>
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   On
        /// </summary>
        public static string On {
            get {
                return ResourceManager.GetString("On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   One Pipe
        /// </summary>
        public static string OnePipe {
            get {
                return ResourceManager.GetString("OnePipe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   One second
        /// </summary>
        public static string OneSec {
            get {
                return ResourceManager.GetString("OneSec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ten minutes full
        /// </summary>
        public static string OnFull10Minutes {
            get {
                return ResourceManager.GetString("OnFull10Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Five minutes full
        /// </summary>
        public static string OnFull5Minutes {
            get {
                return ResourceManager.GetString("OnFull5Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Full hour
        /// </summary>
        public static string OnFullHour {
            get {
                return ResourceManager.GetString("OnFullHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Half hour
        /// </summary>
        public static string OnHalfHour {
            get {
                return ResourceManager.GetString("OnHalfHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Quarter hour
        /// </summary>
        public static string OnQuarterHour {
            get {
                return ResourceManager.GetString("OnQuarterHour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Other Material
        /// </summary>
        public static string OtherMaterial {
            get {
                return ResourceManager.GetString("OtherMaterial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Custom Container Material
        /// </summary>
        public static string OtherMaterialContainer {
            get {
                return ResourceManager.GetString("OtherMaterialContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Other Medium
        /// </summary>
        public static string OtherMedium {
            get {
                return ResourceManager.GetString("OtherMedium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Custom Container Medium
        /// </summary>
        public static string OtherMediumContainer {
            get {
                return ResourceManager.GetString("OtherMediumContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Other transducers
        /// </summary>
        public static string OtherTransducer {
            get {
                return ResourceManager.GetString("OtherTransducer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Custom Container Transducer
        /// </summary>
        public static string OtherTransducerContainer {
            get {
                return ResourceManager.GetString("OtherTransducerContainer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Output source take status
        /// </summary>
        public static string OutputSourceTakeStatus {
            get {
                // Take status and take value are two keys that differ only in the last word.
                return ResourceManager.GetString("OutputSourceTakeStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Output source take value
        /// </summary>
        public static string OutputSourceTakeValue {
            get {
                return ResourceManager.GetString("OutputSourceTakeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Outside Window
        /// </summary>
        public static string OutsideWindow {
            get {
                return ResourceManager.GetString("OutsideWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Own special program
        /// </summary>
        public static string OwnSpecial {
            get {
                return ResourceManager.GetString("OwnSpecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Peak Amplitude
        /// </summary>
        public static string PA {
            get {
                // The two-letter key is used as it stands.
                return ResourceManager.GetString("PA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Parallel Beam
        /// </summary>
        public static string ParallelBeam {
            get {
                return ResourceManager.GetString("ParallelBeam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Passive
        /// </summary>
        public static string Passive {
            get {
                return ResourceManager.GetString("Passive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PIOX Mass Flow
        /// </summary>
        public static string PioxMassFlow {
            get {
                return ResourceManager.GetString("PioxMassFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   PIOX S
        /// </summary>
        public static string PioxS {
            get {
                return ResourceManager.GetString("PioxS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        /// 
        ///    If checked the lining material is plastic and the lining parameters will be set to the plastic default values.
        ///   
        /// </summary>
        public static string PipeCoatIsPlastic {
            get {
                // Plastic and metal lining texts are separate entries, each updated on its own.
                return ResourceManager.GetString("PipeCoatIsPlastic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Select the material type of the physical lining.
        ///
        /// </summary>
        public static string PipeCoatMaterial {
            get {
                return ResourceManager.GetString("PipeCoatMaterial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The thickness of the metal lining if not a plastic lining. The value cannot be changed if the lining is plastic. 
        ///
        /// </summary>
        public static string PipeCoatThickness {
            get {
                return ResourceManager.GetString("PipeCoatThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The absolute effective pipe roughness in [mm] of the wetted area to be used for the geometric calculation of the profile coefficient. 
        ///   This roughness disturbs the radial profile and thus the correction of the measured flow rate. 
        ///   There are pipe materials for which an effective roughness has already been determined as an empirical value, here this value is provided. 
        ///   Enter 0 to disable any friction loss.
        ///   
        /// </summary>
        public static string PipeEffectiveRoughness {
            get {
                return ResourceManager.GetString("PipeEffectiveRoughness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The per mill concentration of the fluid dissolved or suspended substances.
        ///
        /// </summary>
        public static string PipeFluidConcentration {
            get {
                return ResourceManager.GetString("PipeFluidConcentration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The density in [kg/m³] of the fluid if not an HPI device. For HPI devices this value is measured automatically on site.
        ///
        /// </summary>
        public static string PipeFluidDensity {
            get {
                return ResourceManager.GetString("PipeFluidDensity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The gas compressibility K-factor when the fluid is in gaseous state.
        /// 
        /// </summary>
        public static string PipeFluidGasCompFactor {
            get {
                return ResourceManager.GetString("PipeFluidGasCompFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The operating pressure in [bar] of the fluid in psia if not an HPI device. 
        ///   For HPI devices this value is measured automatically on site.
        /// 
        /// </summary>
        public static string PipeFluidPressure {
            get {
                // Pressure and temperature each have a plain entry and an auxiliary entry with
                // separate keys.
                return ResourceManager.GetString("PipeFluidPressure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The operating pressure in [bar] of the fluid in psia if not an HPI device. 
        ///   Not an HPI device here. For HPI devices see Process input AUX0 or AUX1.
        /// 
        /// </summary>
        public static string PipeFluidPressureAux {
            get {
                return ResourceManager.GetString("PipeFluidPressureAux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The temperature in degree Celsius of the fluid if not an HPI device. 
        ///   For HPI devices this value is measured automatically on site.
        /// 
        /// </summary>
        public static string PipeFluidTemperature {
            get {
                return ResourceManager.GetString("PipeFluidTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The temperature in degree Celsius of the fluid if not an HPI device. 
        ///   For HPI devices see Process input AUX0 or AUX1.
        /// 
        /// </summary>
        public static string PipeFluidTemperatureAux {
            get {
                return ResourceManager.GetString("PipeFluidTemperatureAux", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The kinematic viscosity in [cSt] of the fluid. This is a physical parameter of the fluid for wich there is can be entered a constant value or there's a constant input for dynamic curve fit calculations of mixed fluids and polynomial calculations.
        ///
        /// </summary>
        public static string PipeFluidViscosity {
            get {
                return ResourceManager.GetString("PipeFluidViscosity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Check this box if the pipe has any physical liners.
        ///
        /// </summary>
        public static string PipeLining {
            get {
                return ResourceManager.GetString("PipeLining", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The outer pipe diameter in [mm] at factory side. This should not be altered with from factory at site.
        ///
        /// </summary>
        public static string PipeOuterDiameter {
            get {
                return ResourceManager.GetString("PipeOuterDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The absolute effective pipe roughness in [mm] of the wetted area to be used for the geometric calculation of the profile coefficient. 
        ///   This roughness disturbs the radial profile and thus the correction of the measured flow rate. 
        ///   There are pipe materials for which an effective roughness has already been determined as an empirical value, 
        ///   here this value is provided. Enter 0 to disable any friction loss.
        /// 
        /// </summary>
        public static string PipeRoughness {
            get {
                return ResourceManager.GetString("PipeRoughness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the typical pipe roughness will be set automatically on factory side and will not be changed.
        ///
        /// </summary>
        public static string PipeUseTypicalRoughness {
            get {
                return ResourceManager.GetString("PipeUseTypicalRoughness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The thickness of the metal wall of the pipe if not a plastic wall tube. 
        ///   The value cannot be changed if the wall tube is plastic. 
        ///
        /// </summary>
        public static string PipeWallThickness {
            get {
                return ResourceManager.GetString("PipeWallThickness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Polished Metal
        /// </summary>
        public static string Polish {
            get {
                return ResourceManager.GetString("Polish", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Port 50001
        /// </summary>
        public static string Port50001 {
            get {
                // The port number is part of the label text; no port is opened or checked here.
                return ResourceManager.GetString("Port50001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Port 502
        /// </summary>
        public static string Port502 {
            get {
                return ResourceManager.GetString("Port502", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Power Supply 110...230 V AC
        /// </summary>
        public static string PowerSupply110to230VAC {
            get {
                // Supply voltage ranges are literal text within the resource entry.
                return ResourceManager.GetString("PowerSupply110to230VAC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Power Supply 12 V DC
        /// </summary>
        public static string PowerSupply12VDC {
            get {
                return ResourceManager.GetString("PowerSupply12VDC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Power Supply 24 V DC
        /// </summary>
        public static string PowerSupply24VDC {
            get {
                return ResourceManager.GetString("PowerSupply24VDC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Power Supply 48 V DC
        /// </summary>
        public static string PowerSupply48VDC {
            get {
                return ResourceManager.GetString("PowerSupply48VDC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Raw Analytics
        /// </summary>
        public static string PrimaryTypeAnalytics {
            get {
                // Primary type labels share the PrimaryType prefix, so a search by prefix finds
                // the whole set.
                return ResourceManager.GetString("PrimaryTypeAnalytics", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Efficiency
        /// </summary>
        public static string PrimaryTypeEfficiency {
            get {
                return ResourceManager.GetString("PrimaryTypeEfficiency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Heat Flow
        /// </summary>
        public static string PrimaryTypeHeatFlow {
            get {
                return ResourceManager.GetString("PrimaryTypeHeatFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HPI Value Calculation
        /// </summary>
        public static string PrimaryTypeHpi {
            get {
                return ResourceManager.GetString("PrimaryTypeHpi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   HPI Interface
        /// </summary>
        public static string PrimaryTypeHpiInterface {
            get {
                return ResourceManager.GetString("PrimaryTypeHpiInterface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Per Soundpath
        /// </summary>
        public static string PrimaryTypeIndividual {
            get {
                return ResourceManager.GetString("PrimaryTypeIndividual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Leakage
        /// </summary>
        public static string PrimaryTypeLeakage {
            get {
                return ResourceManager.GetString("PrimaryTypeLeakage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Mass Flow Calculation
        /// </summary>
        public static string PrimaryTypeMassFlow {
            get {
                return ResourceManager.GetString("PrimaryTypeMassFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sound Speed
        /// </summary>
        public static string PrimaryTypeSoundspeed {
            get {
                return ResourceManager.GetString("PrimaryTypeSoundspeed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Volume Flow Calculation
        /// </summary>
        public static string PrimaryTypeVolumeFlow {
            get {
                return ResourceManager.GetString("PrimaryTypeVolumeFlow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error Detection Enable
        /// </summary>
        public static string ProcessInputErrorDetectionEnable {
            get {
                return ResourceManager.GetString("ProcessInputErrorDetectionEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error Value
        /// </summary>
        public static string ProcessInputErrorDetectionValue {
            get {
                return ResourceManager.GetString("ProcessInputErrorDetectionValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Negate Input
        /// </summary>
        public static string ProcessInputNegateInput {
            get {
                return ResourceManager.GetString("ProcessInputNegateInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Add trigger for measurement start.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsActivateTriggerToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsActivateTriggerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Measuring will calculate the value only if the input is an analog input and
        ///   the trigger function of the analog input is enabled and
        ///   the input signal is stable and
        ///   the input signal is more than this value.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsBeginMeasuringRangeToolTip {
            get {
                // Begin and end range tooltips are worded alike and differ in one word; keep both
                // in step across cultures.
                return ResourceManager.GetString("ProcessInputsAllInputsBeginMeasuringRangeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Error detection enable.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsEnableErrorDetectionToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsEnableErrorDetectionToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Measuring will calculate the value only if the input is an analog input and
        ///   the trigger function of the analog input is enabled and
        ///   the input signal is stable and
        ///   the input signal is less than this value.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsEndMeasuringRangeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsEndMeasuringRangeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Input value if error detection (signal cable break or short) is enabled and error occur.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsErrorValueToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsErrorValueToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Disturbance compensation. The incoming signals will be blanked in that interval after a signal slope can be detected.
        ///   Why? . . . because of vortex decay in the pipe or because of noisy process properties which needs to be temporarely blanked out.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsGlitchIntervalToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsGlitchIntervalToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The hysteresis for the trigger.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsHysteresisToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsHysteresisToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The identifier column provides the type of the input in following manner. Comma seperated (Analog or BCD, Type number, Identifier):
        ///   1 - Auxiliary 0/1 analog input 0 - 20 mA. 2 - 4 - 20 mA loop power supply active
        ///   2 - Auxiliary 0/1 analog input 0 - 20 mA. 4 - 4 - 20 mA loop power supply active
        ///   3 - Auxiliary 0/1 analog input 0 - 20 mA. 6 - 4 - 20 mA loop power supply active
        ///   4 - Auxiliary 0/1 analog input 0 - 20 mA. 8 - 4 - 20 mA loop power supply active
        ///   5 - Auxiliary 0/1 analog input 4 - 20 mA.
        ///   6 - Temperature input 0/1 (100 Ohm Pt. RTD).
        ///   7 - Pressure input (20 mA, 4...20 mA).
        ///   8 - Density input (4...20 mA, 20 mA).
        ///   9 - Strokecounter count input.
        ///   10 - Analog (input from FDM/MOX with hold support).
        ///   11 - BCD (input from FDM/MOX with hold support).
        ///   12 - Analog (input from FDM/MOX without hold support).
        ///   13 - BCD (input from FDM/MOX without hold support).
        ///   14 - I/O-connector manual selectable AUX0 (4...20 mA).
        ///   15 - I/O-connector manual selectable AUX1 (4...20 mA).
        ///   16 - GPS BCD ToD Clock input
        ///   17 - Modbus Temperature
        ///   19 - Virtual temperature input used to survey the temperature of a sensor array or auto temperature profiling.
        ///   20 - Modbus Pressure2
        ///   21 - Modbus Density (Mass Flow Calculation only)
        ///   22 - Virtual density input
        ///   255 - Unsupported
        ///
        /// </summary>
        public static string ProcessInputsAllInputsIdentifierColumnToolTip {
            get {
                // The numbered list is one resource entry; adding a type number means editing the
                // text in every culture, since nothing here builds it from data.
                return ResourceManager.GetString("ProcessInputsAllInputsIdentifierColumnToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Input maximum value in the measurands unit (maximum 20.0).
        ///
        /// </summary>
        public static string ProcessInputsAllInputsInputMaximumToolTip {
            get {
                // The limit in parentheses is only text; nothing here enforces it.
                return ResourceManager.GetString("ProcessInputsAllInputsInputMaximumToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Input minimum value in the measurands unit (minimum 0.0).
        ///
        /// </summary>
        public static string ProcessInputsAllInputsInputMinimumToolTip {
            get {
                // The limit in parentheses is only text; nothing here enforces it.
                return ResourceManager.GetString("ProcessInputsAllInputsInputMinimumToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked this process input is enabled, otherwise disabled.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsIsActiveToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsIsActiveToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The linkage to the Modbus register.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsLinkageToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsLinkageToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Type of the input signal.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsMeasurandToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsMeasurandToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The value of the center of the measuring window for this input.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsRangeCenterToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsRangeCenterToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The width of the measuring window for this input.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsRangeWidthToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsRangeWidthToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Active trigger condition.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsTriggerConditionToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsTriggerConditionToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Trigger value.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsTriggerValueToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsTriggerValueToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The name of the custom unit.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsUserValueNameToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsUserValueNameToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   The number of decimal places for a custom unit.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsUserValuePrecisionToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsUserValuePrecisionToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Enter the conversion factor between SI units and this unit.
        ///
        /// </summary>
        public static string ProcessInputsAllInputsUserValueUnitToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsAllInputsUserValueUnitToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   Negate this input.
        ///
        /// </summary>
        public static string ProcessInputsBinaryInputsNegateInputToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsBinaryInputsNegateInputToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Settings on the conditioning of the raw input signals and which effect they should have on the measurement.
        ///
        /// </summary>
        public static string ProcessInputsBinaryInputsTreeNodeToolTip {
            get {
                // Binary and current inputs use separate tree-node keys even though the neutral
                // texts match.
                return ResourceManager.GetString("ProcessInputsBinaryInputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Maximum value
        /// </summary>
        public static string ProcessInputScalingPropertyMax {
            get {
                return ResourceManager.GetString("ProcessInputScalingPropertyMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Minimum value
        /// </summary>
        public static string ProcessInputScalingPropertyMin {
            get {
                return ResourceManager.GetString("ProcessInputScalingPropertyMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sensor Maximum
        /// </summary>
        public static string ProcessInputScalingSensorMax {
            get {
                return ResourceManager.GetString("ProcessInputScalingSensorMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sensor Minimum
        /// </summary>
        public static string ProcessInputScalingSensorMin {
            get {
                return ResourceManager.GetString("ProcessInputScalingSensorMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///    Settings on the conditioning of the raw input signals and which effect they should have on the measurement.
        ///
        /// </summary>
        public static string ProcessInputsCurrentInputsTreeNodeToolTip {
            get {
                return ResourceManager.GetString("ProcessInputsCurrentInputsTreeNodeToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   
        ///   If checked the property is used for the ongoing measuring, otherwise the measuring value is alway zero.
        ///
        /// </summary>
        public static string ProcessInputsCurrentInputsUseAsActiveCurrentInputTooltip {
            get {
                // The key ends in "Tooltip" with a lowercase t, unlike its neighbours; it must be
                // matched exactly.
                return ResourceManager.GetString("ProcessInputsCurrentInputsUseAsActiveCurrentInputTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Conditioning settings for an input
        /// </summary>
        public static string ProcessInputsGroupToolTip {
            get {
                // Like every accessor here, this returns null if no culture in the fallback chain
                // has the entry.
                return ResourceManager.GetString("ProcessInputsGroupToolTip", resourceCulture);
            }
        }
    }
}
