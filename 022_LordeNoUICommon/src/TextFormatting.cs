/*
 * Builds an axis title from diagram entries. Entries are grouped by their series' measurement
 * property, and each group is sorted by channel id. Each group becomes one fragment, and fragments
 * are joined by the delimiter. A group whose entries all share one name extension, or have none,
 * collapses into "ids: name" using the first entry's name. A group with mixed extensions lists one
 * "id: name" per visible entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LordeNo.Contracts.Common;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    public static class TextFormatting
    {
        public static string GetAxisTitle(IEnumerable<DiagramEntryBaseViewModel> entries, bool useLongName, string delimiter)
        {
            StringBuilder title = new StringBuilder();

            // group by unit > logger col
            var groupedEntries = from oneElem in entries
                                 group oneElem by oneElem.Series.Property.MeasurementProperty;

            // Groups come out in the order their first entry appears in the input.
            foreach (var linkedEntriesGroup in groupedEntries)
            {
                var linkedEntriesGroupSorted = from oneElem in linkedEntriesGroup
                                               orderby oneElem.Series.Channel.ChannelId
                                               select oneElem;

                if (linkedEntriesGroupSorted.Any())
                {
                    // The delimiter goes only between fragments, never before the first one.
                    if (title.Length > 0)
                    {
                        title.Append(delimiter);
                    }

                    // If any entry has an extension, the group goes to the extension path, which
                    // still collapses the group when every extension is the same.
                    if (linkedEntriesGroupSorted.Any(oneElem => oneElem.Series.SeriesModel.NameExtension != ESeriesNameExtension.None))
                    {
                        title.Append(ConstructTitleFragmentForPropertyWithExtension(linkedEntriesGroupSorted, useLongName, delimiter));
                    }
                    else
                    {
                        title.Append(ConstructTitleFragmentForProperty(linkedEntriesGroupSorted, useLongName));
                    }
                }

            }

            return title.ToString();
        }

        private static string ConstructTitleFragmentForPropertyWithExtension(IOrderedEnumerable<DiagramEntryBaseViewModel> linkedEntriesGroupSorted, bool useLongName, string delimiter)
        {
            // The first entry of the sorted group, meaning the lowest channel id, sets the
            // extension the others are compared against.
            ESeriesNameExtension? extension = linkedEntriesGroupSorted.First().Series.SeriesModel.NameExtension;

            if (linkedEntriesGroupSorted.All(oneElem => oneElem.Series.SeriesModel.NameExtension == extension))
            {
                return ConstructTitleFragmentForProperty(linkedEntriesGroupSorted, useLongName);
            }
            else
            {
                StringBuilder title = new StringBuilder();

                // Example with delimiter "; ": visible channels 3 and 1 with different extensions
                // give "1: <name of 1>; 3: <name of 3>". Entries that are not visible are left
                // out.
                foreach (DiagramEntryBaseViewModel linkedEntry in linkedEntriesGroupSorted)
                {
                    if (linkedEntry.IsVisible)
                    {
                        if (title.Length > 0)
                        {
                            title.Append(delimiter);
                        }

                        title.Append(linkedEntry.Series.Channel.ChannelId + ": ");
                        var name = useLongName ? linkedEntry.Series.LongSeriesName : linkedEntry.Series.SeriesName;
                        title.Append(name);
                    }
                }

                return title.ToString();
            }
        }

        /// <summary>
        /// Example: visible channels 2 and 5 and hidden channel 7 give "2,5: " followed by the
        /// name. When no entry is visible, only the name is returned, without an id prefix.
        /// </summary>
        private static string ConstructTitleFragmentForProperty(IOrderedEnumerable<DiagramEntryBaseViewModel> linkedEntriesGroupSorted, bool useLongName)
        {
            StringBuilder title = new StringBuilder();

            StringBuilder idFragment = new StringBuilder();
            foreach (DiagramEntryBaseViewModel linkedEntry in linkedEntriesGroupSorted)
            {
                if (linkedEntry.IsVisible)
                {
                    if (idFragment.Length > 0)
                    {
                        idFragment.Append(",");
                    }

                    idFragment.Append(linkedEntry.Series.Channel.ChannelId);
                }
            }

            if (idFragment.Length > 0)
            {
                idFragment.Append(": ");
            }

            // The name always comes from the first sorted entry, even when that entry is not
            // visible.
            DiagramEntryBaseViewModel omEntry = linkedEntriesGroupSorted.First();
            var name = useLongName ? omEntry.Series.LongSeriesName : omEntry.Series.SeriesName;
            title.Append(idFragment);
            title.Append(name);

            return title.ToString();
        }
    }
}
