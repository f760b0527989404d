/*
 * Builds the choice list (EnumValues) for a transmitter value of type T and selects the entry
 * matching the current value. Both constructors fill the list and then set m_SelectedValue, while
 * UpdateSourceValues rebuilds the list and then calls SelectCurrentValue. Where the entries come
 * from depends on T: a caller-supplied list for uint and some enums, filtered enum members for
 * others, the value's SupportedValues, or else every enum member. Enum entries get localized
 * display text.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;

#endregion

namespace LordeNo.UI.SetupView
{
  public class TransmitterValueEnumViewModel<T> : TransmitterValueAndListViewModelBase<T>
  {
    #region Fields

    private static readonly Source s_Log = new Source("UI.SetupView.TransmitterValueEnumViewModel");

    /// <summary>
    /// Set only by the second constructor, so it is null otherwise. It decides whether FastFood is
    /// offered for EStartMeasureMode.
    /// </summary>
    private readonly ITransmitterValue<bool> m_IsFastFoodModeEnabled;

    #endregion


    #region Construction

    public TransmitterValueEnumViewModel(ITransmitterValue<T> value, IEnumerable<CommonValue> listValues = null)
      : base(value)
    {
      InitializeEnumValues(listValues);

      // The list must be filled before this lookup. FirstOrDefault leaves the selection null when
      // no entry matches the current value.
      m_SelectedValue = EnumValues.FirstOrDefault(ev => ev.ItemValue == m_Value.Value);
    }

    public TransmitterValueEnumViewModel(ITransmitterValue<T> value, ITransmitterValue<bool> isFastFoodModeEnabled)
      : base(value)
    {
      m_IsFastFoodModeEnabled = isFastFoodModeEnabled;

      InitializeEnumValues(null);

      m_SelectedValue = EnumValues.FirstOrDefault(ev => ev.ItemValue == m_Value.Value);
    }

    #endregion


    #region Public methods

    internal void UpdateSourceValues(IEnumerable<CommonValue> listValues)
    {
      // For uint and the other list-driven types, the new list fully replaces the old entries.
      Initialize(listValues);
    }

    internal void UpdateSourceValues()
    {
      // With no list, the list-driven types (uint and the others in the first branch) end up with
      // an empty choice list.
      Initialize(null);
    }

    #endregion


    #region Private methods

    private void Initialize(IEnumerable<CommonValue> listValues)
    {
      InitializeEnumValues(listValues);

      SelectCurrentValue();
    }

    private void InitializeEnumValues(IEnumerable<CommonValue> listValues)
    {
      EnumValues.Clear();

      var typeOfT = typeof(T);

      // These types take their entries only from listValues, copied into new CommonValue objects.
      // A null listValues leaves EnumValues empty.
      if (typeof(uint) == typeOfT
        || typeof(ECalculationType) == typeOfT
        || typeof(EChannelAlarmSourceRid) == typeOfT
        || typeof(EProcessOutputSourceRid) == typeOfT
        || typeof(EAnalyticResult) == typeOfT)
      {
        if (listValues != null)
        {
          foreach (var commonValue in listValues)
          {
            EnumValues.Add(new CommonValue(commonValue.Item, commonValue.ItemValue));
          }
        }
      }
      else if (typeof(EAlarmSourceValueType) == typeOfT)
      {
        // SourceNoSource is never offered as a choice.
        foreach (var value in Enum.GetValues(typeof(T)))
        {
          if (!((EAlarmSourceValueType)value).Equals(EAlarmSourceValueType.SourceNoSource))
          {
            AddEnumValue(value, typeof(EAlarmSourceValueType));
          }
        }
      }
      else if (typeof(ETransducerLocation) == typeof(T))
      {
        foreach (var value in Enum.GetValues(typeof(ETransducerLocation)))
        {
          if (!((ETransducerLocation)value).Equals(ETransducerLocation.Unknown))
          {
            AddEnumValue(value, typeof(ETransducerLocation));
          }
        }
      }
      else if (typeof(EHeatingCoolingType) == typeof(T))
      {
        foreach (var value in Enum.GetValues(typeof(EHeatingCoolingType)))
        {
          if (!((EHeatingCoolingType)value).Equals(EHeatingCoolingType.Unknown))
          {
            AddEnumValue(value, typeof(EHeatingCoolingType));
          }
        }
      }
      else if (typeof(EExtendedWaveInjectorType) == typeof(T))
      {
        foreach (var value in Enum.GetValues(typeof(EExtendedWaveInjectorType)))
        {
          // DifferentialAsym and DifferentialAbsolute are listed only when one of them is the
          // current value. For example, with the current value DifferentialAsym, that member is
          // shown and DifferentialAbsolute is skipped, so an existing setting stays visible
          // without being offered to others.
          if (((EExtendedWaveInjectorType)value).Equals(EExtendedWaveInjectorType.DifferentialAsym)
            && !((m_Value is ITransmitterValue<EExtendedWaveInjectorType>)
              && ((EExtendedWaveInjectorType)value).Equals(((ITransmitterValue<EExtendedWaveInjectorType>)m_Value).Value)))
            continue;

          if (((EExtendedWaveInjectorType)value).Equals(EExtendedWaveInjectorType.DifferentialAbsolute)
            && !((m_Value is ITransmitterValue<EExtendedWaveInjectorType>)
              && ((EExtendedWaveInjectorType)value).Equals(((ITransmitterValue<EExtendedWaveInjectorType>)m_Value).Value)))
            continue;

          AddEnumValue(value, typeof(EExtendedWaveInjectorType));
        }
      }
      else if (typeof(ENoiseTrekMode) == typeof(T))
      {
        foreach (var value in Enum.GetValues(typeof(ENoiseTrekMode)))
        {
          // eSdrMode is listed only when it is the current value.
          if (((ENoiseTrekMode)value).Equals(ENoiseTrekMode.eSdrMode)
            && !((m_Value is ITransmitterValue<ENoiseTrekMode>)
              && ((ENoiseTrekMode)value).Equals(((ITransmitterValue<ENoiseTrekMode>)m_Value).Value)))
            continue;

          AddEnumValue(value, typeof(T));
        }
      }
      else if (typeof(EStartMeasureMode) == typeof(T))
      {
        foreach (var value in Enum.GetValues(typeof(EStartMeasureMode)))
        {
          // FastFood is skipped when the flag is missing, irrelevant or false, unless FastFood is
          // already the current value.
          if ((EStartMeasureMode)value == EStartMeasureMode.FastFood
            && (m_IsFastFoodModeEnabled == null
              || m_IsFastFoodModeEnabled.IsIrrelevant || !m_IsFastFoodModeEnabled.Value)
            && !((m_Value is ITransmitterValue<EStartMeasureMode>)
              && ((EStartMeasureMode)value).Equals(((ITransmitterValue<EStartMeasureMode>)m_Value).Value)))
            continue;

          AddEnumValue(value, typeof(T));
        }
      }
      // if we have a list of supported values use them
      else if (m_Value.SupportedValues != null)
      {
        // Only the values the transmitter reports as supported are offered.
        foreach (var transmitterValue in m_Value.SupportedValues)
        {
          AddEnumValue(transmitterValue, typeof(T));
        }
      }
      else
      {
        foreach (var value in Enum.GetValues(typeof(T)))
        {
          AddEnumValue(value, typeof(T));
        }
      }

      // Raised after the list is rebuilt so that bound views refresh the choices.
      OnPropertyChanged(() => EnumValues);
    }

    /// <summary>
    /// The value is dynamic, so the Enum.GetName overload is resolved at runtime. A value with no
    /// defined name in the enum gives null and is logged and skipped. Otherwise the member name is
    /// the key for a text in the UIDevices category, and that text is stored with the original
    /// value.
    /// </summary>
    private void AddEnumValue(dynamic value, Type type)
    {
      var valueObj = Enum.GetName(type, value);

      if (valueObj == null)
      {
        s_Log.LogError(string.Format("Could not found {0} in enum {1}", value, type));
        return;
      }

      var localizedValue = Localizator.GetText(ECategory.UIDevices, valueObj);
      EnumValues.Add(new CommonValue(localizedValue, value));
    }

    #endregion
  }
}
