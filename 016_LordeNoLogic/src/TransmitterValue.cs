/*
 * A double-valued transmitter setting that stores its value in a default unit and converts it to
 * and from a selectable display unit. Every constructor captures a unit getter and evaluates it
 * once; UpdateUnits re-evaluates it later and announces a change. Value converts on each access,
 * and difference values are scaled by the unit factor only. ValueInDefaultUnit reads and writes
 * the stored number directly. Equality with the default and with other values is judged on display
 * values rounded to the unit's decimal places.
 */
using System;
using System.Diagnostics.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class TransmitterValue : TransmitterValue<double>, ITransmitterValue
  {
    #region Members

    /// <summary>
    /// Re-run by UpdateUnits; some constructors' lambdas close over a unit selector and a channel
    /// id.
    /// </summary>
    private readonly Func<IUnit> m_GetUnit;

    public static bool CompareReadOnlyValues = true;

    #endregion

    #region Constructors

    public TransmitterValue(ITransmitterItemContainer container, 
                            LocalizationInfo info, 
                            Func<double> getValue, 
                            Action<double> setValue,
                            Func<IUnit> getUnit,
                            double defaultValue,
                            bool isDifferenceValue = false)
      : base(container, info, getValue, setValue, defaultValue)
    {
      m_GetUnit = getUnit;
      Unit = m_GetUnit();
      IsDifferenceValue = isDifferenceValue;
    }

    public TransmitterValue(ITransmitterItemContainer container,
                            LocalizationInfo info,
                            Func<double> getValue,
                            Action<double> setValue,
                            Func<IUnit> getUnit,
                            bool isDifferenceValue = false)
      : base(container, info, getValue, setValue)
    {
      m_GetUnit = getUnit;
      Unit = m_GetUnit();
      IsDifferenceValue = isDifferenceValue;
    }

    public TransmitterValue(ITransmitterItemContainer container,
                            LocalizationInfo info,
                            Func<double> getValue,
                            Action<double> setValue,
                            Func<IUnit> getUnit,
                            Func<IMinMaxContainer<double>> minMaxContainerFunc,
                            bool isDifferenceValue = false)
      : base(container, info, getValue, setValue, minMaxContainerFunc)
    {
      m_GetUnit = getUnit;
      Unit = m_GetUnit();
      IsDifferenceValue = isDifferenceValue;
    }

    public TransmitterValue(ITransmitterItemContainer container,
                            LocalizationInfo info,
                            Func<double> getValue,
                            Action<double> setValue,
                            Func<IUnit> getUnit,
                            IMinMaxContainer<double> minMaxContainer,
                            bool isDifferenceValue = false)
      : this(container, info, getValue, setValue, getUnit, () => minMaxContainer, isDifferenceValue)
    {
    }

    /// <summary>
    /// A blank or whitespace channelId selects the channel-independent unit lookup; otherwise the
    /// unit is looked up for that channel.
    /// </summary>
    public TransmitterValue(ITransmitterItemContainer container,
                            LocalizationInfo info,
                            ITransmitterUnitSelector unitSelector,
                            IQualifiedFluxusProperty<double> fluxusProperty,
                            string channelId = "",
                            bool isDifferenceValue = false)
      : base(container, info, fluxusProperty)
    {
      //Unknown if get unit is valid before something is loaded/selected, allow undefined if channelId is empty and different if it's set

      m_GetUnit = string.IsNullOrWhiteSpace(channelId) ? (() => unitSelector.GetUnit(fluxusProperty.Unit.GPP)) : (Func<IUnit>)(() => unitSelector.GetUnit(fluxusProperty.Unit.GPP, channelId));
      Unit = m_GetUnit();

      IsDifferenceValue = isDifferenceValue;
    } 

    public TransmitterValue(ITransmitterItemContainer container, 
                            LocalizationInfo info, 
                            IBoundedFluxusProperty<double> fluxusProperty,
                            Func<IUnit> getUnit,
                            bool isDifferenceValue = false)
      : base(container, info, fluxusProperty)
    {
      m_GetUnit = getUnit;
      Unit = m_GetUnit();

      IsDifferenceValue = isDifferenceValue;
    }

    public TransmitterValue(ITransmitterItemContainer container,
                            LocalizationInfo info,
                            IFluxusProperty<double> fluxusProperty,
                            Func<IUnit> getUnit,
                            Func<IMinMaxContainer<double>> getMinMaxContainerFunc,
                            bool isDifferenceValue = false)
      : base(container, info, fluxusProperty, getMinMaxContainerFunc)
    {
      m_GetUnit = getUnit;
      Unit = m_GetUnit();

      IsDifferenceValue = isDifferenceValue;
    }

    public TransmitterValue(ITransmitterItemContainer container, 
                            LocalizationInfo info, 
                            ITransmitterUnitSelector unitSelector, 
                            IQualifiedReadOnlyFluxusProperty<double> fluxusProperty,
                            bool isDifferenceValue = false)
      : base(container, info, fluxusProperty, false)
    {
      m_GetUnit = () => unitSelector.GetUnit(fluxusProperty.Unit.GPP);
      Unit = m_GetUnit();

      IsDifferenceValue = isDifferenceValue;
    }

    /// <summary>
    /// IsDifferenceValue is not set here, so it keeps its default of false; the same holds for the
    /// next constructor.
    /// </summary>
    public TransmitterValue(ITransmitterItemContainer container, 
                            LocalizationInfo info, 
                            ITransmitterUnitSelector unitSelector, 
                            Optional<IQualifiedFluxusProperty<double>> optionalFluxusProperty)
      : base(container, info, optionalFluxusProperty.Property, !optionalFluxusProperty.IsRelevant)
    {
      m_GetUnit = () => unitSelector.GetUnit(optionalFluxusProperty.Property.Unit.GPP);
      Unit = m_GetUnit();
    }

    public TransmitterValue(ITransmitterItemContainer container, 
                            LocalizationInfo info, 
                            ITransmitterUnitSelector unitSelector, 
                            Optional<IQualifiedReadOnlyFluxusProperty<double>> optionalFluxusProperty)
      : base(container, info, optionalFluxusProperty.Property, !optionalFluxusProperty.IsRelevant)
    {
      m_GetUnit = () => unitSelector.GetUnit(optionalFluxusProperty.Property.Unit.GPP);
      Unit = m_GetUnit();
    }

    #endregion

    #region IUnitValue Implementation

    /// <summary>
    /// Readable only inside this class; it is set by the constructors or by internal callers.
    /// </summary>
    internal bool IsDifferenceValue { private get; set; }

    /// <summary>
    /// Writes GetValue's result straight into the stored default-unit value, with no unit
    /// conversion.
    /// </summary>
    internal void ResetValueInDefaultUnit()
    {
      ValueInDefaultUnit = GetValue();
    }

    /// <summary>
    /// Unit references are compared, not their contents. When a different unit comes back, the
    /// stored number stays the same but its display value changes. So ValueChanged is triggered,
    /// and the default comparison, which rounds by the unit's decimals, is redone.
    /// </summary>
    public override void UpdateUnits()
    {
      IUnit prevUnit = Unit;
      Unit = m_GetUnit();

      if (Unit == prevUnit)
        return;

      Helpers.FireEvent(UnitChanged, this);

      TriggerValueChanged();

      UpdateDiffersFromDefaultValue();
    }

    public IUnit Unit { get; private set; }

    /// <summary>
    /// With Factor 1000, a difference value stored as 0.5 reads as 500, and writing 500 stores 0.5.
    /// Non-difference values go through FromDefaultValue and ToDefaultValue, which may also apply
    /// an offset. Without a unit, the stored number passes through unchanged.
    /// </summary>
    public override double Value
    {
      get
      {
        if (Unit == null)
          return base.Value;

        //differences need to be converted without additional offsets!!!
        if (IsDifferenceValue)
          return base.Value * Unit.Factor;

        return Unit.FromDefaultValue(base.Value);
      }
      set
      {
        //undefined ChannelId is allowed
        if (Unit == null)
        {
          base.Value = value;
          return;
        }

        //differences need to be converted without additional offsets!!!
        if (IsDifferenceValue)
        {
          base.Value = value / Unit.Factor;
          return;
        }

        base.Value = Unit.ToDefaultValue(value);
      }
    }

    /// <summary>
    /// Bypasses unit conversion in both directions, so the stored number is unaffected by the
    /// current display unit.
    /// </summary>
    public double ValueInDefaultUnit
    {
      get { return base.Value; }
      set { base.Value = value; }
    }

    #endregion

    #region IUnitValue implementations

    public event EventHandler UnitChanged;

    #endregion

    #region Overloads from TransmitterValueBase

    /// <summary>
    /// Restores the stored default-unit number from GetValue rather than through Value, so the
    /// current display unit cannot distort it, then runs the base undo.
    /// </summary>
    public override void Undo()
    {
      if (!IsChanged)
        return;

      //we need to restore the value in default unit
      ValueInDefaultUnit = GetValue();

      TransmitterValueBaseUndo();
    }

    /// <summary>
    /// Compares in display units, rounded to the unit's decimal places. Without a Unit the values
    /// are compared unconverted and unrounded.
    /// </summary>
    protected override bool EqualsDefault()
    {
      if (Unit == null)
        return ValueInDefaultUnit.Equals(DefaultValue);

      return ValuesAreEqual(Value, ToDisplayValue(DefaultValue), Unit.DecimalPlaces);
      
    }

    /// <summary>
    /// Both sides are converted with this instance's Unit and compared at its decimal places. The
    /// cast throws InvalidCastException when otherValue is not a TransmitterValue.
    /// </summary>
    protected override bool ValueEquals(TransmitterValue<double> otherValue)
    {
      var tvc = (TransmitterValue) otherValue;

     
      double lhsValue = Value;
      double rhsValue = ToDisplayValue(tvc.ValueInDefaultUnit);

      if (Unit == null)
        return lhsValue.Equals(rhsValue);

      return ValuesAreEqual(lhsValue, rhsValue, Unit.DecimalPlaces);
    }

    /// <summary>
    /// Mirrors the Value getter, but for an arbitrary default-unit number.
    /// </summary>
    private double ToDisplayValue(double defaultUnitValue)
    {
      if (Unit == null)
        return defaultUnitValue;

      //differences need to be converted without additional offsets!!!
      if (IsDifferenceValue)
        return defaultUnitValue * Unit.Factor;

      return Unit.FromDefaultValue(defaultUnitValue);
    }

    /// <summary>
    /// Rounds the absolute difference to precision decimals and treats only an exact zero as equal,
    /// since Double.Epsilon is the smallest positive double. With precision 2, 1.004 against 1.000
    /// gives 0.004, which rounds to 0.00 and counts as equal; 1.006 gives 0.01 and counts as
    /// unequal.
    /// </summary>
    private static bool ValuesAreEqual(double lhsValue, double rhsValue, int precision)
    {
      double diff = Math.Abs(lhsValue - rhsValue);
      double res = Math.Round(diff, precision);
      return res < Double.Epsilon;
    }

    #endregion
  }
}
