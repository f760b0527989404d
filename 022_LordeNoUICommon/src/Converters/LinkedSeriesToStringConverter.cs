/*
 * Joins the names of linked diagram entries into one string via TextFormatting.GetAxisTitle, with
 * the separator chosen by the converter parameter. Both an ObservableCollection of
 * DiagramEntryViewModel and one of DiagramEntryBaseViewModel are accepted and copied into a single
 * base-typed list. Anything else, or an empty collection, yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace LordeNo.UI.Common.Converters
{
    /// <summary>
    /// Returns a string of series names
    /// </summary>
    public class LinkedSeriesToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A common base-typed list lets both accepted collection types go to the same
            // formatting call.
            var series = new List<DiagramEntryBaseViewModel>();
            if (value is ObservableCollection<DiagramEntryViewModel>)
            {
                var observableSeries = value as ObservableCollection<DiagramEntryViewModel>;
                series.AddRange(observableSeries);
            }
            else if (value is ObservableCollection<DiagramEntryBaseViewModel>)
            {
                var observableSeriesBase = value as ObservableCollection<DiagramEntryBaseViewModel>;
                series.AddRange(observableSeriesBase);
            }
            else
            {
                return string.Empty;
            }
            if (series.Count == 0)
            {
                return string.Empty;
            }

            // Newline is the default, so a missing or non-string parameter gives one name per
            // line.
            string separator = Environment.NewLine;
            if ((parameter != null) && (parameter is string))
            {
                // Lower-cased before matching, so "CommaAndSpace" selects ", "; "wrap" and any
                // unknown word both fall back to a newline.
                string whichSeparator = ((string)parameter).ToLower();
                switch (whichSeparator)
                {
                    case "space":
                        separator = " ";
                        break;
                    case "commaandspace":
                        separator = ", ";
                        break;
                    case "wrap":
                        separator = Environment.NewLine;
                        break;
                    default:
                        separator = Environment.NewLine;
                        break;
                }
            }
            return TextFormatting.GetAxisTitle(series, false, separator);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
