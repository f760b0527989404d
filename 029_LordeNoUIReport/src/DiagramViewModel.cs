/*
 * Renders one quantity's chart into bitmap bytes for the report. The constructor sets up a static
 * chart config for the given logger column and unsubscribes it. It then shows the entry of each
 * active-data-set channel, or hides non-physical ones when physicalChannelsOnly is set.
 * GetReportDiagram exports that config at width and height multiplied by factor and wraps the
 * bytes with a description.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using SciChart.Charting.Visuals.Axes;


// ReSharper disable ImplicitlyCapturedClosure

namespace LordeNo.UI.Report
{
    public class DiagramViewModel : SelectionViewModelBase
    {
        private readonly DiagramConfigMeasurementViewModel m_DiagramConfig;

        public DiagramViewModel(ELoggerCol propertyloggerCol, bool physicalChannelsOnly) : base("")
        {
            m_DiagramConfig = new DiagramConfigMeasurementViewModel(ChartInteractionMode.Static);
            m_DiagramConfig.Unsubscribe();

            m_DiagramConfig.Position = 1;
            m_DiagramConfig.ShowXAxis = true;
            m_DiagramConfig.Property = propertyloggerCol;

            foreach (var channel in ActiveDataSet.Channels)
            {
                var entry = m_DiagramConfig.Entries.FirstOrDefault(oneElem => Equals(oneElem.Channel, channel));

                // Channels that have no matching entry in the config are skipped and keep their
                // default visibility.
                if (entry == null)
                {
                    continue;
                }

                if (physicalChannelsOnly && channel.ChannelType != EChannelType.Physical)
                {
                    entry.IsVisible = false;
                }
                else
                {
                    entry.IsVisible = true;
                }
            }
        }

        public ReportDiagram GetReportDiagram(int width, int height, int factor)
        {
            var exportChart = new ExportChartViewModel(m_DiagramConfig);

            var bytes = exportChart.GetBitmapBytes(width * factor, height * factor);

            // The description comes from the first entry in the list whether it is visible or not;
            // with no entries it is an empty string.
            var firstVisible = m_DiagramConfig.Entries.FirstOrDefault();
            var description = firstVisible != null ? firstVisible.Series.SeriesModel.LongDescription : string.Empty;
            // The result carries NoCol and no row count; callers set Rows themselves.
            return new ReportDiagram(description, bytes, ELoggerCol.NoCol);
        }
    }
}
