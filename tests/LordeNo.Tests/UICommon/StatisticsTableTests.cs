/*
 * Tests for two view models: the statistics table's tri-state column groups and the diagnostics
 * x-axis label provider. Setting ShowAll or ShowMinMax to true switches its columns on, and one
 * differing column makes the group read null. QualityOnly counts inverted for ShowAll. The last
 * test checks that a tick context reused for a new value gets that value's label info.
 */
using LordeNo.UI.Common;
using Xunit;

namespace LordeNo.Tests.UICommon
{
    /// <summary>
    /// The column choice of the statistics table: "show all" and "show min/max" are tri-state
    /// groups over the single columns.
    /// </summary>
    public class StatisticsTableTests
    {
        [Fact]
        public void ShowAll_TurnsEveryColumnOn_AndOneColumnOffMakesItMixed()
        {
            var table = new StatisticsTableViewModel();

            table.ShowAll = true;
            Assert.True(table.ChannelVisible && table.MeanVisible && table.MaxAtVisible && table.UnitsVisible);
            Assert.False(table.QualityOnly);
            Assert.True(table.ShowMinMax);

            // Turning one min/max column off leaves both groups mixed, so they read null rather
            // than false; turning it back on restores true.
            table.MinVisible = false;

            Assert.Null(table.ShowMinMax);
            Assert.Null(table.ShowAll);

            table.MinVisible = true;

            Assert.True(table.ShowMinMax);
            Assert.True(table.ShowAll);
        }

        [Fact]
        public void QualityOnly_CountsInvertedForShowAll()
        {
            var table = new StatisticsTableViewModel();
            table.ShowAll = true;

            // QualityOnly counts inverted for ShowAll, so true here makes ShowAll mixed, while
            // ShowMinMax, which does not cover it, stays true.
            table.QualityOnly = true;

            Assert.Null(table.ShowAll);
            Assert.True(table.ShowMinMax);
        }

        [Fact]
        public void ShowMinMax_SetToNull_LeavesTheColumns()
        {
            var table = new StatisticsTableViewModel();
            table.ShowMinMax = true;

            // Null is the mixed state, so assigning it must keep the columns that the earlier true
            // switched on.
            table.ShowMinMax = null;

            Assert.True(table.PointsVisible && table.MaxMinVisible);
        }

        [Fact]
        public void DiagnosticsAxis_AReusedTickGetsTheLabelOfItsNewValue()
        {
            var day = new System.DateTime(2024, 1, 1);
            var labels = new[] { new DiagnosticsLabelInfo("A", day, day, true), new DiagnosticsLabelInfo("B", day, day, false) };
            var provider = new DiagnosticsXAxisLabelProvider();
            provider.SetLabelInfos(labels);

            var tick = provider.CreateDataContext(0.0);

            // The tick made for 0.0 (label A) is reused for 1.0 and must now return the second
            // entry, B.
            Assert.Same(labels[1], provider.UpdateDataContext(tick, 1.0));
        }
    }
}
