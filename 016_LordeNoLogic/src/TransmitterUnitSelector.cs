using System;
using System.Collections.Generic;
using System.Linq;
using GardeVik.Tools.TraceLog;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Logic.Common;


namespace LordeNo.Logic
{
  /// <summary>
  /// Class supporting the unit selection for the transmitter.
  /// As the transmitter has to provide generic value we provide the unit used as root for the
  /// unit selection.
  /// E.g. length unit is used for computing flow unit by taking time "s" as factor.
  /// </summary>
  public class TransmitterUnitSelector : ITransmitterUnitSelector
  {
    // Logger for this class
    private static readonly Source s_Log = new Source("LordeNo.Logic.TransmitterUnitSelector");

    /// <summary>
    /// Stays null until SetGlobalUnits is called; GetGlobalUnitId then returns uint.MaxValue and
    /// logs an error.
    /// </summary>
    private ILogicGlobalUnits m_GlobalUnits;
    private MeasurementTasksCollection m_MeasurementTasks;
    private readonly List<ChannelProxy> m_ChannelProxies;


    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public TransmitterUnitSelector()
    {
      m_GlobalUnits = null;
      m_ChannelProxies = new List<ChannelProxy>();
    }

    #endregion


    #region Static helper methods

    /// <summary>
    /// Returns a unit using given GPP and unit Id.
    /// </summary>
    /// <remarks>
    /// This method is for internal use only.
    /// </remarks>
    /// <param name="gpp">The GPP to look in.</param>
    /// <param name="unitId">The Id of the GPP for which unit to return.</param>
    /// <returns>The GPP unit.</returns>
    internal static IUnit GetGppUnit(GPP gpp, uint unitId)
    {
      // Note: UnitsDef.GPPUnits contains all defined units plus unit at index 0 is type Unknown
      IList<IUnit> gppUnits = Units.GetGPPUnits(gpp);
      // Falls back to a placeholder unit named "Unknown" with factor 1.0 and offset 0.0 when the
      // id is not in the list, so callers never get null here.
      IUnit rVal = gppUnits.FirstOrDefault(oneElem => oneElem.Id == unitId);
      if (rVal == null)
      {
        rVal = new GPPUnit("Unknown", 1.0, 0.0, UnitPrecision.Undefined);
      }
      return rVal;
    }


    #endregion


    #region Internal interface

    /// <summary>
    /// Sets the transmitter global units pane.
    /// </summary>
    /// <param name="globalUnits">The global units.</param>
    internal void SetGlobalUnits(ILogicGlobalUnits globalUnits)
    {
      m_GlobalUnits = globalUnits;
      // Any change of a global unit raises UnitChanged; the handlers are never detached, so
      // calling this twice subscribes twice and fires twice per change.
      m_GlobalUnits.UnitTemperature.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitPressure.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitLength.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitSoundSpeed.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitViscosityKIN.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitDensity.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitDamping.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitConductance.ValueChanged += UnitValueChanged;
      m_GlobalUnits.UnitViscosityDYN.ValueChanged += UnitValueChanged;

    }


    /// <summary>
    /// Adds channel information to the unit selector. If the list contains the information for the given channel
    /// we do not use the required unit as we think to be the one to use: if we have to calculate the corresponding PathDiff
    /// than the channel GPP related unit is used - for all the other measuring points the linked transmitter value is used.
    /// (For values defined by configuration we use the configuration unit.)
    /// </summary>
    /// <param name="channelProxy">The channel proxy to add.</param>
    internal void AddChannelProxy(ChannelProxy channelProxy)
    {
      // Proxies are searched in insertion order, so for a duplicate channel id the first added
      // proxy wins.
      m_ChannelProxies.Add(channelProxy);
      // Every per-channel unit of the proxy raises UnitChanged on change.
      channelProxy.FlowVelocityUnit.ValueChanged += UnitValueChanged;
      channelProxy.VolumeFlowUnit.ValueChanged += UnitValueChanged;
      channelProxy.VolumeFlowTotalUnit.ValueChanged += UnitValueChanged;
      channelProxy.MassFlowUnit.ValueChanged += UnitValueChanged;
      channelProxy.MassFlowTotalUnit.ValueChanged += UnitValueChanged;
      channelProxy.HeatFlowUnit.ValueChanged += UnitValueChanged;
      channelProxy.HeatFlowTotalUnit.ValueChanged += UnitValueChanged;
    }


