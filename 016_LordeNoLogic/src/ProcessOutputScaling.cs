/*
 * Exposes the scaling settings of one process output as transmitter values: source range, output
 * range, error value, pulses per unit, absolute flag, error mode and combi mode. Each value's
 * getter and setter reads and writes the wrapped IProcessOutput. Output values are stored there as
 * percentages of the device pin's NominalEnd and converted on every access. AddRules ties
 * relevance and validation of these values to the owning container's output kind, its source and
 * the active flag. Units and bounds are looked up again from the source rid each time they are
 * needed. UpdateMeasurementTasks rebuilds the rules that refresh source units when a fluid's
 * analytic units change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Common;

namespace LordeNo.Logic
{
  /// <summary>
  /// Child container holding the scaling values of a process output; the owning container is also
  /// read as an ILogicProcessOutput for output kind and source data.
  /// </summary>
  public class ProcessOutputScaling : TransmitterItemContainerBase, IProcessOutputScaling
  {
    private readonly TransmitterUnitSelector m_UnitSelector;
    private readonly TransmitterValue<bool> m_IsActive;

    private readonly IProcessOutput m_ProcessOutput;
    private readonly ILogicProcessOutput m_LogicOutput;
    private readonly TransmitterValue<bool> m_TakeAbsoluteValue;
    private readonly TransmitterValue m_SourceMin;
    private readonly TransmitterValue m_SourceMax;
    private readonly TransmitterValue m_PulsesPerUnit;
    private readonly TransmitterValue m_OutputMin;
    private readonly TransmitterValue m_OutputMax;
    private readonly TransmitterValue m_OutputError;
    private readonly TransmitterValue<EErrorModeType> m_ErrorMode;
    /// <summary>
    /// Supplies min/max bounds per GPP id for the source and pulses values.
    /// </summary>
    private readonly IBoundProvider m_BoundProvider = new BoundProvider();

    private readonly TransmitterValue<KombiMode> m_CombiMode; 

    internal ProcessOutputScaling(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, TransmitterUnitSelector unitSelector, TransmitterValue<bool> isActive, IProcessOutput processOutput)
      : base(container, nameLocalizationInfo, true)
    {
      // Kept to read ProcessOutputKind and the Source items, which drive the rules, units and
      // bounds below.
      m_LogicOutput = container as ILogicProcessOutput;
      m_ProcessOutput = processOutput;

      m_UnitSelector = unitSelector;
      m_IsActive = isActive;

      m_TakeAbsoluteValue = new TransmitterValue<bool>(this, Localization.ProcessOutputScalingTakeAbsoluteValue, processOutput.IsAbsOfSource);
      m_ErrorMode = new TransmitterValue<EErrorModeType>(this, Localization.ProcessOutputScalingErrorMode, processOutput.ErrorMode);

      // The difference flag is computed once here from the current source rid.
      // UpdateUnitsDependsOnSource refreshes it later when the source rid or category changes.
      var hasSourceDifferenceMinMaxValue = IsDifferenceValue();
      // SourceMin writes straight through to ScalingSourceFrom, while SourceMax goes through
      // SetSourceMax, which can refuse the write.
      m_SourceMin = new TransmitterValue(this, Localization.ProcessOutputScalingSourceMin, () => processOutput.ScalingSourceFrom.Value, v => { processOutput.ScalingSourceFrom.Value = v; }, GetSourceUnit, GetMinMaxBoundsFromGPP, hasSourceDifferenceMinMaxValue);
      m_SourceMax = new TransmitterValue(this, Localization.ProcessOutputScalingSourceMax, () => processOutput.ScalingSourceTo.Value, SetSourceMax, GetSourceUnit, GetMinMaxBoundsFromGPP, hasSourceDifferenceMinMaxValue);

      // The output values are not stored in physical units; the getter and setter convert to and
      // from a percentage of DevicePin.NominalEnd.
      m_OutputMin = new TransmitterValue(this, Localization.ProcessOutputScalingOutputMin, GetOutputMin, SetOutputMin, GetOutputUnit, m_ProcessOutput.ScalingPhysicalFromPer);
      m_OutputMax = new TransmitterValue(this, Localization.ProcessOutputScalingOutputMax, GetOutputMax, SetOutputMax, GetOutputUnit, m_ProcessOutput.ScalingPhysicalToPer);
      m_OutputError = new TransmitterValue(this, Localization.ProcessOutputScalingOutputError, GetOutputErrorDependsOnErrorMode, SetOutputErrorDependsOnErrorMode, GetOutputUnit, m_ProcessOutput.ScalingPhysicalErrorPer);

      // Pulses per unit has no storage of its own: it is derived from OutputMax and
      // ScalingSourceTo and written back through ScalingSourceTo.
      m_PulsesPerUnit = new TransmitterValue(this, Localization.FrequencyOutputPulsesPerUnit, GetPulsesPerUnit, SetPulsesPerUnit, GetPulsesUnit, GetPulsesMinMaxBoundsFromGPP);
      m_CombiMode = new TransmitterValue<KombiMode>(this, Localization.MpoKombiOutout, m_ProcessOutput.KombiMode);

      AddItem(m_TakeAbsoluteValue);
      AddItem(m_SourceMin);
      AddItem(m_SourceMax);
      AddItem(m_PulsesPerUnit);
      AddItem(m_OutputMin);
      AddItem(m_OutputMax);
      AddItem(m_OutputError);
      AddItem(m_ErrorMode);
      AddItem(m_CombiMode);
    }

    public ITransmitterValue<bool> TakeAbsoluteSourceValue { get { return m_TakeAbsoluteValue; } }
    public ITransmitterValue SourceMin { get { return m_SourceMin; } }
    public ITransmitterValue SourceMax { get { return m_SourceMax; } }
    public ITransmitterValue OutputMin { get { return m_OutputMin; } }
    public ITransmitterValue OutputMax { get { return m_OutputMax; } }
    public ITransmitterValue<KombiMode> CombiMode { get { return m_CombiMode; } }
    public ITransmitterValue OutputError { get { return m_OutputError; } }
    public ITransmitterValue PulsesPerUnit { get { return m_PulsesPerUnit; } }
    public ITransmitterValue<EErrorModeType> ErrorMode { get { return m_ErrorMode; } }

    /// <summary>
    /// True, making OutputMax irrelevant, for a clamp-on output, for an inactive output, for a
    /// frequency output whose relevant take status equals OutputSourceTakeValue, or for an
    /// analytics source while PulsesPerUnit is irrelevant.
    /// </summary>
    private bool MaxIrrelevantCondition()
    {
      var clampOn = m_LogicOutput.ProcessOutputKind == EProcessOutputType.ClampOn;
      var freq = m_LogicOutput.ProcessOutputKind == EProcessOutputType.Frequency;
      var takeAsTotalizer = m_LogicOutput.Source.TakeStatus.Value == EProcessOutputSourceTakeStatus.OutputSourceTakeValue;
      var takeStatusRelevant = !m_LogicOutput.Source.TakeStatus.IsIrrelevant;
      var sourceCategory = m_LogicOutput.Source.SourceCategory.Value == ESourceCategory.Analytics;
      var process = !m_IsActive.Value;


      if (clampOn || process ||
          (freq && takeStatusRelevant && takeAsTotalizer) ||
          (sourceCategory && PulsesPerUnit.IsIrrelevant))
        return true;

      return false;
    }
    /// <summary>
    /// Clamp-on or inactive always hides OutputMin. For a frequency output it is hidden when the
    /// take status equals OutputSourceTakeValue or combi mode is relevant; unlike the max
    /// condition, the relevance of the take status is not checked here.
    /// </summary>
    private bool MinIrrelevantCondition()
    {
      var clampOn = m_LogicOutput.ProcessOutputKind == EProcessOutputType.ClampOn;
      var freq = m_LogicOutput.ProcessOutputKind == EProcessOutputType.Frequency;
      var takeAsTotalizer = m_LogicOutput.Source.TakeStatus.Value == EProcessOutputSourceTakeStatus.OutputSourceTakeValue;
      var combiModeRelevant = !CombiMode.IsIrrelevant;
      var process = !m_IsActive.Value;

      if (clampOn || process)
        return true;

      if (freq)
      {
        return takeAsTotalizer || combiModeRelevant;
      }

      return false;
    }
    /// <summary>
    /// Watch lists make the condition functions re-evaluate when those items change. The own rules
    /// are added before the base class rules.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1119:StatementMustNotUseUnnecessaryParenthesis", Justification = "Reviewed. Suppression is OK here.")]
    public override void AddRules()
    {
      Rule.IfConstantlyTrue(MaxIrrelevantCondition).And.Watch(m_IsActive).And.Watch(m_LogicOutput.Source.TakeStatus).And.Watch(PulsesPerUnit).And.Watch(m_LogicOutput.Source.SourceCategory).
        SetIrrelevant(OutputMax);

      Rule.IfConstantlyTrue(MinIrrelevantCondition).And.Watch(m_IsActive).And.Watch(m_LogicOutput.Source.TakeStatus).And.Watch(CombiMode).
        SetIrrelevant(OutputMin);
        

      // ErrorMode, SourceMin and SourceMax become relevant only for an active output whose
      // relevant take status equals OutputSourceTakeValue.
      Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(m_LogicOutput.Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeValue).
        SetRelevant(ErrorMode);

      // OutputError needs the same conditions, plus ErrorMode set to ErrorOutput.
      Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(ErrorMode, EErrorModeType.ErrorOutput).And.IfRelevantAndEquals(m_LogicOutput.Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeValue).
        SetRelevant(OutputError);

      Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(m_LogicOutput.Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeValue).
        SetRelevant(SourceMin);

      Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(m_LogicOutput.Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeValue).
        SetRelevant(SourceMax);

      // The absolute-value option is offered only when SourceMin's bounds allow negative values,
      // for example MinValue -100.
      Rule.IfRelevantAndTrue(m_IsActive).And.IfRelevantAndEquals(m_LogicOutput.Source.TakeStatus, EProcessOutputSourceTakeStatus.OutputSourceTakeValue).And.IfRelevantAndTrue(SourceMin, src => src.HasMinMaxValues && src.MinValue < 0).
        SetRelevant(TakeAbsoluteSourceValue);

      // change units globally
      Rule.IfRelevantAndChanges(m_LogicOutput.Source.ItemRid).And.IfRelevantAndChanges(m_LogicOutput.Source.SourceCategory).
        Do(m_SourceMin, UpdateUnitsDependsOnSource);

      // When the source rid or category changes, each source-unit value gets its difference flag
      // and units refreshed.
      Rule.IfRelevantAndChanges(m_LogicOutput.Source.ItemRid).And.IfRelevantAndChanges(m_LogicOutput.Source.SourceCategory).
        Do(m_SourceMax, UpdateUnitsDependsOnSource);

      Rule.IfRelevantAndChanges(m_LogicOutput.Source.ItemRid).And.IfRelevantAndChanges(m_LogicOutput.Source.SourceCategory).
        Do(m_PulsesPerUnit, UpdateUnitsDependsOnSource);

      // Flags both outputs when max is not above min; for example, min 20 and max 20 is an error.
      Rule.IfRelevantAndChanges(OutputMax).And.IfRelevantAndTrue(OutputMin, () => OutputMax.Value <= OutputMin.Value).
        SetError(() => string.Format(UI.SetupViewToolTipErrorMinMaxRule, OutputMin.LocalizedName, OutputMax.LocalizedName), OutputMax, OutputMin);
      // The error value must lie outside the output range: with min 4 and max 20, an error value
      // of 10 is flagged and 3.6 is not.
      Rule.IfRelevantAndChanges(OutputMax).And.IfRelevantAndChanges(OutputMin).And.IfRelevantAndTrue(OutputError, () => OutputError.Value <= OutputMax.Value && OutputError.Value >= OutputMin.Value).
        SetError(() => string.Format(UI.SetupViewToolTipErrorErrorValueRule, OutputError.LocalizedName, OutputMin.LocalizedName, OutputMax.LocalizedName), OutputError);

      base.AddRules();
    }

    /// <summary>
    /// The difference flag is refreshed before the units, because the new source rid may differ
    /// from the old one in being a difference rid.
    /// </summary>
    private void UpdateUnitsDependsOnSource(TransmitterValue sm)
    {
      sm.IsDifferenceValue = IsDifferenceValue();
      sm.UpdateUnits();
    }

    /// <summary>
    /// The rid's enum name, obtained through ToString, is what ColConversions checks.
    /// </summary>
    private bool IsDifferenceValue()
    {
      var currValue = m_LogicOutput.Source.ItemRid.Value;
      var res = Definitions.ColConversions.IsDifferenceRid(currValue.ToString());
      return res;
    }
    /// <summary>
    /// Difference sources use the bounds of GPP.Undef instead of those of their mapped GPP.
    /// </summary>
    private IMinMaxContainer<double> GetMinMaxBoundsFromGPP()
    {
      // The source rid's enum name is mapped to a GPP id, and a difference rid falls back to
      // GPP.Undef.
      var source = m_LogicOutput.Source;

      var currValue = source.ItemRid.Value;
      var name = Enum.GetName(typeof(EProcessOutputSourceRid), currValue);
      var gpp = LordeNo.Definitions.ColConversions.GetGPPIdFromRID(name);
      var difference = LordeNo.Definitions.ColConversions.IsDifferenceRid(name);
     
      return m_BoundProvider.GetBounds(difference? GPP.Undef : gpp);
    }
    /// <summary>
    /// Same lookup as GetMinMaxBoundsFromGPP, but the bounds are passed through
    /// ForOffsets&lt;double&gt;() before being returned.
    /// </summary>
    private IMinMaxContainer<double> GetPulsesMinMaxBoundsFromGPP()
    {
      var source = m_LogicOutput.Source;

      var currValue = source.ItemRid.Value;
      var name = Enum.GetName(typeof(EProcessOutputSourceRid), currValue);
      var gpp = LordeNo.Definitions.ColConversions.GetGPPIdFromRID(name);
      var difference = LordeNo.Definitions.ColConversions.IsDifferenceRid(name);

      return m_BoundProvider.GetBounds(difference ? GPP.Undef : gpp).ForOffsets<double>();
    }
    /// <summary>
    /// Non-analytics sources get their unit from the GPP id and channel. Only the Analytics rid
    /// uses the analytics unit lookup.
    /// </summary>
    private IUnit GetSourceUnit()
    {
      var source = m_LogicOutput.Source;

      var gpp = LordeNo.Definitions.ColConversions.GetGPPIdFromRID(Enum.GetName(typeof(EProcessOutputSourceRid), source.ItemRid.Value));

      if (source.ItemRid.Value != EProcessOutputSourceRid.Analytics)
        return m_UnitSelector.GetUnit(gpp, source.ChannelId.Value);

      var channelId = m_LogicOutput.Source.ChannelId.Value;

      var currUnit = m_UnitSelector.GetAnalyticsUnit(gpp, channelId);
      
      return currUnit;
    }
    private IUnit GetOutputUnit()
    {
      return Helpers.GetDefaultGppUnitForProcessOutputType(m_LogicOutput.ProcessOutputKind);
    }
    /// <summary>
    /// A non-null source unit that is not a GPPTotalUnit yields a unitless factor-1 unit. A total
    /// unit uses its unscaled unit, inverts that unit's factor and prefixes "/" to its localized
    /// abbreviation; an unscaled factor of 0.001 gives factor 1000. A null source unit gives "/"
    /// with factor 1.
    /// </summary>
    private IUnit GetPulsesUnit()
    {      
      IUnit sourceUnit = null;
      var src = GetSourceUnit();
      if(src != null)
      {
        var gppTotalUnit = src as GPPTotalUnit;
        if(gppTotalUnit == null)
          return new GPPUnit(string.Empty, 1, 0, 0);
        sourceUnit = gppTotalUnit.UnscaledUnit;
      }
      
      var unitFactor = sourceUnit == null ? 1 : (1 / ((GPPUnit) sourceUnit).Factor);
      var unitAbbrev = sourceUnit == null ? string.Empty : Localizator.GetGPPUnit(sourceUnit);
      unitAbbrev = string.Format("/{0}", unitAbbrev);

      return new GPPUnit(unitAbbrev, unitFactor, 0, 1);
    }
    /// <summary>
    /// Frequency outputs with an analytics source ignore writes, leaving ScalingSourceTo unchanged.
    /// </summary>
    private void SetSourceMax(double value)
    {
      // In AsDensity mode SourceScaleMax must remain always zero
      if (m_LogicOutput.ProcessOutputKind == EProcessOutputType.Frequency && ESourceCategory.Analytics == m_LogicOutput.Source.SourceCategory.Value)
        return;
      m_ProcessOutput.ScalingSourceTo.Value = value;
    }
    /// <summary>
    /// Converts the stored percentage into physical units: NominalEnd 20 and 20 percent give 4. The
    /// setter below does the reverse, turning 4 back into 4 * 100 / 20 = 20 percent.
    /// </summary>
    private double GetOutputMin()
    {
      return m_ProcessOutput.DevicePin.NominalEnd * m_ProcessOutput.ScalingPhysicalFromPer.Value / 100;
    }
    private void SetOutputMin(double value)
    {
      m_ProcessOutput.ScalingPhysicalFromPer.Value = value * 100 / m_ProcessOutput.DevicePin.NominalEnd;
    }
    private double GetOutputMax()
    {
      return m_ProcessOutput.DevicePin.NominalEnd * m_ProcessOutput.ScalingPhysicalToPer.Value / 100;
    }
    private void SetOutputMax(double value)
    {
      m_ProcessOutput.ScalingPhysicalToPer.Value = value * 100 / m_ProcessOutput.DevicePin.NominalEnd;
    }
    /// <summary>
    /// Uses the same percent-to-physical conversion as the output min and max.
    /// </summary>
    private double GetOutputErrorDependsOnErrorMode()
    {
      return m_ProcessOutput.DevicePin.NominalEnd * m_ProcessOutput.ScalingPhysicalErrorPer.Value / 100;
    }
    /// <summary>
    /// Outside ErrorOutput mode the write is dropped, so the stored error percentage is kept.
    /// </summary>
    private void SetOutputErrorDependsOnErrorMode(double value)
    {
      // if ErrorMode is SwitchOff it may break some constraints. Setter should be empty 
      if (m_ErrorMode.Value != EErrorModeType.ErrorOutput)
        return;
      m_ProcessOutput.ScalingPhysicalErrorPer.Value = value * 100 / m_ProcessOutput.DevicePin.NominalEnd;
    }
    /// <summary>
    /// With OutputMax 10 and ScalingSourceTo 100, this gives 10 * 1000 / 100 = 100 pulses per unit.
    /// </summary>
    private double GetPulsesPerUnit()
    {
      return m_OutputMax.Value * 1000 / m_ProcessOutput.ScalingSourceTo.Value;
    }
    /// <summary>
    /// Only frequency outputs with an analytics source store anything. The value is inverted into
    /// ScalingSourceTo, so OutputMax 10 and value 100 store 100. A value of zero, within
    /// double.Epsilon, stores zero instead of dividing. In all other modes the write is dropped,
    /// and the value keeps following ScalingSourceTo.
    /// </summary>
    private void SetPulsesPerUnit(double value)
    {
      // In AsDensity mode SourceScaleTo must remain always zero
      if (m_LogicOutput.ProcessOutputKind == EProcessOutputType.Frequency && ESourceCategory.Analytics == m_LogicOutput.Source.SourceCategory.Value)
      {
        if (Math.Abs(value) < double.Epsilon)
          m_ProcessOutput.ScalingSourceTo.Value = 0;
        else
          m_ProcessOutput.ScalingSourceTo.Value = m_OutputMax.Value * 1000 / value;
      }
    }

    #region Update Measurement Task
    /// <summary>
    /// Tracks the rules created per measurement point so that the next update can remove them.
    /// </summary>
    private readonly List<IRule> m_AnalyticChangeRules = new List<IRule>();
    public void UpdateMeasurementTasks(MeasurementTasksCollection measurementTasks)
    {
      UpdateAnalyticChangeRules(measurementTasks);
    }
    /// <summary>
    /// Previous rules are removed first, so repeated calls do not pile up duplicate rules. One rule
    /// is then added for each measurement point of every task. It refreshes the units of both
    /// source values when any watched analytic unit or result of the selected fluid changes,
    /// provided both source values are relevant.
    /// </summary>
    private void UpdateAnalyticChangeRules(MeasurementTasksCollection measurementTasks)
    {
      foreach (var r in m_AnalyticChangeRules)
      {
        Rule.RemoveRule(r);
      }
      m_AnalyticChangeRules.Clear();

      foreach (var mp in measurementTasks.MeasurementTasks.SelectMany(mt => mt.MeasurementPoints))
      {
        m_AnalyticChangeRules.Add(Rule.IfRelevant(m_SourceMin).And.IfRelevant(m_SourceMax).And.Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult).And.Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsConcentrationUnit).And.
                                    Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMassUnit).And.Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMolUnit).And.Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsFractionVolumeUnit).And.
                                    Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit).And.Watch(mp.MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit).
                                    Do(m_SourceMin, m_SourceMax, (it1, it2) => { it1.UpdateUnits(); it2.UpdateUnits(); }));
      }
    }
    #endregion
  }
}
