/*
 * Tests for the data-view and totalizer view models that run without WPF. A virtualizing grid
 * collection is fed page by page by a stub provider. A grid row's trigger text and copy string are
 * checked. Per-channel totals are grouped by total type. The stub Rows records each page start it
 * is asked for, so the test can check which pages were loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.UI.DataView;
using LordeNo.UI.TotalizerLog;
using Xunit;

namespace LordeNo.Tests.UIViews
{
    /// <summary>
    /// View-model parts of the UI views (025-033) that run without PresentationFramework.
    /// </summary>
    public class UIViewsTests
    {
        /// <summary>
        /// Stub of 120 rows in which only the row at index 60 carries a NoData gap.
        /// </summary>
        private sealed class Rows : IItemsProvider<GridRowViewModel>
        {
            public readonly List<int> FetchedStarts = new List<int>();

            public int FetchCount()
            {
                return 120;
            }

            public IList<GridRowViewModel> FetchRange(int startIndex, int count)
            {
                // Records where each requested page starts, so the test can assert the fetch
                // order.
                FetchedStarts.Add(startIndex);
                // Math.Min trims the last page: start 100 with count 50 yields only the 20 rows
                // 100 to 119.
                return Enumerable.Range(startIndex, Math.Min(count, 120 - startIndex))
                    .Select(i => new GridRowViewModel(i + 1, i == 60 ? DataSetGapType.NoData : (DataSetGapType?)null, "date"))
                    .ToList();
            }
        }

        [Fact]
        public void DataTable_ServesRowsPageByPage_AndMarksTheRowAfterAGap()
        {
            var rows = new Rows();
            // With a page size of 50, indexes 59 and 60 fall in the page starting at 50, and 119
            // falls in the page starting at 100.
            var table = new VirtualizingCollection<GridRowViewModel>(rows, 50);

            Assert.Equal(120, table.Count);
            // The stub numbers rows as i + 1, so index 60 shows 61.
            Assert.Equal(61, table[60].Index);
            Assert.Equal(LordeNo.Localization.UI.UI.DataViewTriggerTrigger, table[60].Trigger);
            Assert.Equal(string.Empty, table[59].Trigger);
            Assert.Equal(120, table[119].Index);
            // Page 0 is never fetched, and the page at 50 appears once although indexes 60 and 59
            // are both read, so a loaded page is kept.
            Assert.Equal(new[] { 50, 100 }, rows.FetchedStarts);
        }

        [Theory]
        [InlineData(DataSetGapType.NoData, "DataViewTriggerTrigger")]
        [InlineData(DataSetGapType.RestartWithoutReset, "DataViewTriggerRestart")]
        public void GapTypes_GiveTheirTriggerText(DataSetGapType gap, string key)
        {
            var row = new GridRowViewModel(1, gap, "date");
            row.AddCol("1.5", "1.50", ELogValueState.Valid, ELoggerCol.VolumeFlow, GPP.VolumeFlow);
            row.AddCol("n/a", "n/a", ELogValueState.NeverSet, ELoggerCol.SoundSpeed, GPP.SoundSpeed);

            Assert.Equal(LordeNo.Localization.UI.UI.ResourceManager.GetString(key), row.Trigger);
            // The copy string joins index, date and the first value string of each column with
            // semicolons; the formatted "1.50" is not used.
            Assert.Equal("1;date;1.5;n/a", row.ColDataForCopy);
        }

        [Fact]
        public void Totals_ArePerChannel_ForTheirOwnTotalType()
        {
            var volume = new TotalDefinition(ETotalType.TotalVolume, ELoggerCol.VolumeFlow, ELoggerCol.VolumePos, ELoggerCol.VolumeNeg);
            var mass = new TotalDefinition(ETotalType.TotalMass, ELoggerCol.MassFlow, ELoggerCol.MassPos, ELoggerCol.MassNeg);
            var totals = new[]
            {
                new Total(volume, "A", DateTime.Today, DateTime.Now) { TotalPositive = 5, TotalNegative = -1, TotalOverall = 4 },
                new Total(volume, "B", DateTime.Today, DateTime.Now) { TotalPositive = 2, TotalNegative = 0, TotalOverall = 2 },
                new Total(mass, "C", DateTime.Today, DateTime.Now) { TotalPositive = 1, TotalNegative = 0, TotalOverall = 1 },
            };
            // Single requires exactly one group, so only totals of one total type may be passed
            // here.
            var volumeTotals = new PropertyTotalViewModel(totals.Where(t => t.TotalDefinition == volume).GroupBy(t => t.TotalDefinition.Type).Single(), "Set 1");

            // Calculate receives all totals, mass included, yet channel C stays unavailable
            // because its total belongs to the mass definition.
            volumeTotals.Calculate(totals);

            Assert.True(volumeTotals.ChannelAAvailable);
            Assert.True(volumeTotals.ChannelBAvailable);
            Assert.False(volumeTotals.ChannelCAvailable);
            Assert.Equal(3, volumeTotals.TotalRows.Count);
            // The title ends with the set name in parentheses.
            Assert.EndsWith("(Set 1)", volumeTotals.Title);
        }
    }
}
