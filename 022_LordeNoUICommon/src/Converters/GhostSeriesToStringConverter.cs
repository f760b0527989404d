/*
 * Builds a one-line text summary of the diagram series whose Show flag is true, for a WPF binding.
 * The bound list is filtered to shown series, grouped by logger column id, and each group becomes
 * its sorted channel numbers followed by a localized description of that column. A null, empty or
 * all-hidden list yields an empty string. ConvertBack is not supported and throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using LordeNo.Localization;

namespace LordeNo.UI.Common.Converters
{
    public class GhostSeriesToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a List of IDiagramSeriesConfig is accepted; any other collection type, even one
            // with the same elements, falls through as null.
            var showGhostSeries = value as List<LordeNo.Configuration.Contracts.IDiagramSeriesConfig>;
            if (showGhostSeries == null)
            {
                return string.Empty;
            }
            if (showGhostSeries.Count == 0)
            {
                return string.Empty;
            }

            // Materialised into a new list so the Any check and the grouping below run over one
            // fixed snapshot of the filter.
            IEnumerable<LordeNo.Configuration.Contracts.IDiagramSeriesConfig> anyFilteredSeries =
                new List<LordeNo.Configuration.Contracts.IDiagramSeriesConfig>(showGhostSeries.Where(oneElem =>
                {
                    return oneElem.Show == true;
                }));
            if (!anyFilteredSeries.Any())
            {
                return string.Empty;
            }

            // Groups come out in the order their column id first appears in the filtered list, so
            // the text follows the bound list's order.
            var anyFilteredGroupedSeries = anyFilteredSeries.GroupBy(oneElem =>
            {
                return oneElem.PropertyLoggerColId;
            });

            // The result starts with a non-empty localized label, so the two-space gap below is
            // also added before the first group.
            string result = Localizator.GetText(ECategory.Common, "CommonNotAvailable") + ":";

            IOrderedEnumerable<LordeNo.Configuration.Contracts.IDiagramSeriesConfig> anyFilteredSortedSeries;
            string channelString;
            string decription;
            // ReSharper disable once LoopCanBePartlyConvertedToQuery
            // => For better readability
            foreach (var oneGroup in anyFilteredGroupedSeries)
            {
                // Example: a group holding channels 3 and 1 for one column gives "1,3", and the
                // result becomes "<label>:  1,3: <description>".
                anyFilteredSortedSeries = oneGroup.OrderBy(oneElem =>
                {
                    return oneElem.Channel;
                });
                channelString = string.Empty;
                foreach (var oneElem in anyFilteredSortedSeries)
                {
                    if (channelString.Length != 0)
                    {
                        channelString += ",";
                    }
                    channelString += oneElem.Channel;
                }
                if (result.Length != 0)
                {
                    result += "  ";
                }

                // The group key is cast to ELoggerCol, so PropertyLoggerColId is expected to hold
                // a value of that enum; the resulting resource id is then turned into localized
                // text.
                decription =
                    Definitions.ColConversions.GetRIDFromLoggerCol(
                        (LordeNo.Contracts.Common.ELoggerCol) oneGroup.Key);

                result += channelString + ": " + Localizator.GetDescriptionFromRID(decription);
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