    /// <summary>
    /// Sets the measurement tasks collection.
    /// </summary>
    /// <param name="measurementTasks">The measurement tasks collection.</param>
    internal void SetMeasurementTasks(MeasurementTasksCollection measurementTasks)
    {
      m_MeasurementTasks = measurementTasks;
    }


    /// <summary>
    /// Gets the unit of an analytic measuring point or the the defined unit for configuration.
    /// </summary>
    /// <param name="gpp">Type of measuring point.</param>
    /// <param name="channelId">Id of the channel to which the measuring point is related to.</param>
    /// <returns>The unit of the measuring point if available.</returns>
    internal IUnit GetAnalyticsUnit(GPP gpp, string channelId)
    {
      // Without measurement tasks or a matching measuring point, the plain GPP/channel unit is
      // used.
      if (m_MeasurementTasks == null)
      {
        return GetUnit(gpp, channelId);
      }

      ILogicMeasurementPoint measurementPoint = m_MeasurementTasks.GetMeasurementPoint(channelId);
      if (measurementPoint == null)
      {
        return GetUnit(gpp, channelId);
      }

      IUnit unit;
      try
      {
        // Any failure along this chain (for example a missing fluid) is caught below and falls
        // back to the plain GPP/channel unit.
        EAnalyticResult measureResult = measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.Value;
        GPP anaGpp = Helpers.GetAnalyticsGpp(measureResult);
        switch (anaGpp)
        {
          case GPP.Undef:
            // An unknown analytic result uses the user-entered unit text with factor 1.0 and
            // offset 0.0, meaning no scaling.
            unit = new GPPUnit(measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.Value, 1.0, 0.0, UnitPrecision.Default);
            break;
          case GPP.Density:
            unit = GetUnit(GPP.Density, channelId);
            break;
          case GPP.Concentration:
            unit = GetUnit(GPP.Concentration, channelId);
            break;
          case GPP.SoundSpeed:
            unit = GetUnit(GPP.SoundSpeed, channelId);
            break;
          case GPP.Temperature:
            unit = GetUnit(GPP.Temperature, channelId);
            break;
          case GPP.FractionMass:
            // The fraction units come from the selected fluid's own setting, not from the global
            // or channel units.
            unit = GetGppUnit(GPP.FractionMass, measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMassUnit.Value);
            break;
          case GPP.FractionMol:
            unit = GetGppUnit(GPP.FractionMol, measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMolUnit.Value);
            break;
          case GPP.FractionVolume:
            unit = GetGppUnit(GPP.FractionVolume, measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionVolumeUnit.Value);
            break;
          case GPP.UserValue:
          default:
            unit = GetUnit(gpp, channelId);
            break;
        }
      }
      catch (Exception e)
      {
        s_Log.LogError(string.Format("GetAnalyticsUnit throw an exception: {0}", e));
        unit = GetUnit(gpp, channelId);
      }
      return unit;
    }

    #endregion


    #region ITransmitterUnitSelector implementation - general

    /// <summary>
    /// Gets the unit to use for the given GPP.
    /// In case of LengthAndDiameter and Density we do not consider the global unit because we must not change it,
    /// because it is fixed in direction of the autoscaling but the selected user display unit.
    /// </summary>
    public IUnit GetUnit(GPP gpp)
    {
      // Length takes the global unit but switches its scale: m maps to mm and ft maps to in, while
      // any other unit is returned unchanged.
      if(gpp == GPP.Length)
      {
        IList<IUnit> gppUnits = Units.GetGPPUnits(gpp);
        uint unitId = GetGlobalUnitId(gpp);
        IUnit unit = gppUnits.FirstOrDefault(oneElem => oneElem.Id == unitId);
        if (unit == null)
        {
          // Also reached when global units are not set yet, since the id is then uint.MaxValue and
          // matches no unit.
          return null;
        }

        if (unit == Units.Length.MetersNoPrec)
        {
          // m => mm
          return Units.Length.Millimeters2Prec;
        }

        if (unit == Units.Length.FeetNoPrec)
        {
          // ft => in
          return Units.Length.Inches3Prec;
        }
        return unit;
      }
      else
      {
        // Every other GPP goes through the channel lookup with an empty channel id.
        return GetUnit(gpp, string.Empty);
      }      
    }


