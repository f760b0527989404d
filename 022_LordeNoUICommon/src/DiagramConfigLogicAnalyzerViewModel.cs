/*
 * Builds a logic-analyzer chart in which each added binary series gets its own axis with a hidden
 * unit, digital and vertically stacked, with a fixed 0..1 range. Chart markers are hidden when the
 * LogicAnalyserView configuration turns them off.
 */
using LordeNo.Contracts.Common;
using LordeNo.Configuration.Contracts;

namespace LordeNo.UI.Common
{
    public class DiagramConfigLogicAnalyzerViewModel : DiagramConfigWithEntriesViewModel
    {
        #region Constructors

        public DiagramConfigLogicAnalyzerViewModel()
          : base(ChartInteractionMode.Full)
        {

        }

        #endregion

        /// <summary>
        /// The axis id is the entry count before adding, so the third series gets axis "2". The
        /// axis and the entry are linked in both directions before both are added.
        /// </summary>
        public void AddSeries(SeriesOfMeasurementViewModel binarySeries)
        {
            var axisConfig = new AxisConfigurationViewModel(Entries.Count.ToString());
            axisConfig.IsHiddenUnit = true;
            axisConfig.IsDigital = true;
            axisConfig.IsVerticallyStacked = true;
            axisConfig.AutoRange = false;

            var entry = new DiagramEntryViewModel(binarySeries, true);
            if (!ViewModelBase.CurrentConfig.LogicAnalyserView.ShowChartMarkers)
            {
                entry.RenderSeries.MarkerType = EDiagramSymbols.None;
            }

            entry.SetAxisConfig(axisConfig);

            axisConfig.LinkedEntries.Add(entry);
            axisConfig.SetRange(0, 1);
            axisConfig.UpdateAxisTitle();

            AxisConfigs.Add(axisConfig);
            Entries.Add(entry);
        }
    }
}
