/*
 * Builds the nodes of the setup tree, with one static factory for each settings area. Each factory
 * wraps a logic object in its panel view model and takes the header and tooltip from the UI.UI and
 * Setup.Setup resource classes. It then returns a SetupTreeViewItem carrying the root model, the
 * logic object, a tag and two fixed group strings. Input and output factories return null when
 * their list is empty, so callers must skip null nodes; library and device-settings factories
 * always return a node.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using System.Collections.Generic;
using System.Windows;

namespace LordeNo.UI.SetupView
{
  using Setup = LordeNo.Localization.Setup;
  using UI = LordeNo.Localization.UI;

  #region TreeViewHelpers

  /// <summary>
  ///   Help class, to generate tree view items.
  /// </summary>
  public static class TreeViewHelpers
  {
    #region Const

    /// <summary>
    /// Node tags; each string equals the name of a UI resource property that is used for a node
    /// header.
    /// </summary>
    private const string BinaryInputsTag = "SetupViewTreeViewBinaryInputs";
    private const string CurrentInputsTag = "SetupViewTreeViewCurrentInputs";
    private const string TemperatureInputsTag = "SetupViewTreeViewTemperatureInputs";
    private const string VoltageInputsTag = "SetupViewTreeViewVoltageInputs";

    private const string BinaryOutputsTag = "SetupViewTreeViewBinaryOutputs";
    private const string CurrentOutputsTag = "SetupViewTreeViewCurrentOutputs";
    private const string FrequencyOutputsTag = "SetupViewTreeViewFrequencyOutputs";
    private const string VoltageOutputsTag = "SetupViewTreeViewVoltageOutputs";

    /// <summary>
    /// Tags for the library and device-settings nodes, named the same way as the input and output
    /// tags.
    /// </summary>
    private const string MaterialsTag = "SetupViewTreeViewMaterials";
    private const string MediaTag = "SetupViewTreeViewMedia";
    private const string TransducersTag = "SetupViewTreeViewTransducers";
    private const string MeasuringTag = "SetupViewTreeViewMeasuring";
    private const string LoggerTag = "SetupViewTreeViewLogger";
    private const string InterfacesTag = "SetupViewTreeViewInterfaces";
    private const string DeviceDisplayTag = "SetupViewTreeViewDeviceDisplay";
    private const string TotalizerTag = "SetupViewTreeViewTotalizer";

    #endregion

    #region Methods

    #region ProcessInputs

    /// <summary>
    ///   Create tree node for binary inputs
    /// </summary>
    public static SetupTreeViewItem CreateBinaryInputsNode(ILogicBinaryInputs binaryInputs, SetupViewModel rootModel)
    {
      // The list is read once, then both checked and handed to the view model, so the panel shows
      // exactly the inputs counted here.
      IList<ILogicBinaryInput> binaryInputList = binaryInputs.BinaryInputs;

      if (binaryInputList.Count == 0)
      { // no panel created without data
        // Callers get null instead of a node: a device with zero binary inputs gets no binary
        // inputs entry in the tree.
        return null;
      }

      BinaryInputsViewModel binaryInputSetup = new BinaryInputsViewModel(binaryInputList);

      // Header and tooltip come from the resource classes, so wording changes belong in the
      // resources rather than in this method.
      string headerText = UI.UI.SetupViewTreeViewBinaryInputs;
      string toolTip = Setup.Setup.ProcessInputsBinaryInputsTreeNodeToolTip;

      // All four input nodes share the ProcessInputs group string; the last argument is
      // SetupInputsOutputs here, as for temperature and voltage inputs.
      SetupTreeViewItem binaryInputsNode =
        new SetupTreeViewItem(rootModel, binaryInputs, headerText, toolTip, BinaryInputsTag, "SetupViewTreeViewProcessInputs", "SetupInputsOutputs")
        {
          ItemViewModel = binaryInputSetup
        };

      return binaryInputsNode;
    }

    /// <summary>
    ///   Create tree node for current inputs
    /// </summary>
    public static SetupTreeViewItem CreateCurrentInputsNode(ILogicCurrentInputs currentInputs, SetupViewModel rootModel)
    {
      IList<ILogicCurrentInput> currentInputList = currentInputs.CurrentInputs;

      if (currentInputList.Count == 0)
      { // no panel created without data
        return null;
      }

      CurrentInputsViewModel currentInputSetup = new CurrentInputsViewModel(currentInputList);

      string headerText = UI.UI.SetupViewTreeViewCurrentInputs;
      string toolTip = Setup.Setup.ProcessInputsCurrentInputsTreeNodeToolTip;

      // Differs from the other input nodes only in its last string, SetupCurrentInput.
      SetupTreeViewItem currentInputsNode =
        new SetupTreeViewItem(rootModel, currentInputs, headerText, toolTip, CurrentInputsTag, "SetupViewTreeViewProcessInputs", "SetupCurrentInput")
        {
          ItemViewModel = currentInputSetup
        };

      return currentInputsNode;
    }

    /// <summary>
    ///   Create tree node for temperature inputs
    /// </summary>
    public static SetupTreeViewItem CreateTemperatureInputsNode(ILogicTemperatureInputs temperatureInputs, SetupViewModel rootModel)
    {
      // Same pattern as binary inputs: null on an empty list, otherwise a node in the
      // ProcessInputs group.
      IList<ILogicTemperatureInput> temperatureInputList = temperatureInputs.TemperatureInputs;

      if (temperatureInputList.Count == 0)
      { // no panel created without data
        return null;
      }

      TemperatureInputsViewModel temperatureInputSetup = new TemperatureInputsViewModel(temperatureInputList);

      string headerText = UI.UI.SetupViewTreeViewTemperatureInputs;
      string toolTip = Setup.Setup.ProcessInputsTemperatureInputsTreeNodeToolTip;

      SetupTreeViewItem temperatureInputsNode =
        new SetupTreeViewItem(rootModel, temperatureInputs, headerText, toolTip, TemperatureInputsTag, "SetupViewTreeViewProcessInputs", "SetupInputsOutputs")
        {
          ItemViewModel = temperatureInputSetup
        };

      return temperatureInputsNode;
    }

    /// <summary>
    ///   Create tree node for voltage inputs
    /// </summary>
    public static SetupTreeViewItem CreateVoltageInputsNode(ILogicVoltageInputs voltageInputs, SetupViewModel rootModel)
    {
      // Items are typed ILogicCurrentVoltageInput rather than an interface used by voltage inputs
      // alone.
      IList<ILogicCurrentVoltageInput> voltageInputList = voltageInputs.VoltageInputs;

      if (voltageInputList.Count == 0)
      { // no panel created without data
        return null;
      }

      VoltageInputsViewModel voltageInputSetup = new VoltageInputsViewModel(voltageInputList);

      string headerText = UI.UI.SetupViewTreeViewVoltageInputs;
      string toolTip = Setup.Setup.ProcessInputsVoltageInputsTreeNodeToolTip;

      SetupTreeViewItem voltageInputsNode =
        new SetupTreeViewItem(rootModel, voltageInputs, headerText, toolTip, VoltageInputsTag, "SetupViewTreeViewProcessInputs", "SetupInputsOutputs")
        {
          ItemViewModel = voltageInputSetup
        };

      return voltageInputsNode;
    }

    #endregion

    #region ProcessOutputs

    /// <summary>
    ///   Create tree node for binary outputs
    /// </summary>
    public static SetupTreeViewItem CreateBinaryOutputsNode(ILogicBinaryOutputs binaryOutputs, EHpiMode hpiMode, SetupViewModel rootModel)
    {
      // Output factories take hpiMode because their panel view models, unlike the input ones, also
      // receive the root model's measurement tasks and the Hpi mode.
      IList<ILogicBinaryOutput> binaryOutputList = binaryOutputs.BinaryOutputs;

      if (binaryOutputList.Count == 0)
      { // no panel created without data
        return null;
      }

      BinaryOutputsViewModel binaryOutputsViewModel = new BinaryOutputsViewModel(binaryOutputList, rootModel.MeasurementTasks, hpiMode);

      string headerText = UI.UI.SetupViewTreeViewBinaryOutputs;
      string toolTip = Setup.Setup.ProcessOutputsBinaryOutputsTreeNodeToolTip;

      SetupTreeViewItem binaryOutputsNode =
        new SetupTreeViewItem(rootModel, binaryOutputs, headerText, toolTip, BinaryOutputsTag, "SetupViewTreeViewProcessOutputs", "SetupInputsOutputs")
        {
          ItemViewModel = binaryOutputsViewModel
        };

      return binaryOutputsNode;
    }

    /// <summary>
    ///   Create tree node for multi functional outputs
    /// </summary>
    public static SetupTreeViewItem CreateMultiFunctionalOutputsNode(ILogicMultiFunctionalOutputs multiFunctionalOutputs, EHpiMode hpiMode, SetupViewModel rootModel)
    {
      // Built like the binary outputs node, from the MultiFunctionalOutputs list and with the
      // ProcessOutputs group string.
      IList<ILogicMultiFunctionalOutput> multiFunctionalOutputList = multiFunctionalOutputs.MultiFunctionalOutputs;

      if (multiFunctionalOutputList.Count == 0)
      { // no panel created without data
        return null;
      }

      MultiFunctionalOutputsViewModel multiFunctionalOutputsViewModel =
        new MultiFunctionalOutputsViewModel(multiFunctionalOutputList, rootModel.MeasurementTasks, hpiMode);

      string headerText = UI.UI.SetupViewTreeViewMultiFunctionalOutputs;
      string toolTip = Setup.Setup.ProcessOutputsMultifunctionalOutputsTreeNodeToolTip;

      SetupTreeViewItem multiFunctionalOutputsNode =
        new SetupTreeViewItem(rootModel, multiFunctionalOutputs, headerText, toolTip, BinaryOutputsTag, "SetupViewTreeViewProcessOutputs", "SetupInputsOutputs")
        {
          ItemViewModel = multiFunctionalOutputsViewModel
        };

      return multiFunctionalOutputsNode;
    }

    /// <summary>
    ///   Create tree node for current outputs
    /// </summary>
    public static SetupTreeViewItem CreateCurrentOutputsNode(ILogicCurrentOutputs currentOutputs, EHpiMode hpiMode, SetupViewModel rootModel)
    {
      // Only the count is read here; unlike the other output factories, this one passes the whole
      // container to its view model instead of the list.
      if (currentOutputs.CurrentOutputs.Count == 0)
      { // no panel created without data
        return null;
      }

      CurrentOutputsViewModel currentOutputsViewModel = new CurrentOutputsViewModel(currentOutputs, rootModel.MeasurementTasks, hpiMode);

      string headerText = UI.UI.SetupViewTreeViewCurrentOutputs;
      string toolTip = Setup.Setup.ProcessOutputsCurrentOutputsTreeNodeToolTip;

      SetupTreeViewItem currentOutputsNode =
        new SetupTreeViewItem(rootModel, currentOutputs, headerText, toolTip, CurrentOutputsTag, "SetupViewTreeViewProcessOutputs", "SetupInputsOutputs")
        {
          ItemViewModel = currentOutputsViewModel
        };

      return currentOutputsNode;
    }

    /// <summary>
    ///   Create tree node for frequency outputs
    /// </summary>
    public static SetupTreeViewItem CreateFrequencyOutputsNode(ILogicFrequencyOutputs frequencyOutputs, EHpiMode hpiMode, SetupViewModel rootModel)
    {
      // Frequency and voltage outputs share the ILogicCurrVoltFreqOutput item type but come from
      // separate lists and get separate tags.
      IList<ILogicCurrVoltFreqOutput> frequencyOutputList = frequencyOutputs.FrequencyOutputs;

      if (frequencyOutputList.Count == 0)
      { // no panel created without data
        return null;
      }

      FrequencyOutputsViewModel frequencyOutputsViewModel = new FrequencyOutputsViewModel(frequencyOutputList, rootModel.MeasurementTasks, hpiMode);

      string headerText = UI.UI.SetupViewTreeViewFrequencyOutputs;
      string toolTip = Setup.Setup.ProcessOutputsFrequencyOutputsTreeNodeToolTip;

      SetupTreeViewItem frequencyOutputsNode =
        new SetupTreeViewItem(rootModel, frequencyOutputs, headerText, toolTip, FrequencyOutputsTag, "SetupViewTreeViewProcessOutputs", "SetupInputsOutputs")
        {
          ItemViewModel = frequencyOutputsViewModel
        };

      return frequencyOutputsNode;
    }

    /// <summary>
    ///   Create tree node for voltage outputs
    /// </summary>
    public static SetupTreeViewItem CreateVoltageOutputsNode(ILogicVoltageOutputs voltageOutputs, EHpiMode hpiMode, SetupViewModel rootModel)
    {
      // Same flow as frequency outputs: null on an empty list, otherwise a ProcessOutputs node
      // whose panel also gets the measurement tasks and hpiMode.
      IList<ILogicCurrVoltFreqOutput> voltageOutputList = voltageOutputs.VoltageOutputs;

      if (voltageOutputList.Count == 0)
      { // no panel created without data
        return null;
      }

      VoltageOutputsViewModel voltageOutputsViewModel = new VoltageOutputsViewModel(voltageOutputList, rootModel.MeasurementTasks, hpiMode);

      string headerText = UI.UI.SetupViewTreeViewVoltageOutputs;
      string toolTip = Setup.Setup.ProcessOutputsVoltageOutputsTreeNodeToolTip;

      SetupTreeViewItem voltageOutputsNode =
        new SetupTreeViewItem(rootModel, voltageOutputs, headerText, toolTip, VoltageOutputsTag, "SetupViewTreeViewProcessOutputs", "SetupInputsOutputs")
        {
          ItemViewModel = voltageOutputsViewModel
        };

      return voltageOutputsNode;
    }

    #endregion

    #region Libraries

    /// <summary>
    ///   Create tree node for materials
    /// </summary>
    public static SetupTreeViewItem CreateMaterialsNode(IMaterialDefinitions materialDefinitions, ILogicMeasurementTasks tasks, SetupViewModel rootModel)
    {
      // Library factories skip the empty check, so a node is returned even when no definitions
      // exist; the materials panel also receives the measurement tasks and the root's read-only
      // flag.
      OtherMaterialsViewModel otherMaterials = new OtherMaterialsViewModel(materialDefinitions, tasks, rootModel.IsSetupReadonly);

      string headerText = UI.UI.SetupViewTreeViewMaterials;
      string toolTip = Setup.Setup.MaterialsTreeNodeToolTip;

      SetupTreeViewItem materialsNode =
        new SetupTreeViewItem(rootModel, materialDefinitions, headerText, toolTip, MaterialsTag, "SetupViewTreeViewDefinitions", "SetupLibraries")
        {
          ItemViewModel = otherMaterials
        };

      return materialsNode;
    }

    /// <summary>
    ///   Create tree node for media / fluids
    /// </summary>
    public static SetupTreeViewItem CreateMediaNode(IFluidDefinitions fluidDefinitions, SetupViewModel rootModel)
    {
      // Besides the read-only flag, the fluids panel receives the device serial number from the
      // root model.
      OtherFluidsViewModel otherFluids = new OtherFluidsViewModel(fluidDefinitions, rootModel.IsSetupReadonly, rootModel.DeviceSerialNumber);

      string headerText = UI.UI.SetupViewTreeViewMedia;
      string toolTip = Setup.Setup.FluidsTreeNodeToolTip;

      SetupTreeViewItem fluidsNode =
        new SetupTreeViewItem(rootModel, fluidDefinitions, headerText, toolTip, MediaTag, "SetupViewTreeViewDefinitions", "SetupLibraries")
        {
          ItemViewModel = otherFluids
        };

      return fluidsNode;
    }

    /// <summary>
    ///   Create tree node for transducers
    /// </summary>
    public static SetupTreeViewItem CreateTransducersNode(ITransducerDefinitions transducerDefinitions, ILogicMeasurementTasks tasks, SetupViewModel rootModel)
    {
      // Only the OtherTransducers list goes to the panel, together with the measurement tasks; no
      // read-only flag is passed.
      IList<ILogicOtherTransducer> transducers = transducerDefinitions.OtherTransducers;

      OtherTransducersViewModel otherTransducers = new OtherTransducersViewModel(transducers, tasks);

      string headerText = UI.UI.SetupViewTreeViewTransducers;
      string toolTip = Setup.Setup.TransducersTreeNodeToolTip;

      SetupTreeViewItem transducersNode =
        new SetupTreeViewItem(rootModel, transducerDefinitions, headerText, toolTip, TransducersTag, "SetupViewTreeViewDefinitions", "SetupLibraries")
        {
          ItemViewModel = otherTransducers
        };

      return transducersNode;
    }

    #endregion

    #region DeviceSettings

    /// <summary>
    ///   Create tree node for measuring settings
    /// </summary>
    public static SetupTreeViewItem CreateMeasuringSettingsNode(ILogicMeasureSettings measureSettings, SetupViewModel rootModel)
    {
      // Device-settings factories always return a node and share SetupDeviceSettings as their last
      // string.
      MeasuringTabViewModel setupMeasuringSettings = new MeasuringTabViewModel(measureSettings);

      string headerText = UI.UI.SetupViewTreeViewMeasuring;
      string toolTip = Setup.Setup.MeasurementTreeNodeToolTip;

      SetupTreeViewItem measuringSettingsNode =
        new SetupTreeViewItem(rootModel, measureSettings, headerText, toolTip, MeasuringTag, "SetupViewTreeViewDeviceSettings", "SetupDeviceSettings")
        {
          ItemViewModel = setupMeasuringSettings
        };

      return measuringSettingsNode;
    }

    /// <summary>
    ///   Create tree node for logger settings
    /// </summary>
    public static SetupTreeViewItem CreateLoggerSettingsNode(ILogicLoggerSettings loggerSettings, SetupViewModel rootModel)
    {
      // The logger panel is the only device-settings view model here that receives the root model
      // itself.
      LoggerTabViewModel setupLoggerSettings = new LoggerTabViewModel(loggerSettings, rootModel);

      string headerText = UI.UI.SetupViewTreeViewLogger;
      string toolTip = Setup.Setup.DataLoggerTreeNodeToolTip;

      SetupTreeViewItem loggerSettingsNode =
        new SetupTreeViewItem(rootModel, loggerSettings, headerText, toolTip, LoggerTag, "SetupViewTreeViewDeviceSettings", "SetupDeviceSettings")
        {
          ItemViewModel = setupLoggerSettings
        };

      return loggerSettingsNode;
    }

    /// <summary>
    ///   Create tree node for interface settings
    /// </summary>
    public static SetupTreeViewItem CreateInterfaceSettingsNode(ILogicDeviceConnections deviceConnections, SetupViewModel rootModel)
    {
      // The device connections object serves both as the panel's source and as the node's logic
      // object.
      InterfaceSettingsTabViewModel interfaceSettings = new InterfaceSettingsTabViewModel(deviceConnections);

      string headerText = UI.UI.SetupViewTreeViewInterfaces;
      string toolTip = Setup.Setup.InterfacesTreeNodeToolTip;

      SetupTreeViewItem deviceSettingsNode =
        new SetupTreeViewItem(rootModel, deviceConnections, headerText, toolTip, InterfacesTag, "SetupViewTreeViewDeviceSettings", "SetupDeviceSettings")
        {
          ItemViewModel = interfaceSettings
        };

      return deviceSettingsNode;
    }

    /// <summary>
    ///   Create tree node for display settings
    /// </summary>
    public static SetupTreeViewItem CreateDisplaySettingsNode(ILogicDeviceDisplay deviceDisplay, SetupViewModel rootModel)
    {
      // Built in the same way as the interfaces node, using the device display object as both
      // panel source and node logic object.
      DeviceDisplayTabViewModel displaySettings = new DeviceDisplayTabViewModel(deviceDisplay);

      string headerText = UI.UI.SetupViewTreeViewDeviceDisplay;
      string toolTip = Setup.Setup.DeviceDisplayTreeNodeToolTip;

      SetupTreeViewItem deviceDisplayNode =
        new SetupTreeViewItem(rootModel, deviceDisplay, headerText, toolTip, DeviceDisplayTag, "SetupViewTreeViewDeviceSettings", "SetupDeviceSettings")
        {
          ItemViewModel = displaySettings
        };

      return deviceDisplayNode;
    }

    /// <summary>
    ///   Create tree node for totalizer settings
    /// </summary>
    public static SetupTreeViewItem CreateTotalizerSettingsNode(ILogicTotalizer totalizerSettings, SetupViewModel rootModel)
    {
      TotalizerTabViewModel setupTotalizerSettings = new TotalizerTabViewModel(totalizerSettings);

      string headerText = UI.UI.SetupViewTreeViewTotalizer;
      string toolTip = Setup.Setup.TotalizerTreeNodeToolTip;

      // Uses its own group string, SetupViewTreeViewTotalizerSettings, where the other
      // device-settings nodes use SetupViewTreeViewDeviceSettings.
      SetupTreeViewItem totalizerSettingsNode =
        new SetupTreeViewItem(rootModel, totalizerSettings, headerText, toolTip, TotalizerTag, "SetupViewTreeViewTotalizerSettings", "SetupDeviceSettings")
        {
          ItemViewModel = setupTotalizerSettings
        };

      return totalizerSettingsNode;
    }

    #endregion

    #endregion
  }

  #endregion
}
