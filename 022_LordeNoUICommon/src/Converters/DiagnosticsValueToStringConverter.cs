using System;
using LordeNo.Contracts.Common;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Dieser Konverter formatiert den DiagnosticsValue als reinen Zahlenwert (ohne Einheit) entsprechend der Anzahl Dezimalstellen
    /// </summary>
    public class DiagnosticsValueToStringConverter : IMultiValueConverter
  {
    /// <summary>
    /// Konvertiert DiagnosticsValue (DefaultValue, typ double) in den formatierten Wert, BindingValue[0] ist DiagnosticsValue
    /// und BindingValue[1] ist Diagnostics
    /// </summary>
    /// <param name="values">Bindingwerte</param>
    /// <param name="targetType">Nicht benötigt</param>
    /// <param name="parameter">Optional, falls "long" enthalten, dann long format, falls "difference" enthalten, dann Differenzwert</param>
    /// <param name="culture">Nicht benötigt</param>
    /// <returns>Den formatierten Wert, "n/a" bei NaN oder bei einem Fehler "Error!"</returns>
    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Die beiden Bindungswerte (DiagnosticsValue, Diagnostics) werden erwartet und vom Typ
      if (values == null || values.Length != 2 || values[0] is not double
      || values[1] is not SeriesOfMeasurementViewModel)
      {
        return "Error!";
      }

      // Wenn der DiagnosticsValue NaN ist, geben wir sofort n/a zurück
      if (double.IsNaN((double)values[0]))
      {
        return "n/a";
      }

      // Parameter auslesen, ob als Parameter ein verständlicher Text gebunden wurde
      bool longformat = false;

      // Binding-Werte in die beiden Bestandteile zerlegen
      var serie = (SeriesOfMeasurementViewModel)values[1];
      double valueDouble;

      // Format aus dem Parameter lesen
      // Bei der Differenz-Achse des 2x2-Overlays => Messgröße noch um den Offset bereinigen
      string format = (parameter != null && parameter is string) ? ((string)parameter).ToLower() : String.Empty;
      bool isDifferenceAxis = format.Contains("difference");
      longformat = format.Contains("long");
      // The difference conversion applies either when the parameter asks for it or when the series
      // itself is a difference series.
      valueDouble = serie.Unit.FromDefaultValue((double)values[0], isDifferenceAxis || serie.SeriesModel.IsDifferenceSeries);

      // The decimal places come from the series unit, not from the parameter.
      var result = NumericFormattingHelper.GetFormattedValue(valueDouble, serie.Unit.DecimalPlaces, longformat);

      return result;
    }

    public object[] ConvertBack(object value, Type[] targetTypes,
                                object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
