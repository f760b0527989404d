/*
 * Turns edit-state items into display strings: names get the id of the nearest enclosing
 * ChannelProxy as a prefix, and current, default, minimum or maximum values are formatted by their
 * value type. Values that carry a unit are converted out of the default unit, then printed with
 * the unit's decimal places and its localized unit text. Doubles are rounded to five decimals in
 * invariant culture, bools become localized On/Off, and enums are looked up in localization
 * tables. GetValue tries the type-specific cases in a fixed order and, when none matches, calls
 * GenericGetValue through reflection.
 */
using System;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
  public class EditStateValueProvider : IEditStateValueProvider
  {
    private static readonly Source s_Log = new Source("EditStateValueProvider");

    #region IEditStateValueProvider Members

    public string GetName(IEditState item)
    {
      if (item == null)
        return string.Empty;

      // Example: an item under a ChannelProxy with ChannelId 2 and LocalizedName "Flow" gives
      // "2.Flow"; without such an ancestor it gives just "Flow".
      var channelProxy = GetParentOrDefault<ChannelProxy>(item);
      var channelIdString = channelProxy == null ? string.Empty : string.Format("{0}.", channelProxy.ChannelId);

      return channelIdString + item.LocalizedName;
    }

    /// <summary>
    /// Returns the nearest ancestor of type T by recursing up Parent. The search stops with null at
    /// an ILogicSetup, whether that is the parent or the state itself, and it also stops when
    /// Parent is null, because the recursive call then gets a null state.
    /// </summary>
    private T GetParentOrDefault<T>(IEditState state) where T : class, IEditState
    {
      if (state == null)
        return null;

      var testedParent = state.Parent as T;
      if (testedParent != null)
        return testedParent;

      if (state.Parent is ILogicSetup || state is ILogicSetup)
        return null;

      return GetParentOrDefault<T>(state.Parent);
    }

    public string GetValueText(IEditState item, IUnit unit = null)
    {
      // Anything that is not an ITransmitterValueBase, null included, gives an empty string.
      if (!(item is ITransmitterValueBase))
      {
        return string.Empty;
      }

      return GetValue(((ITransmitterValueBase)item), unit);
    }

    public string GetDefaultValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null)
    {
      // item must not be null because its flags are read directly; when there is no default, or no
      // min/max in the two methods below, the result is an empty string.
      if (item.HasDefaultValue)
        return GetSpecialValue(item, it => it.DefaultValue, true, unit);
      else
        return string.Empty;
    }

    public string GetMinValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null)
    {
      if (item.HasMinMaxValues)
        return GetSpecialValue(item, it => it.MinValue, false, unit);
      else
        return string.Empty;
    }

    public string GetMaxValueText<TItem>(ITransmitterValue<TItem> item, IUnit unit = null)
    {
      if (item.HasMinMaxValues)
        return GetSpecialValue(item, it => it.MaxValue, false, unit);
      else
        return string.Empty;
    }

    #endregion

    /// <summary>
    /// Mirrors the type order of GetValue but applies it to the value picked by funcToValue;
    /// aboutDefault only matters in the final fallback.
    /// </summary>
    private static string GetSpecialValue<TItem>(ITransmitterValue<TItem> item, Func<ITransmitterValue<TItem>, TItem> funcToValue,
                                                bool aboutDefault, IUnit unit)
    {
      var itemT = item as ITransmitterValue;
      if (itemT != null)
      {
        // A unit passed by the caller wins over the item's own unit; the picked value is treated
        // as being in the default unit and converted into that unit.
        unit = unit ?? itemT.Unit;
        var realDefaultValueInDefaultUnit = unit.FromDefaultValue(Convert.ToDouble(funcToValue(item)), false);
        return GetFormattedValue(realDefaultValueInDefaultUnit, unit);
      }

      var itemDouble = item as ITransmitterValue<double>;
      if (itemDouble != null)
      {
        return Math.Round(Convert.ToDouble(funcToValue(item)), 5).ToString(System.Globalization.CultureInfo.InvariantCulture);
      }

      var itemBool = item as ITransmitterValue<bool>;
      if (itemBool != null)
      {
        return Convert.ToBoolean(funcToValue(item)) ? UI.CommonOn : UI.CommonOff;
      }

      // Enum types are only reached here if none of the interface checks above matched.
      if (typeof(TItem).IsEnum)
        return GetEnumValue(funcToValue(item));
      else
      {

        // Here, we might have real default value, non-converted (ex. integer states)
        if (aboutDefault)
          return item.LocalizedDefaultValue;
        else
          return funcToValue(item).ToString();
      }
    }

    /// <summary>
    /// The first match wins, in this order: unit-bearing value, double, bool, EUsage,
    /// EPrimaryResultId, then the reflective generic fallback.
    /// </summary>
    private string GetValue(ITransmitterValueBase transmitterBase, IUnit unit = null)
    {
      var itemT = transmitterBase as ITransmitterValue;
      if (itemT != null)
      {
        unit = unit ?? itemT.Unit;
        var realValueDefaultValueInDefaultUnit = unit.FromDefaultValue(itemT.ValueInDefaultUnit, false);
        return GetFormattedValue(realValueDefaultValueInDefaultUnit, unit);
      }

      var itemDouble = transmitterBase as ITransmitterValue<double>;
      if (itemDouble != null)
      {
        // Round double to show only 5 numbers behind the dot to prevent strange valuesz
        // detected on GUI-compare e.g. 5.6 => 5,59999 (caused of rounding error in double)
        return Math.Round(itemDouble.Value, 5).ToString(System.Globalization.CultureInfo.InvariantCulture);
      }

      var itemBool = transmitterBase as ITransmitterValue<bool>;
      if (itemBool != null)
      {
        return itemBool.Value ? UI.CommonOn : UI.CommonOff;
      }

      var itemDcuEnabled = transmitterBase as ITransmitterValue<EUsage>;
      if (itemDcuEnabled != null)
      {
        return GetEUsageValue(itemDcuEnabled);
      }

      var itemPrimaryRes = transmitterBase as ITransmitterValue<EPrimaryResultId>;
      if (itemPrimaryRes != null)
      {
        // A primary result id is first mapped to a RID, and its localized description is shown.
        var ridValue = LordeNo.Definitions.ColConversions.GetRIDFromPrimaryMeasureResult(itemPrimaryRes.Value);
        return Localizator.GetDescriptionFromRID(ridValue);
      }

      // all the others
      var method = GetType().GetMethod("GenericGetValue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
      // GenericGetValue is private static, so it is found with NonPublic|Static; closing it over
      // the runtime ValueType lets the ITransmitterValue<T> parameter bind. If it were renamed or
      // made non-static, GetMethod would return null and this line would throw.
      var methodTyped = method.MakeGenericMethod(new[] { transmitterBase.ValueType });
      return methodTyped.Invoke(this, new object[] { transmitterBase }) as string;
    }

    private static string GenericGetValue<T>(ITransmitterValue<T> transmitterValue)
    {
      // Enums go through the localization tables; every other type uses the item's own localized
      // text.
      if (typeof(T).IsEnum)
        return GetEnumValue(transmitterValue.Value);
      else
        return transmitterValue.LocalizedValue;
    }

    /// <summary>
    /// The two RID enums are looked up by member name in the RIDS category; every other type uses
    /// value.ToString() as its key in GPNames.
    /// </summary>
    private static string GetEnumValue<T>(T value)
    {
      if (typeof(EProcessOutputSourceRid) == typeof(T))
      {
        var rid = Enum.GetName(typeof(EProcessOutputSourceRid), value);
        return Localizator.GetText(ECategory.RIDS, rid);
      }
      else if (typeof(EChannelAlarmSourceRid) == typeof(T))
      {
        var rid = Enum.GetName(typeof(EChannelAlarmSourceRid), value);
        return Localizator.GetText(ECategory.RIDS, rid);
      }
      else
      {
        return Localizator.GetText(ECategory.GPNames, value.ToString());
      }
    }

    private static string GetEUsageValue(ITransmitterValue<EUsage> value)
    {
      var enumName = Enum.GetName(typeof(EUsage), value.Value);
      // Enum.GetName returns null for a value with no defined member; that case is logged and the
      // literal "<empty>" is shown.
      if (enumName == null)
      {
        s_Log.LogError(string.Format("Could not found {0} in enum {1}", value, typeof(EUsage)));
        return "<empty>";
      }

      var valueLocalized = Localizator.GetText(ECategory.GPNames, enumName);

      // Example: value Off with a default whose localized text is "X" gives "<Off text> (X)". If
      // the default is also Off, there is no default, or its text is blank, only the value text is
      // shown.
      if (value.Value == EUsage.Off && value.HasDefaultValue && value.DefaultValue != EUsage.Off)
      {
        // output the localized default value as well if the values are not the same
        var defaultEnumName = Enum.GetName(typeof(EUsage), value.DefaultValue);
        if (defaultEnumName != null)
        {
          var defaultValueLocalized = Localizator.GetText(ECategory.GPNames, defaultEnumName);
          if (!string.IsNullOrWhiteSpace(defaultValueLocalized))
          {
            valueLocalized = string.Format("{0} ({1})", valueLocalized, defaultValueLocalized);
          }
        }
      }

      return valueLocalized;
    }

    private static string GetFormattedValue(double value, IUnit gppUnit)
    {
      // With a null unit, zero decimals and an empty unit text are used, so the result still ends
      // with the separating space, e.g. "12 ".
      var decimals = gppUnit != null ? gppUnit.DecimalPlaces : 0;
      var unitText = (gppUnit != null ? Localizator.GetGPPUnit(gppUnit) : string.Empty);
      return string.Format("{0} {1}",
        GetFormattedValue(value, decimals), unitText);
    }

    private static string GetFormattedValue(double value, int decimalPlaces)
    {
      // The format string from NumericFormatting is embedded in a composite format; if it returned
      // "F2", the pattern would be "{0:F2}". No provider is passed, so the current culture
      // applies, unlike the invariant rounding paths.
      var numberFormatString = "{0:" + GetFormatString(value, decimalPlaces) + "}";
      var result = string.Format("{0}", string.Format(numberFormatString, value));
      return result;
    }

    private static string GetFormatString(double value, int decimalPlaces)
    {
      return LordeNo.Definitions.NumericFormatting.GetFormatString(value, decimalPlaces);
    }
  }
}
