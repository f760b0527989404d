/*
 * Gathers what a chart image export needs: the diagram, a set of scaled layout values, optional
 * image context entries, and data set names paired with brushes. The three constructors differ
 * only in how the layout values are made. They are either scaled to a given size, supplied
 * ready-made, or left at the report defaults with no image context. CopyToClipboard and
 * GetBitmapBytes each build a new ExportChartControl over this view model, which does the
 * rendering.
 */
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace LordeNo.UI.Common
{
    public class ExportChartViewModel : SelectionViewModelBase
    {
        public DiagramConfigMeasurementViewModel Diagram { get; private set; }

        public ChartExportSizesViewModel ExportSettings { get; set; }

        public List<ImageContext> ImageContext { get; private set; }

        public ExportChartViewModel(
            DiagramConfigMeasurementViewModel diagram, 
            int width, 
            int height, 
            IEnumerable<ImageContext> imageContexts)
            : this(diagram, CreateSizesViewModel(width, height), imageContexts)
        {
        }

        public ExportChartViewModel(
            DiagramConfigMeasurementViewModel diagram,
            ChartExportSizesViewModel exportSettings,
            IEnumerable<ImageContext> imageContexts)
            : base("")
        {
            this.Diagram = diagram;
            this.ExportSettings = exportSettings;
            // Copies the sequence into a new list, so later changes to the caller's sequence do
            // not show here.
            this.ImageContext = new List<ImageContext>(imageContexts);
         }

        public ExportChartViewModel(DiagramConfigMeasurementViewModel diagram)
            : this(diagram, CreateSizesViewModel(), Enumerable.Empty<ImageContext>())
        {
        }

        static ChartExportSizesViewModel CreateSizesViewModel()
        {
            // Report variant left at its unscaled defaults, since Calculate is not called.
            var result = new ChartExportSizesViewModel(true);
            return result;
        }

        static ChartExportSizesViewModel CreateSizesViewModel(int width, int height)
        {
            // Non-report variant scaled to the requested size, for example font 36 at width 2560.
            var result = new ChartExportSizesViewModel();
            result.Calculate(width, height);
            return result;
        }

        #region Computed Props

        public IEnumerable<TextAndBrush> DataSetsAndColors
        {
            get
            {
                // Keeps the ActiveAndCompareSetsSorted order. The color comes from the data set's
                // index in ActiveDeviceData.DataSets when the colorizer is active; otherwise every
                // entry is black.
                return this.ActiveAndCompareSetsSorted.Select(s =>
                   new TextAndBrush(
                   ActiveDeviceData.GetDataSetName(s, SelectionNameLength.Long, false),
                   new SolidColorBrush(TabViewModelBase.DataSetColorizer.IsActive ? DataSetColorizerViewModel.GetColor(ActiveDeviceData.DataSets.IndexOf(s)) : Colors.Black)));
            }
        }

        #endregion

        public void CopyToClipboard(int width, int height)
        {
            // A new control is built for each call, so it renders the current state of this view
            // model.
            var exportChartControl = new ExportChartControl(this); 
            exportChartControl.CopyToClipboard(width, height);
        }

        public byte[] GetBitmapBytes(int width, int height)
        {
            var exportChartControl = new ExportChartControl(this);
            return exportChartControl.GetBitmap(width, height);
        }
    }

    /// <summary>
    /// Immutable pair of text and brush, produced by DataSetsAndColors.
    /// </summary>
    public class TextAndBrush
    {
        public TextAndBrush(string text, Brush brush)
        {
            this.Text = text;
            this.Brush = brush;
        }

        public string Text { get; private set; }
        
        public Brush Brush { get; private set; }
    }
}
