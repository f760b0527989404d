/*
 * Supplies view-model bases that wrap an ITransmitterValue<T>. The first base forwards default and
 * min/max information and re-raises Value on change notifications. The second adds a list of
 * CommonValue choices whose selection writes straight into the wrapped value. When a change is
 * reported, the list base re-matches its selection before the Value notification goes out.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
  public abstract class TransmitterValueViewModelBase<T> : TransmitterValueBaseViewModelBase
  {
    #region Properties

    /// <summary>
    /// Shared with derived classes; it is null when a subclass constructor passes null, which the
    /// guards in SelectedValue handle.
    /// </summary>
    protected ITransmitterValue<T> m_Value;
    /// <summary>
    /// only to be used locally within the ViewModel, or together with the method UpdateValue()
    /// </summary>
    public abstract T Value { get; set; }

    #endregion Properties

    #region Constructor

    protected TransmitterValueViewModelBase(ITransmitterValue<T> value)
      : base(value)
    {
      m_Value = value;
    }

    #endregion Constructor


    #region Methods

    protected override void OnChangedChanged(object sender, System.EventArgs e)
    {
      OnPropertyChanged(() => Value);
      base.OnChangedChanged(sender, e);
    }
    #endregion Methods

    #region BaseInterface Declarations

    /// <summary>
    /// Defaults and limits are reported only when the wrapped value has them and the item is not
    /// marked irrelevant.
    /// </summary>
    public override bool HasDefaultValue { get { return (m_Value.HasDefaultValue && !IsIrrelevant); } }
    public override bool HasMinMaxValue { get { return (m_Value.HasMinMaxValues && !IsIrrelevant); } }
    public override string DefaultValueText
    {
      get { return LordeNo.UI.Common.ViewModelBase.Logic.EditStateValueProvider.GetDefaultValueText(m_Value); }
    }
    public override string MinValueText
    {
      get { return LordeNo.UI.Common.ViewModelBase.Logic.EditStateValueProvider.GetMinValueText(m_Value); }
    }
    public override string MaxValueText { get { return LordeNo.UI.Common.ViewModelBase.Logic.EditStateValueProvider.GetMaxValueText(m_Value); } }
    #endregion
  }

  public abstract class TransmitterValueAndListViewModelBase<T> : TransmitterValueViewModelBase<T>
  {
    #region Properties

    private readonly ObservableCollection<CommonValue> m_EnumValues;
    protected CommonValue m_SelectedValue;

    #endregion Properties

    #region Constructor

    protected TransmitterValueAndListViewModelBase(ITransmitterValue<T> value)
      : base(value)
    {
      m_EnumValues = new ObservableCollection<CommonValue>();
    }


    #endregion Constructor


    #region Methods

    /// <summary>
    /// Re-matches the selection first so that SelectedValue is already current when the base raises
    /// the Value change.
    /// </summary>
    protected override void OnChangedChanged(object sender, System.EventArgs e)
    {
      SelectCurrentValue();
      base.OnChangedChanged(sender, e);
    }

    /// <summary>
    /// only to be used locally within the Item, or together with the method UpdateValue()
    /// </summary>
    public override T Value
    {
      get { return m_Value.Value; }
      set { m_Value.Value = value; }
    }


    /// <summary>
    /// simple or complex binding. always use this one!
    /// </summary>
    public virtual CommonValue SelectedValue
    {
      get { return m_SelectedValue; }
      set
      {
        // Without a wrapped value, or when the binding clears the selection, the setter does
        // nothing and the previous selection stays.
        if (m_Value == null)
          return;
        if (value == null)
          return;
        m_SelectedValue = value;
        // The cast requires ItemValue to hold a T; any other type throws InvalidCastException.
        m_Value.Value = (T)value.ItemValue;
        OnPropertyChanged(() => SelectedValue);
      }
    }


    public ObservableCollection<CommonValue> EnumValues { get { return m_EnumValues; } }


    protected virtual void SelectCurrentValue()
    {
      // Picks the first entry whose ItemValue compares equal to the wrapped value, or null if none
      // does. The field is set directly, so the write-back done by the SelectedValue setter is
      // skipped.
      m_SelectedValue = m_EnumValues.FirstOrDefault(ev => ev.ItemValue == m_Value.Value);
      OnPropertyChanged(() => SelectedValue);
    }

    #endregion Methods

  }
}
