/*
 * Turns logic-layer setup objects into display records and choice lists for the setup view. It
 * covers process input and output rows, definition entries for other and user materials, fluids
 * and transducers along with where each is used, the calculation channel names still free, and
 * unit lists. The methods keep no state of their own apart from one shared localization instance,
 * and each returns a new object or list. Material and transducer usage is found by walking every
 * measurement task, its ultrasonic measurement points and their pipe coats or transducers.
 * Total-unit lists depend on the flow unit already selected, so UpdateTransmitterTotalValue
 * rebuilds them whenever that unit changes.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
  public static class TransmitterHelper
  {
    #region Fields

    /// <summary>
    /// Created once when the type initializes; it supplies the category labels for the other
    /// material, other medium and other transducer definitions.
    /// </summary>
    private static readonly TransmitterLocalization s_Localization = new TransmitterLocalization();

    #endregion

    #region Methods

    #region Transmitter connections

    public static ProcessInputData CreateProcessInputData(ILogicProcessInput input)
    {
      var name = input.Name;
      var isActive = input.IsActive.Value;
      var processInputKind = input.ProcessInputKind;
      // The unit label stays empty for any input kind the switch does not handle.
      var gpp = string.Empty;
      var connectedValue = input.ConnectedLinkages.Value;

      switch (input.ProcessInputKind)
      {
        case EProcessInputType.Binary:
          gpp = Localizator.GetGPP(GPP.Bit);
          break;
        case EProcessInputType.Current:
        case EProcessInputType.Voltage:
          // Current and voltage inputs share one interface. If the cast fails even though the kind
          // says current or voltage, the unit label stays empty instead of throwing.
          var currentInput = input as ILogicCurrentVoltageInput;
          if (null != currentInput)
          {
            gpp = Localizator.GetGPP(currentInput.Measure.Value);
          }
          break;
        case EProcessInputType.Temperature:
          var temperatureInput = input as ILogicTemperatureInput;
          if (null != temperatureInput)
          {
            gpp = Localizator.GetGPP(temperatureInput.Measure.Value);
          }
          break;
      }

      return new ProcessInputData(name, isActive, processInputKind, gpp, connectedValue);
    }

    /// <summary>
    /// The output kind and the source item are turned into display text by using the name of the
    /// matching enum member as the lookup key in the text tables.
    /// </summary>
    public static ProcessOutputData CreateProcessOutputData(ILogicProcessOutput output)
    {
      var name = output.Name;
      var isActive = output.IsActive.Value;
      var processOutput = Localizator.GetText(ECategory.Transmitter, System.Enum.GetName(typeof (EProcessOutputType), output.ProcessOutputKind));
      var channelId = output.Source.ChannelId.Value;
      var sourceItem = System.Enum.GetName(typeof (EProcessOutputSourceRid), output.Source.ItemRid.Value);
      var itemName = Localizator.GetText(ECategory.Definition, sourceItem);

      return new ProcessOutputData(name, isActive, processOutput, channelId, itemName);
    }

    #endregion

    #region Definitions

    public static DefinitionData CreateOtherMaterialDefinitionData(ILogicOtherMaterial material, ILogicMeasurementTasks measurementTasks)
    {
      // The shown number is one-based, so a material with Id 0 is displayed with the number 1.
      var name = $"{Localizator.GetText(ECategory.Transmitter, "OtherMaterial")} {material.Id + 1}";
      var usedPoints = new List<string>();
      foreach (var measurementTask in measurementTasks.MeasurementTasks)
      {
        foreach (var measurementPoint in measurementTask.UltraSonicMeasurementPoints)
        {
          foreach (var coat in measurementPoint.PipeAndTransducers.Pipe.Coats)
          {
            // The null check comes first so Category is never read from a missing selection.
            // Materials are matched by reference identity, and coats whose descriptor is marked
            // irrelevant are skipped.
            if (null != coat.Material.SelectedMaterial && coat.Material.SelectedMaterial.Category == EMediumCategory.Other &&
                ReferenceEquals(coat.Material.SelectedMaterial.OtherMaterial, material) && coat.Material.SelectedMaterialDescriptor.IsIrrelevant == false)
            {
              var coatTypeString = GetLocalizedCoatTypeString(coat.Type);
              var channelString = $"{measurementPoint.ChannelId} ({coatTypeString})";
              // One entry is added per matching coat, so a point that uses the material for both
              // wall and lining 1 appears twice, once with each coat label.
              usedPoints.Add(channelString);
            }
          }
        }
      }
      return new DefinitionData(name, s_Localization.OtherMaterial, usedPoints);
    }

    public static DefinitionData CreateUserMaterialDefinitionData(ILogicUserMaterial material, ILogicMeasurementTasks measurementTasks)
    {
      var usedPoints = new List<string>();
      foreach (var measurementTask in measurementTasks.MeasurementTasks)
      {
        foreach (var measurementPoint in measurementTask.UltraSonicMeasurementPoints)
        {
          foreach (var coat in measurementPoint.PipeAndTransducers.Pipe.Coats)
          {
            // User materials are matched by equal descriptor and hash, not by reference, so a coat
            // holding a different instance with the same pair still counts as a use.
            if (null != coat.Material.SelectedMaterial && coat.Material.SelectedMaterial.Category == EMediumCategory.User &&
                coat.Material.SelectedMaterial.DescriptorAndHash.Descriptor == material.DescriptorAndHash.Descriptor &&
                coat.Material.SelectedMaterial.DescriptorAndHash.Hash == material.DescriptorAndHash.Hash &&
                coat.Material.SelectedMaterialDescriptor.IsIrrelevant == false)
            {
              var coatTypeString = GetLocalizedCoatTypeString(coat.Type);
              var channelString = $"{measurementPoint.ChannelId} ({coatTypeString})";
              usedPoints.Add(channelString);
            }
          }
        }
      }
      // The explicit cast throws InvalidCastException if the material does not also implement
      // ILogicUserMedium.
      return new DefinitionData((ILogicUserMedium)material, Localization.UI.UI.SetupViewUserMaterial, usedPoints);
    }

    public static DefinitionData CreateOtherFluidDefinitionData(ILogicOtherFluid fluid)
    {
      var name = $"{Localizator.GetText(ECategory.Transmitter, "OtherMedium")} {fluid.Id + 1}";
      // Fluids carry their own list of measurement points, so there is no walk over the
      // measurement tasks; the usage list is simply the point names.
      var usedPoints = fluid.MeasurementPoints.Select(measurementPoint => measurementPoint.Name).ToList();
      return new DefinitionData(name, s_Localization.OtherMedium, usedPoints);
    }

    public static DefinitionData CreateUserFluidDefinitionData(ILogicUserFluid fluid)
    {
      var usedPoints = fluid.MeasurementPoints.Select(measurementPoint => measurementPoint.Name).ToList();
      return new DefinitionData((ILogicUserMedium)fluid, Localization.UI.UI.SetupViewUserMedium, usedPoints);
    }

    public static DefinitionData CreateTransducerDefinitionData(ILogicOtherTransducer transducer, ILogicMeasurementTasks measurementTasks)
    {
      var name = $"{Localizator.GetText(ECategory.Transmitter, "OtherTransducer")} {transducer.Id + 1}";
      var usedPoints = new List<string>();
      foreach (var measurementTask in measurementTasks.MeasurementTasks)
      {
        foreach (var measurementPoint in measurementTask.UltraSonicMeasurementPoints)
        {
          foreach (var ultraSonicTransducer in measurementPoint.PipeAndTransducers.Transducers)
          {
            // A transducer counts only when the point is set to use an other transducer and has
            // selected this same instance. A selection left over under a different transducer type
            // is ignored. The list holds transducer names, not channel ids.
            if (ultraSonicTransducer.TransducerType.Value == ETransducerSensorToUse.OtherTransducer &&
                ReferenceEquals(ultraSonicTransducer.SelectedOtherTransducer, transducer))
              usedPoints.Add(ultraSonicTransducer.Name);
          }
        }
      }
      return new DefinitionData(name, s_Localization.OtherTransducer, usedPoints);
    }

    /// <summary>
    /// Lining 1 and lining 2 share one text whose placeholder is filled with "1" or "2". Coat types
    /// not listed here get an empty label.
    /// </summary>
    private static string GetLocalizedCoatTypeString(ECoatType type)
    {
      switch (type)
      {
        case ECoatType.Coating:
          return Localizator.GetText(ECategory.Transmitter, "ChannelPipeCoating");
        case ECoatType.Wall:
          return Localizator.GetText(ECategory.Transmitter, "ChannelPipeWall");
        case ECoatType.Lining1:
          return string.Format(Localizator.GetText(ECategory.Transmitter, "ChannelPipeLining"), "1");
        case ECoatType.Lining2:
          return string.Format(Localizator.GetText(ECategory.Transmitter, "ChannelPipeLining"), "2");
      }
      return string.Empty;
    }

    #endregion

    #region Calculation Channels

    /// <summary>
    /// Works by elimination. Start with all configured names, then remove each id used by a
    /// task-level calculation channel and each one attached to a measurement point. Example: names
    /// [A, B, C], a task channel B and a point channel C leave [A]. List.Remove drops only the
    /// first match, so a name listed twice keeps one copy.
    /// </summary>
    public static List<string> GetUnusedCalculationChannelNames(ILogicSetup setup)
    {
      // ToList copies the names so the removals below leave the setup's own collection untouched.
      var result = setup.CalculationChannelsNames.ToList();
      foreach (var measurementTask in setup.MeasurementTasks.MeasurementTasks)
      {
        foreach (var calculationChannel in measurementTask.CalculationChannels)
        {
          result.Remove(calculationChannel.ChannelId);
        }

        foreach (var channelId in from measurementPoint in measurementTask.MeasurementPoints
                                  select measurementPoint.CalculationChannel into calculationChannel
                                  where null != calculationChannel
                                  select calculationChannel.ChannelId)
        {
          result.Remove(channelId);
        }
      }
      return result;
    }

    #endregion

    #region Units

    /// <summary>
    /// Volume flow and norm volume flow share one unit list. Any result kind not listed returns an
    /// empty list rather than null.
    /// </summary>
    public static IList<CommonValue> GetTransmitterUnits(EPrimaryResultId resultId)
    {
      switch (resultId)
      {
        case EPrimaryResultId.FlowVelocity:
          return AddUnits(Units.FlowVelocity.All);
        case EPrimaryResultId.VolumeFlow:
        case EPrimaryResultId.NormVolumeFlow:
          return AddUnits(Units.VolumeFlow.All);
        case EPrimaryResultId.MassFlow:
          return AddUnits(Units.MassFlow.All);
        case EPrimaryResultId.ThermalFlow:
          return AddUnits(Units.HeatFlow.All);
        case EPrimaryResultId.SoundSpeed:
          return AddUnits(Units.SoundSpeed.All);
        default:
          return new List<CommonValue>();
      }
    }

    /// <summary>
    /// The selected flow unit decides how the total units are labelled. Example: if the selected
    /// volume flow unit resolves to a GPPFlowUnit whose TotalUnit has Id 5, the list is built by
    /// AddTotalUnits with 5, so the entry with Id 0 is prefixed with unit 5's label. Result kinds
    /// without totals, such as flow velocity or sound speed, get an empty list.
    /// </summary>
    public static IList<CommonValue> GetTransmitterTotalUnits(EPrimaryResultId resultId, uint selectedTransmitterUnit)
    {
      GPPTotalUnit totalUnit;
      IEnumerable<GPPTotalUnit> totalUnits;

      switch (resultId)
      {
        case EPrimaryResultId.VolumeFlow:
        case EPrimaryResultId.NormVolumeFlow:
          // If the selected flow unit is not a GPPFlowUnit, GetTotalUnitForFlow returns null. Then
          // the list is built with plain labels only.
          totalUnit = GetTotalUnitForFlow(GPP.VolumeFlow, (int)selectedTransmitterUnit);
          totalUnits = Units.VolumeTotal.All;

          // If no total unit list exists, control breaks out of the switch and an empty list is
          // returned.
          if (null != totalUnits)
          {
            return null != totalUnit ? AddTotalUnits(totalUnits, totalUnit.Id) : AddUnits(totalUnits);
          }
          break;
        case EPrimaryResultId.MassFlow:
          totalUnit = GetTotalUnitForFlow(GPP.MassFlow, (int)selectedTransmitterUnit);
          totalUnits = Units.MassTotal.All;

          if (null != totalUnits)
          {
            return null != totalUnit ? AddTotalUnits(totalUnits, totalUnit.Id) : AddUnits(totalUnits);
          }
          break;
        case EPrimaryResultId.ThermalFlow:
          totalUnit = GetTotalUnitForFlow(GPP.HeatFlow, (int)selectedTransmitterUnit);
          totalUnits = Units.HeatTotal.All;

          if (null != totalUnits)
          {
            return null != totalUnit ? AddTotalUnits(totalUnits, totalUnit.Id) : AddUnits(totalUnits);
          }
          break;
      }
      return new List<CommonValue>();
    }

    /// <summary>
    /// Rebuilds the total-unit choices from the given flow unit value and pushes them into the view
    /// model's source values.
    /// </summary>
    public static void UpdateTransmitterTotalValue(EPrimaryResultId resultId, TransmitterValueEnumViewModel<uint> unitTransmitterValue, uint unitValue)
    {
      var transmitterTotalUnits = GetTransmitterTotalUnits(resultId, unitValue);
      unitTransmitterValue.UpdateSourceValues(transmitterTotalUnits);
    }

    private static GPPTotalUnit GetTotalUnitForFlow(GPP gpp, int id)
    {
      // The as-cast yields null when the unit is not a GPPFlowUnit, and the null-conditional
      // passes that null on instead of throwing.
      var flowUnit = Units.GetGPPUnit(gpp, id) as GPPFlowUnit;
      return flowUnit?.TotalUnit;
    }

    private static IList<CommonValue> AddUnits(IEnumerable<IUnit> units)
    {
      var unitValues = new List<CommonValue>();
      foreach (var unit in units)
      {
        // Each unit becomes a pair of its localized label and its Id cast to uint, keeping the
        // units' order.
        unitValues.Add(new CommonValue(Localizator.GetGPPUnit(unit), (uint)unit.Id));
      }
      return unitValues;
    }

    private static IList<CommonValue> AddTotalUnits(IEnumerable<IUnit> units, int replacementUnitValue)
    {
      IList<CommonValue> totalUnitValues = new List<CommonValue>();
      // The units are materialized once because they are enumerated twice: once to find the
      // replacement and once to build the list.
      var unitArray = units as IUnit[] ?? units.ToArray();
      var replacementUnit = unitArray.FirstOrDefault(u => u.Id == replacementUnitValue);
      foreach (var unit in unitArray)
      {
        var localizedUnit = Localizator.GetGPPUnit(unit);
        // Only the entry with Id 0 is relabelled, as the replacement unit's label, a space, then
        // its own label. If replacementUnitValue matches no unit, every label stays unchanged.
        if (unit.Id == 0 && null != replacementUnit)
        {
          localizedUnit = $"{Localizator.GetGPPUnit(replacementUnit)} {Localizator.GetGPPUnit(unit)}";
        }
        totalUnitValues.Add(new CommonValue(localizedUnit, (uint)unit.Id));
      }
      return totalUnitValues;
    }

    #endregion

    #endregion
  }
}