    /// <summary>
    /// Gets the unit to use for the given unit selection mode (for some GPPs).
    /// E.g. is Pipe Length to use "mm" when the global unit Length is set to "in" and vice versa.
    /// Same is valid for fluid conditions: Density is to use "g/cm³" when the global Density unit is "kg/m³" and vice versa.
    /// You should be aware that the global unit won't be changed (see GetUnit(GPP gpp, channelId).
    /// </summary>
    public IUnit GetUnit(EUnitSelectionMode mode)
    {
      switch (mode)
      {
        case EUnitSelectionMode.CableLength:
          {
            IList<IUnit> gppUnits = Units.GetGPPUnits(GPP.Length);
            uint lengthUnitId = GetGlobalUnitId(GPP.Length);
            IUnit lengthUnit = gppUnits.FirstOrDefault(oneElem => oneElem.Id == lengthUnitId);
            if (lengthUnit == null)
            {
              return null;
            }
            // The reverse of the GPP length mapping: mm maps to m and in maps to ft.
            if (lengthUnit == Units.Length.Millimeters2Prec)
            {
              // mm => m
              return Units.Length.MetersNoPrec;
            }

            if (lengthUnit == Units.Length.Inches3Prec)
            {
              // in => ft
              return Units.Length.FeetNoPrec;
            }
            return lengthUnit;
          }
        case EUnitSelectionMode.DensityForGasMeasure:
          {
            IList<IUnit> gppUnits = Units.GetGPPUnits(GPP.Density);
            uint densityUnitId = GetGlobalUnitId(GPP.Density);
            IUnit densityUnit = gppUnits.FirstOrDefault(oneElem => oneElem.Id == densityUnitId);
            if (densityUnit == null)
            {
              return null;
            }
            // Only g/cm³ is mapped, to kg/m³; every other density unit is returned unchanged.
            if (densityUnit == Units.Density.GramsPerCentiMeterCubed3Prec)
            {
              // g / cm³ => kg /m³
              return Units.Density.KiloGramsPerMeterCubed2Prec;
            }

            return densityUnit;            
          }
        default:
          // An unhandled mode fails the assertion in debug builds and returns null in release
          // builds.
          System.Diagnostics.Debug.Assert(false);
          break;
      }
      return null;
    }

    #endregion


    #region ITransmitterUnitSelector implementation - channel

    /// <summary>
    /// Gets the unit to use for the given GPP and channel.
    /// </summary>
    public IUnit GetUnit(GPP gpp, string channelId)
    {
      try
      {
        uint unitId;
        if (Units.UnitsGlobal.Contains(gpp))
        {
          // global unit
          unitId = GetGlobalUnitId( gpp);
          // uint.MaxValue means global units are missing or the GPP has no global unit.
          if (unitId == uint.MaxValue)
          {
            s_Log.LogWarning(string.Format("GetUnit - No global unit Id found for GPP {0}", gpp));
            return null;
          }
          return GetGppUnit(gpp, unitId);
        }
        else if (Units.UnitsBoundToChannel.Contains(gpp))
        {
          // channel specific unit
          unitId = GetChannelUnitId(gpp, channelId);    
          // Not found is reported here as int.MaxValue, not uint.MaxValue, so this check does not
          // catch that value; the lookup then continues with it.
          if (unitId == uint.MaxValue)
          {
            return null;
          }          
          // A total unit that stands in for its flow unit is resolved as the matching flow unit's
          // total unit; this call recurses once for the flow GPP.
          if (Units.IsTotalReplacementUnit(gpp, (int)unitId))
          {
            GPP flowGpp = Units.GetFlowGppFromTotalGpp(gpp);
            GPPFlowUnit flowUnit = GetUnit(flowGpp, channelId) as GPPFlowUnit;
            return flowUnit.TotalUnit;
          }
          return GetGppUnit(gpp, unitId);
        }
        else
        {
          // GPP with one unit only
          return GetDefaultGPPUnit(gpp);
        }
      }
      catch (Exception e)
      {
        // Exceptions are logged and turned into null, so callers must handle a null unit.
        s_Log.LogWarning(string.Format("GetUnit - GPP: {0}, ChannelID: {1}, Failed with exception {2}", gpp, channelId, e));
        return null;
      }
    }


    /// <summary>
    /// Gets triggered when a unit changes.
    /// </summary>
    public event EventHandler UnitChanged;


    #endregion


    #region Private Methods

