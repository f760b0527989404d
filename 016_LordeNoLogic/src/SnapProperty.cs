/*
 * Provides the value holders used by the snapshot view. SnapProperty<T> keeps one value and
 * reports default(T) until Initialize marks it available. The double subclass stores its value in
 * the default unit and converts it on each Value read. It uses a constant unit if one was set,
 * otherwise the unit that the UnitSelector returns for its GPP and transmitter selector. If
 * neither exists, it returns the stored value unchanged.
 */
namespace LordeNo.Logic
{
  using System;
  using LordeNo.Contracts.Common;
  using LordeNo.Contracts.Logic;
  using LordeNo.Contracts.DataSource;
  using LordeNo.DataSource.Common;
  using LordeNo.Definitions;

  public class SnapProperty<T> : SnapPropertyBase, ISnapProperty<T>
  {
    private T m_Value;

    public SnapProperty(Func<string> localizationFunction)
      : base(localizationFunction)
    {
    }

    /// <summary>
    /// Can be called again, and the last value wins. Availability never reverts to false.
    /// </summary>
    public virtual void Initialize(T value)
    {
      this.IsAvailable = true;
      m_Value = value;
    }

    #region ISnapProperty<T> Members

    public virtual T Value
    {
      get
      {
        // Before initialization this returns null for strings and 0 for int or double, never a
        // stale value.
        if (!this.IsAvailable)
        {
          return default(T);
        }

        return m_Value;
      }
    }

    public Type ValueType
    {
      get
      {
        return typeof(T);
      }
    }

    #endregion
  }

  public class SnapProperty : SnapProperty<double>, ISnapProperty
  {
    private UnitSelector m_UnitSelector;
    private ITransmitterUnitSelector m_TransmitterUnitSelector;
    private IUnit m_ContantUnit;

    public SnapProperty(Func<string> localizationFunction)
      : base(localizationFunction)
    {
      m_ContantUnit = null;
    }

    /// <summary>
    /// Calls base.Initialize, which sets IsAvailable. Without a unit selector passed here, Unit
    /// returns null unless a constant unit is set.
    /// </summary>
    public void Initialize(GPP gpp, double valueInDefaultUnit, UnitSelector unitSelector)
    {
      base.Initialize(valueInDefaultUnit);
      Gpp = gpp;
      m_UnitSelector = unitSelector;
    }

    public void SetConstantUnit(IUnit unit)
    {
      m_ContantUnit = unit;
    }

    public void SetTransmitterUnitSelector(ITransmitterUnitSelector unitSelector)
    {
      m_TransmitterUnitSelector = unitSelector;
    }

    #region ISnapProperty Members

    public GPP Gpp { get; private set; }

    public IUnit Unit
    {
      get
      {
        // Precedence is constant unit first, then no unit when the property was never initialized,
        // then a lookup through the selectors.
        if (m_ContantUnit != null)
        {
          return m_ContantUnit;
        }

        if (m_UnitSelector == null)
        {
          return null;
        }

        var unit = m_UnitSelector.GetLordeNoUnit(m_TransmitterUnitSelector, Gpp);
        return unit;
      }
    }

    public override double Value
    {
      get
      {
        if (!this.IsAvailable)
        {
          return 0;
        }

        var unit = Unit;
        if (unit == null)
        {
          // With no unit to convert to, the default-unit value is returned as is.
          return base.Value;          
        }

        return unit.FromDefaultValue(base.Value, false);
      }
    }

    /// <summary>
    /// Skips unit conversion but still reads 0 when unavailable, through the base getter.
    /// </summary>
    public double DefaultValue
    {
      get
      {
        return base.Value;
      }
    }

    #endregion
  }
}
