/*
 * Supplies the setup view's headers, captions, tooltips and error texts as read-only string
 * properties, each computed anew on every read. Most getters pass a fixed key and a category (UI
 * or General) to Localizator.GetText. A few fill a numbered placeholder in the returned template
 * with string.Format. The mean and clipping texts read static members of the
 * LordeNo.Localization.UI.UI and Setup.Setup classes instead. The class has no fields and needs no
 * setup call, so any instance returns the same text as any other, and no property depends on
 * another.
 */
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// No getter stores its result: each caller gets whatever the lookup returns at the moment of
    /// the read. Changing what a key maps to therefore needs no change here, only the key and
    /// category strings matter.
    /// </summary>
    public class TransmitterLocalization
    {
        #region LordeNo EMT

        public string MeasurementTasksHeader
        {
            // The key string and the category together select the text. All tree-view header keys
            // are requested from ECategory.UI, so a key moved to another category must also have
            // the category argument changed here.
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewMeasurementTasks"); }
        }

        public string MeasurementPointsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewMeasurementPoints"); }
        }

        public string CalculationChannelsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewCalculationChannels"); }
        }

        public string ProcessInputsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewProcessInputs"); }
        }

        public string ProcessOutputsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewProcessOutputs"); }
        }

        public string CommonType
        {
            // CommonType is requested from ECategory.General while CommonIsActive below uses
            // ECategory.UI. The Common prefix of a key does not tell which category holds it, so
            // each call has to name the category the key actually lives in.
            get { return Localizator.GetText(ECategory.General, "CommonType"); }
        }

        public string CommonIsActive
        {
            get { return Localizator.GetText(ECategory.UI, "CommonIsActive"); }
        }

        public string CommonEnabled
        {
            get { return Localizator.GetText(ECategory.General, "CommonEnabled"); }
        }

        public string CommonName
        {
            get { return Localizator.GetText(ECategory.General, "CommonName"); }
        }

        public string CommonLinkage
        {
            get { return Localizator.GetText(ECategory.General, "CommonLinkage"); }
        }

        public string CommonMeasure
        {
            get { return Localizator.GetText(ECategory.UI, "CommonMeasure"); }
        }

        public string CommonSource
        {
            get { return Localizator.GetText(ECategory.General, "CommonSource"); }
        }

        public string CommonChannel
        {
            get { return Localizator.GetText(ECategory.UI, "CommonChannel"); }
        }

        public string CommonAnd
        {
            get { return Localizator.GetText(ECategory.UI, "CommonAnd"); }
        }

        public string CommonDevice
        {
            get { return Localizator.GetText(ECategory.UI, "CommonDevice"); }
        }

        public string CommonTransducer
        {
            // Property name and key differ here: CommonTransducer asks for ChannelTransducer, so
            // searching the resources for the property name will not find this text.
            get { return Localizator.GetText(ECategory.General, "ChannelTransducer"); }
        }

        public string CommonValue
        {
            // FluidWorkingPointValue further down requests the same General key CommonValue, so
            // both properties always return the same text and editing that entry changes both.
            get { return Localizator.GetText(ECategory.General, "CommonValue"); }
        }

        public string ChannelId
        {
            get { return Localizator.GetText(ECategory.General, "ChannelId"); }
        }

        public string ChannelActivationAndNames
        {
            get { return Localizator.GetText(ECategory.General, "ChannelActivationAndNames"); }
        }

        public string ChannelMeasuringPointName
        {
            get { return Localizator.GetText(ECategory.General, "ChannelMeasuringPointName"); }
        }

        public string ChannelMeasuringPointId
        {
            get { return Localizator.GetText(ECategory.General, "ChannelMeasuringPointId"); }
        }

        // UI: Measure

        public string PrimaryMeasure
        {
            // PrimaryMeasure reads CommonPrimaryMeasure from the UI category, not a
            // SetupView-prefixed key like its neighbours.
            get { return Localizator.GetText(ECategory.UI, "CommonPrimaryMeasure"); }
        }

        public string MeasureTransmitterUnit
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasureTransmitterUnit"); }
        }

        public string MeasureTransmitterUnitTotal
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasureTransmitterUnitTotal"); }
        }

        public string MeasureDamping
        {
            // MeasureDamping maps to CommonDampingTime and MeasureProcErrorDelay to
            // ChannelDampingErrorDelay, both in General; only these key strings reach the lookup,
            // not the property names.
            get { return Localizator.GetText(ECategory.General, "CommonDampingTime"); }
        }

        public string MeasureProcErrorDelay
        {
            get { return Localizator.GetText(ECategory.General, "ChannelDampingErrorDelay"); }
        }

        // UI: Measure LC

        public string WaveInjectorType
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewWaveInjector"); }
        }

        public string RemoteActionLinkage
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewChannelRemoteActionWithInput"); }
        }

        public string InputLinkageMeasuredBy
        {
            get { return Localizator.GetText(ECategory.General, "ChannelInputLinkageMeasuredBy"); }
        }

        public string InputLinkageMeasuredByFixedValue
        {
            // The fixed-value variant is its own key, not the text of InputLinkageMeasuredBy with
            // something appended, so the two can be translated independently.
            get { return Localizator.GetText(ECategory.General, "ChannelInputLinkageMeasuredByFixedValue"); }
        }

        // UI: Calculation

        public string CalculationInputChannels
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationViewInputChannels"); }
        }

        public string CalculationType
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationType"); }
        }

        public string CalculationFunction
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationFunction"); }
        }

        public string CalculationInput1
        {
            // The UI text SetupViewCalculationViewInput is used as a composite format template,
            // and the input number is passed as the string "1" into placeholder {0}; a template
            // such as "Input {0}" yields "Input 1". If the template holds no {0}, string.Format
            // silently drops the number; if it refers to {1} or higher, string.Format throws
            // FormatException because only one argument is supplied.
            get { return string.Format(Localizator.GetText(ECategory.UI, "SetupViewCalculationViewInput"), "1"); }
        }

        public string CalculationInput2
        {
            // Same template as CalculationInput1, filled with "2"; the four input getters differ
            // only in this argument, and each read repeats both the lookup and the formatting.
            get { return string.Format(Localizator.GetText(ECategory.UI, "SetupViewCalculationViewInput"), "2"); }
        }

        public string CalculationInput3
        {
            get { return string.Format(Localizator.GetText(ECategory.UI, "SetupViewCalculationViewInput"), "3"); }
        }

        public string CalculationInput4
        {
            get { return string.Format(Localizator.GetText(ECategory.UI, "SetupViewCalculationViewInput"), "4"); }
        }

        public string CalculationMeanAndScaling
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationViewMeanAndScaling"); }
        }

        public string CalculationHighClip
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationViewHighClip"); }
        }

        public string CalculationLowCut
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculationViewLowCut"); }
        }

        public string CalculationMeanAnd
        {
            // This getter and the next seven skip Localizator and return static members of
            // LordeNo.Localization.UI.UI or LordeNo.Localization.Setup.Setup. Their text is
            // whatever those members return; no category or key string is involved, so renaming a
            // Localizator key does not affect them.
            get { return LordeNo.Localization.UI.UI.SetupViewCalculationMeanAnd; }
        }

        public string CalculationMeanOr
        {
            get { return LordeNo.Localization.UI.UI.SetupViewCalculationMeanOr; }
        }

        public string CalculationMeanAndToolTip
        {
            // CalculationMeanAndToolTip returns the Setup member about all inputs and
            // CalculationMeanOrToolTip the one about all valid inputs; swapping these two lines
            // would attach each tooltip to the other option.
            get { return LordeNo.Localization.Setup.Setup.CalculationChannelCalculationOfAllInputsLabelToolTip; }
        }

        public string CalculationMeanOrToolTip
        {
            get { return LordeNo.Localization.Setup.Setup.CalculationChannelCalculationOfAllValidInputsLabelToolTip; }
        }

        // UI: Clipping

        public string CalculationPositiveValues
        {
            // Clipping texts follow the same split as the mean texts: labels come from UI.UI,
            // tooltips from Setup.Setup.
            get { return LordeNo.Localization.UI.UI.SetupViewCalculationViewPositiveValues; }
        }

        public string CalculationNegativeValues
        {
            get { return LordeNo.Localization.UI.UI.SetupViewCalculationViewNegativeValues; }
        }

        public string CalculationPositiveValuesToolTip
        {
            // The positive and negative tooltips are paired with their labels only by sitting
            // under matching property names, so both pairs must be changed together.
            get { return LordeNo.Localization.Setup.Setup.CalculationChannelCalculationClippingPositiveValuesLabelToolTip; }
        }

        public string CalculationNegativeValuesToolTip
        {
            get { return LordeNo.Localization.Setup.Setup.CalculationChannelCalculationClippingNegativeValuesLabelToolTip; }
        }

        // UI: Measurement Tasks

        public string MeasurementTasksRemoveTask
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTasksRemoveTask"); }
        }

        public string MeasurementTasksRemoveTaskErrorMessage
        {
            // Each add or remove action for tasks, points, calculation channels and sensors has a
            // caption key and a matching key ending in ErrorMessage. They are separate lookups, so
            // a new action needs both keys to exist.
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTasksRemoveTaskErrorMessage"); }
        }

        public string MeasurementTask
        {
            // MeasurementTask reads SetupViewTreeViewMeasurementTask, the singular counterpart of
            // the key behind MeasurementTasksHeader.
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewMeasurementTask"); }
        }

        public string MeasurementTaskAddMeasurementPoint
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskAddMeasurementPoint"); }
        }

        public string MeasurementTaskAddMeasurementPointErrorMessage
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskAddMeasurementPointErrorMessage"); }
        }

        public string MeasurementTaskRemoveMeasurementPoint
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskRemoveMeasurementPoint"); }
        }

        public string MeasurementTaskRemoveMeasurementPointErrorMessage
        {
            get
            {
                return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskRemoveMeasurementPointErrorMessage");
            }
        }

        public string MeasurementTaskAddCalculationChannel
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskAddCalculationChannel"); }
        }

        public string MeasurementTaskAddCalculationChannelErrorMessage
        {
            get
            {
                return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskAddCalculationChannelErrorMessage");
            }
        }

        public string MeasurementTaskRemoveCalculationChannel
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskRemoveCalculationChannel"); }
        }

        public string MeasurementTaskRemoveCalculationChannelErrorMessage
        {
            get
            {
                return
                    Localizator.GetText(ECategory.UI, "SetupViewMeasurementTaskRemoveCalculationChannelErrorMessage");
            }
        }

        // UI: Point - Transducer   

        public string MeasurementPointTransducerAddSensor
        {
            // The sensor actions use keys with the SetupViewTransducers prefix although the
            // properties are named MeasurementPointTransducer, so the key, not the property name,
            // identifies the resource entry.
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducersAddSensor"); }
        }

        public string MeasurementPointTransducerAddSensorErrorMessage
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducersAddSensorErrorMessage"); }
        }

        public string MeasurementPointTransducerRemoveSensor
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducersRemoveSensor"); }
        }

        public string MeasurementPointTransducerRemoveSensorErrorMessage
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducersRemoveSensorErrorMessage"); }
        }

        //      UI: Point - Sensor

        public string TransducerLayout
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducerLayout"); }
        }

        //      UI: Point - Pipe

        public string PipeName
        {
            get { return Localizator.GetText(ECategory.General, "ChannelPipe"); }
        }

        public string FluidName
        {
            get { return Localizator.GetText(ECategory.General, "ChannelFluid"); }
        }

        public string CoatName
        {
            // CoatName (UI key SetupViewPipeCoat) and CoatingName (General key ChannelPipeCoating)
            // are different entries in different categories, so they can return different texts.
            get { return Localizator.GetText(ECategory.UI, "SetupViewPipeCoat"); }
        }

        public string CoatingName
        {
            get { return Localizator.GetText(ECategory.General, "ChannelPipeCoating"); }
        }

        public string WallName
        {
            get { return Localizator.GetText(ECategory.General, "ChannelPipeWall"); }
        }

        public string Lining1Name
        {
            // Like the calculation inputs, the General text ChannelPipeLining is a format template
            // whose {0} receives "1"; Lining2Name below fills it with "2". The same string.Format
            // rules hold: no {0} drops the number, a placeholder above {0} throws FormatException.
            get { return string.Format(Localizator.GetText(ECategory.General, "ChannelPipeLining"), "1"); }
        }

        public string Lining2Name
        {
            get { return string.Format(Localizator.GetText(ECategory.General, "ChannelPipeLining"), "2"); }
        }

        public string CoatMaterial
        {
            get { return Localizator.GetText(ECategory.General, "PipeCoatMaterial"); }
        }

        public string CoatThickness
        {
            get { return Localizator.GetText(ECategory.General, "PipeCoatThickness"); }
        }

        //      UI: Point - Sensor Setup

        public string SensorSetup
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewSensorSetup"); }
        }


        //      UI: Point - Fluid

        public string FluidMedium
        {
            get { return Localizator.GetText(ECategory.General, "ChannelFluidMedium"); }
        }

        public string FluidTemperature
        {
            get { return Localizator.GetText(ECategory.General, "PipeFluidTemperature"); }
        }

        public string FluidPressure
        {
            get { return Localizator.GetText(ECategory.General, "PipeFluidPressure"); }
        }

        public string FluidTemperatureAux
        {
            // Temperature and pressure each have a main and an Aux key. These are independent
            // lookups, not one text with a suffix added, so each needs its own resource entry.
            get { return Localizator.GetText(ECategory.General, "PipeFluidTemperatureAux"); }
        }

        public string FluidPressureAux
        {
            get { return Localizator.GetText(ECategory.General, "PipeFluidPressureAux"); }
        }

        public string FluidConcentration
        {
            get { return Localizator.GetText(ECategory.General, "PipeFluidConcentration"); }
        }

        public string FluidWorkingPointParameter
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewFluidWorkingPointParameter"); }
        }

        public string FluidWorkingPointValue
        {
            // Shares the General key CommonValue with the CommonValue property, so the
            // working-point value caption and every other CommonValue caption always read alike.
            get { return Localizator.GetText(ECategory.General, "CommonValue"); }
        }

        //      UI: Point - Transducers

        public string TransducersName
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducers"); }
        }

        public string MeasuringPerformance
        {
            // MeasuringPerformance requests SetupViewTransducers, the same key as TransducersName,
            // so it returns exactly the transducers text.
            get { return Localizator.GetText(ECategory.UI, "SetupViewTransducers"); }
        }

        // UI: Definitions

        public string DefinitionsHeader
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewTreeViewDefinitions"); }
        }

        public string OtherTransducers
        {
            // The plural Other entries come from UI keys, the singular ones below from General
            // keys; each plural and singular pair is two separate lookups in two categories.
            get { return Localizator.GetText(ECategory.UI, "SetupViewOtherTransducers"); }
        }

        public string OtherMaterials
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewOtherMaterials"); }
        }

        public string OtherMedia
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewOtherMedia"); }
        }

        public string OtherTransducer
        {
            get { return Localizator.GetText(ECategory.General, "OtherTransducer"); }
        }

        public string OtherMaterial
        {
            get { return Localizator.GetText(ECategory.General, "OtherMaterial"); }
        }

        public string OtherMedium
        {
            get { return Localizator.GetText(ECategory.General, "OtherMedium"); }
        }

        // UI: Calculate Fallback Values

        public string CalculateFallbackValuesFailedText
        {
            // Text and caption are separate keys for one message about the fallback value
            // calculation failing, so a caller showing that message reads both properties.
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculateFallbackValuesFailedText"); }
        }

        public string CalculateFallbackValuesFailedCaption
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewCalculateFallbackValuesFailedCaption"); }
        }

        // UI: Device Category Headers
        public string DeviceFieldbusAndComm
        {
            // Device category headers come from UI keys whose names differ from the properties,
            // for example DeviceFieldbusAndComm reads SetupViewDeviceFieldbusAndCommunication.
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceFieldbusAndCommunication"); }
        }

        public string DeviceMiscEquipment
        {
            get { return Localizator.GetText(ECategory.UI, "SetupViewDeviceMiscEquipment"); }
        }

        //      LoggerSettingsStorageOptions
        public string LoggerSettingsStorageOptionsIsLogging
        {
            // The logger storage options read General keys named LoggerSettings, without the
            // StorageOptions part that appears in the property names.
            get { return Localizator.GetText(ECategory.General, "LoggerSettingsIsLogging"); }
        }

        public string LoggerSettingsStorageOptionsIsSerialOut
        {
            get { return Localizator.GetText(ECategory.General, "LoggerSettingsIsSerialOut"); }
        }

        //      ConnectionsViewBase


        public string ConnectionsBaudrate
        {
            // The serial connection labels read General keys with the singular prefix Connection,
            // while the properties use the plural Connections.
            get { return Localizator.GetText(ECategory.General, "ConnectionBaudrate"); }
        }

        public string ConnectionsDataBits
        {
            get { return Localizator.GetText(ECategory.General, "ConnectionDataBits"); }
        }

        public string ConnectionsStopBits
        {
            get { return Localizator.GetText(ECategory.General, "ConnectionStopBits"); }
        }

        public string ConnectionsParity
        {
            get { return Localizator.GetText(ECategory.General, "ConnectionParity"); }
        }

        #endregion
    }
}