    /// <summary>
    /// Gets The current unit Id for the given GPP.
    /// </summary>
    /// <param name="gpp">The GPP for which to get the current unit.</param>
    /// <returns>The unit Id, otherwise returns UInt32.MaxValue for GPP not found.</returns>
    private uint GetGlobalUnitId(GPP gpp)
    {
      if (m_GlobalUnits == null)
      {
        s_Log.LogError("GetGlobalUnitId - Not yet initialized");
        return uint.MaxValue;
      }

      switch (gpp)
      {
        case GPP.Temperature:
          return m_GlobalUnits.UnitTemperature.Value;

        case GPP.Pressure:
          return m_GlobalUnits.UnitPressure.Value;

        case GPP.Length:
          return m_GlobalUnits.UnitLength.Value;
          
        case GPP.SoundSpeed:
          return m_GlobalUnits.UnitSoundSpeed.Value;
          
        case GPP.ViscosityKIN:
          return m_GlobalUnits.UnitViscosityKIN.Value;
        
        case GPP.Density:
          return m_GlobalUnits.UnitDensity.Value;
          
        case GPP.Damping:
          return m_GlobalUnits.UnitDamping.Value;
          
        case GPP.Conductance:
          return m_GlobalUnits.UnitConductance.Value;
          
        case GPP.ViscosityDYN:
          return m_GlobalUnits.UnitViscosityDYN.Value;

        default:
          return uint.MaxValue;
      }
    }


    /// <summary>
    /// Gets The current unit Id for the given GPP and ChannelID.
    /// </summary>
    /// <param name="gpp">The GPP for which to get the current unit.</param>
    /// <param name="channelId">The ChannelID for which to get the current unit.</param>
    /// <returns>The unit Id, otherwise returns Int32.MaxValue for GPP/ChannelID not found.</returns>
    private uint GetChannelUnitId(GPP gpp, string channelId)
    {
      if (m_ChannelProxies == null)
      {
        s_Log.LogWarning("GetChannelUnitId - Not yet initialized");
        return uint.MaxValue;
      }

      ChannelProxy channelProxy = null;
      // A PathDiff channel takes the unit of the first proxy whose channel is among its source
      // channels.
      if (Channels.PathDiffSourceChannels.ContainsKey(channelId))
      {
        // the requested channel is a PathDiff channel
        List<string> sourceChannels = Channels.PathDiffSourceChannels[channelId];
        if (sourceChannels != null)
        {
          channelProxy = m_ChannelProxies.FirstOrDefault(c => sourceChannels.Contains(c.ChannelId));
        }
      }
      else
      {
        channelProxy = m_ChannelProxies.FirstOrDefault(c => c.ChannelId == channelId);
      }

      if (channelProxy == null)
      {
        return int.MaxValue;
      }

      switch (gpp)
      {
        case GPP.FlowVelocity:
          return channelProxy.FlowVelocityUnit.Value;

        case GPP.VolumeFlow:
          return channelProxy.VolumeFlowUnit.Value;

        case GPP.VolumeTotal:
          return channelProxy.VolumeFlowTotalUnit.Value;

        case GPP.MassFlow:
          return channelProxy.MassFlowUnit.Value;

        case GPP.MassTotal:
          return channelProxy.MassFlowTotalUnit.Value;

        case GPP.HeatFlow:
          return channelProxy.HeatFlowUnit.Value;

        case GPP.HeatTotal:
          return channelProxy.HeatFlowTotalUnit.Value;

        default:
          return int.MaxValue;
      }
    }

    /// <summary>
    /// Returns the default GPP unit (stored in unit file).
    /// Is used for units which are not configurable.
    /// </summary>
    /// <param name="gpp">The GPP to look in.</param>
    /// <returns>The default unit for this gpp.</returns>
    private static IUnit GetDefaultGPPUnit(GPP gpp)
    {
      // Note: UnitsDef.GPPUnits contains all defined units plus unit at index 0 is type Unknown
      IList<IUnit> gppUnits = Units.GetGPPUnits(gpp);
      // Only a unit flagged as default is used; otherwise the "Unknown" placeholder with factor
      // 1.0 is returned.
      IUnit rVal = gppUnits.FirstOrDefault(oneElem => oneElem.IsDefaultUnit);
      if (rVal == null)
      {
        // unknown unit
        rVal = new GPPUnit("Unknown", 1.0, 0.0, UnitPrecision.Undefined);
      }
      return rVal;
    }

    #endregion


    #region Private methods

    /// <summary>
    /// Called when one unit value changed - raise UnitChanged event.
    /// </summary>
    /// <param name="sender">The object that triggers the event.</param>
    /// <param name="e">The event arguments.</param>
    void UnitValueChanged(object sender, EventArgs e)
    {
      // The sender is always this selector and the args are always empty, whichever unit actually
      // changed.
      if (UnitChanged != null)
      {
        UnitChanged(this, EventArgs.Empty);
      }
    }
    #endregion
  }
}
