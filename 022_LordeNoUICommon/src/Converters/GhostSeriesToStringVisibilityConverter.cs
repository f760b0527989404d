/*
 * Decides whether the ghost-series summary is displayed, returning Visible only when the bound
 * List of IDiagramSeriesConfig has at least one element whose Show flag is true. A null value,
 * another type, an empty list or a list with nothing shown gives Collapsed, matching the cases
 * where the text converter returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using LordeNo.Localization;

namespace LordeNo.UI.Common.Converters
{
    public class GhostSeriesToStringVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var showGhostSeries = value as List<LordeNo.Configuration.Contracts.IDiagramSeriesConfig>;
            if (showGhostSeries == null)
            {
                return Visibility.Collapsed;
            }
            if (showGhostSeries.Count == 0)
            {
                return Visibility.Collapsed;
            }

            // Same filter as the text converter, so visibility and the summary text agree.
            IEnumerable<LordeNo.Configuration.Contracts.IDiagramSeriesConfig> anyFilteredSeries =
                new List<LordeNo.Configuration.Contracts.IDiagramSeriesConfig>(showGhostSeries.Where(oneElem =>
                {
                    return oneElem.Show == true;
                }));
            return anyFilteredSeries.Any() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
