/*
 * Presents the fluids a transmitter can use as a selectable list and keeps it in step with an
 * ILogicSelectedFluid. The constructor builds the entries, matches the current fluid and
 * subscribes to the logic's change events. A list change rebuilds the entries and a selection
 * change re-matches them. Choosing an entry writes the fluid back to the logic rather than to the
 * local field. Each FluidEnumValue also renders a multi-line description of the fluid's fallback
 * physical values in the units of the active data set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
  public class FluidEnumValue : CommonValue
  {
    #region Fields
    /// <summary>
    /// Resolves the display unit for a quantity each time Description is read, so the text follows
    /// the unit selection current at that moment.
    /// </summary>
    private readonly Func<GPP, IUnit> m_UnitSelector;
    #endregion

    #region Constructors

    public FluidEnumValue(ILogicMeasurementAndFluid measurementAndFluid, ILogicSelectableFluid fluid, Func<GPP, IUnit> unitSelector)
      : base(measurementAndFluid.GetFluidName(fluid), fluid)
    {
      m_UnitSelector = unitSelector;
      Fluid = fluid;
    }

    #endregion Constructors

    #region Properties
    public ILogicSelectableFluid Fluid { get; private set; }
    #endregion

    #region Overrides of CommonValue

    public override string Description
    {
      get
      {
        if (Fluid != null)
        {
          var fallback = Fluid.CalculateFallbackValues();
          if (fallback != null)
          {
            List<string> input = new List<string>();
            var unit = m_UnitSelector(GPP.SoundSpeed);
            input.Add(string.Format("{0}: {1}", Localization.Localizator.GetGPP(GPP.SoundSpeed), NumericFormattingHelper.GetFormattedValue(unit.FromDefaultValue(fallback.SoundSpeedMin), unit, false)));

            // && binds tighter than ||, so the compression factor is listed for gases lacking
            // their own coefficient and for any fluid in the Other category. For example, a Known
            // gas with a coefficient yields three lines: sound speed, viscosity and density.
            if (Fluid.IsGas && !Fluid.HasGasComprCoef || Fluid.Category == EMediumCategory.Other)
            {
              unit = m_UnitSelector(GPP.GasCompFactor);
              input.Add(string.Format("{0}: {1}", Localization.Localizator.GetGPP(GPP.GasCompFactor), NumericFormattingHelper.GetFormattedValue(unit.FromDefaultValue((fallback.GasCompressionFactor)), unit, false)));
            }

            if (Fluid.Category == EMediumCategory.Known || Fluid.Category == EMediumCategory.Other)
            {
              unit = m_UnitSelector(GPP.ViscosityKIN);
              input.Add(string.Format("{0}: {1}", Localization.Localizator.GetGPP(GPP.ViscosityKIN), NumericFormattingHelper.GetFormattedValue(unit.FromDefaultValue(fallback.KinematicViscosity), unit, false)));
              unit = m_UnitSelector(GPP.Density);
              input.Add(string.Format("{0}: {1}", Localization.Localizator.GetGPP(GPP.Density), NumericFormattingHelper.GetFormattedValue(unit.FromDefaultValue(fallback.Density), unit, false)));
            }
            return string.Join(Environment.NewLine, input);
          }
        }

        // The entry without a fluid, and fluids that return no fallback values, show the base
        // description.
        return base.Description;
      }
    }

    #endregion
  }

  public class TransmitterValueFluidEnumViewModel : TransmitterValueViewModelBase<ushort>
  {
    #region Fields

    private readonly ILogicMeasurementAndFluid m_MeasurementAndFluid;
    private readonly ILogicSelectedFluid m_Fluid;
    private ObservableCollection<FluidEnumValue> m_EnumValues;
    private FluidEnumValue m_SelectedValue;
    #endregion

    #region Constructors

    /// <summary>
    /// Order matters here: the list must exist before SelectCurrentMedium searches it, and
    /// Subscribe runs only after both.
    /// </summary>
    public TransmitterValueFluidEnumViewModel(ILogicSelectedFluid fluid, ILogicMeasurementAndFluid measurementAndFluid)
      : base(fluid.SelectedFluidDescriptor)
    {
      m_MeasurementAndFluid = measurementAndFluid;
      m_Fluid = fluid;

      Localization = new TransmitterLocalization();
      InitializeFluids();
      SelectCurrentMedium();
      Subscribe();
    }

    #endregion Constructors

    #region Properties

    public TransmitterLocalization Localization { get; private set; }

    public FluidEnumValue SelectedValue
    {
      get { return m_SelectedValue; }
      set
      {
        if (value == null)
          return;

        // The entry without a fluid asks the logic to create a new other fluid. m_SelectedValue is
        // not set here; SelectCurrentMedium refreshes it when the logic raises
        // SelectedFluidChanged.
        if (value.Fluid != null)
          m_Fluid.SelectedFluid = value.Fluid;
        else
          m_Fluid.CreateNewOtherFluid();
      }
    }

    /// <summary>
    /// simple or complex binding
    /// </summary>
    public ObservableCollection<FluidEnumValue> EnumValues
    {
      get { return m_EnumValues; }
      private set
      {
        // The whole collection is swapped rather than edited in place, so bindings get one change
        // notification; reassigning the same instance is ignored.
        if (value == m_EnumValues)
          return;
        m_EnumValues = value;
        OnPropertyChanged(() => EnumValues);
      }
    }

    #endregion Properties

    #region Methods

    private void AvailableFluidsChanged(object sender, System.EventArgs args)
    {
      InitializeFluids();
    }

    private void SelectedFluidChanged(object sender, System.EventArgs args)
    {
      SelectCurrentMedium();
    }

    internal override void UnsubscribeEvents()
    {
      Unsubscribe();
      base.UnsubscribeEvents();
    }

    private void Subscribe()
    {
      // Detaching first keeps a repeated call from attaching the handlers twice.
      Unsubscribe();
      m_Fluid.SelectedFluidChanged += SelectedFluidChanged;
      m_Fluid.AvailableFluidsChanged += AvailableFluidsChanged;
    }

    private void Unsubscribe()
    {
      m_Fluid.AvailableFluidsChanged -= AvailableFluidsChanged;
      m_Fluid.SelectedFluidChanged -= SelectedFluidChanged;
    }

    private IUnit GetTransmitterUnit(GPP gpp)
    {
      return ActiveConnection.DeviceData.ActiveDataSet.DataSet.LogicSetup.UnitSelector.GetUnit(gpp);
    }

    private void InitializeFluids()
    {
      var fluids = new ObservableCollection<FluidEnumValue>();
      
      // The blank entry that creates a new other fluid is left out for the Hpi fluid type, so
      // there every entry carries a fluid.
      if (EFluidType.Hpi != m_Fluid.FluidType.Value)
        fluids.Add(new FluidEnumValue(m_MeasurementAndFluid, null, GetTransmitterUnit));

      var availableFluids = m_Fluid.AvailableFluids;
      foreach (var fluid in availableFluids)
      {
        fluids.Add(new FluidEnumValue(m_MeasurementAndFluid, fluid, GetTransmitterUnit));
      }

      EnumValues = fluids;
    }

    private void SelectCurrentMedium()
    {
      var fluidToCompare = m_Fluid.SelectedFluid;
      // Matches by reference against the logic's selected fluid. A null selected fluid matches the
      // blank entry if one exists; when nothing matches, the selection becomes null.
      m_SelectedValue = EnumValues.FirstOrDefault(oneElem => oneElem.Fluid == fluidToCompare);
      OnPropertyChanged(() => SelectedValue);
    }

    #endregion Methods


    #region Overrides of TransmitterValueViewModelBase

    /// <summary>
    /// only to be used locally within the ViewModel, or together with the method TransmitValue()
    /// </summary>
    public override ushort Value { get; set; }

    #endregion Methods
  }

}
