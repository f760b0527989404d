/*
 * Supplies the code-behind and custom SciChart parts for a chart resource dictionary. A Loaded
 * handler hands a Grid to the SurfaceLogicAnalyzerWrapper that contains it. The custom parts are a
 * box annotation stretched to the full surface height, an X-axis drag modifier that reacts only to
 * master mouse events, and a box-plot series that draws whiskers, a quartile box and a median
 * line. The label types work as a pair: SetLabelInfos stores the list that CreateDataContext
 * indexes by whole-number X values to produce tick labels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SciChart.Charting;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Visuals.Axes;
using SciChart.Drawing.Common;
using System.Windows.Media;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Data.Model;
using SciChart.Charting.Model.DataSeries;
using SciChart.Core.Framework;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes.LabelProviders;
using System;
using SciChart.Core.Utility.Mouse;
using System.Collections.Generic;
using LordeNo.Localization;

namespace LordeNo.UI.Common {
    public partial class SciChartDictionary : ResourceDictionary {
        /// <summary>
        /// Does nothing unless the sender is a Grid with a SurfaceLogicAnalyzerWrapper ancestor, so
        /// it is harmless on grids used elsewhere in the dictionary.
        /// </summary>
        private void Grid_Loaded( object sender, RoutedEventArgs e ) {
            var grid = sender as Grid;
            if (grid == null) return;

            var lac = grid.FindAncestor<SurfaceLogicAnalyzerWrapper>();
            if (lac == null) return;

            lac.SetYAxesVerticallyStackedGrid(grid);
        }
    }

    /// <summary>
    /// Box annotation whose vertical extent ignores its Y values: before base placement, Y1 is
    /// forced to the top (0) and Y2 to the modifier surface's height, so only X1/X2 from the data
    /// position it.
    /// </summary>
    public class BoxAnnotationOverFullYRange
        : BoxAnnotation {
        protected override void PlaceAnnotation( SciChart.Charting.Visuals.Annotations.AnnotationCoordinates coordinates ) {
            coordinates.Y1Coord = 0;
            coordinates.Y2Coord = ModifierSurface.ActualHeight;
            base.PlaceAnnotation(coordinates);
        }
    }

    /// <summary>
    /// Mouse down, move and up reach the base drag logic only when the event is master. Events
    /// relayed to other charts in a shared modifier group arrive with IsMaster false, so only the
    /// chart under the mouse drags its X axis.
    /// </summary>
    public class CustomXAxisDragModifier : XAxisDragModifier {
        public override void OnModifierMouseDown( ModifierMouseArgs e ) {
            if (e.IsMaster == false) return;
            base.OnModifierMouseDown(e);
        }

        public override void OnModifierMouseUp( ModifierMouseArgs e ) {
            if (e.IsMaster == false) return;
            base.OnModifierMouseUp(e);
        }

        public override void OnModifierMouseMove( ModifierMouseArgs e ) {
            if (e.IsMaster == false) return;
            base.OnModifierMouseMove(e);
        }
    }

    // Description: implement a custom RenderableSeries type using the rendering framework
    public class DiagnosticsBoxPlotRenderableSeries : FastBoxPlotRenderableSeries {
        /// <summary>
        /// Draws one box-and-whisker glyph per point, and only when all five values (min, lower
        /// quartile, median, upper quartile, max) are non-NaN; any point with a NaN is skipped
        /// entirely.
        /// </summary>
        protected override void InternalDraw( IRenderContext2D renderContext, IRenderPassData renderPassData ) {
            bool verticalChart = renderPassData.IsVerticalChart;
            double cornerRadius = 0d;

            // The cast to BoxPointSeries below relies on this check that the series holds
            // BoxSeriesPoint data.
            AssertDataPointType<BoxSeriesPoint>("BoxDataSeries");

            BoxPointSeries pointSeries = CurrentRenderPassData.PointSeries as BoxPointSeries;

            int count = pointSeries.Count;
            // Pixel width of each box, derived from the X spacing of the points and the
            // DataPointWidth fraction.
            int datapointWidth = GetDatapointWidth(renderPassData.XCoordinateCalculator, pointSeries, DataPointWidth);

            using(IPen2D seriesPen = renderContext.CreatePen(Stroke, AntiAliasing, (float)StrokeThickness, Opacity, null, PenLineCap.Round)) {
                // The median line uses this pen, which is 2 pixels thicker than the outline; with
                // StrokeThickness 1 the median is drawn 3 pixels wide.
                using (IPen2D whiskerPen = renderContext.CreatePen(Stroke, AntiAliasing, (float)(StrokeThickness + 2), Opacity, null, PenLineCap.Round)) {
                    using(IBrush2D fillBrush = renderContext.CreateBrush(Fill, Opacity)) {
                        ISeriesDrawingHelper drawingHelper = SeriesDrawingHelpersFactory.GetSeriesDrawingHelper(renderContext, CurrentRenderPassData);

                        for(int i = 0; i < count; i++) {
                            GenericPoint2D<BoxSeriesPoint> point = pointSeries[i] as GenericPoint2D<BoxSeriesPoint>;
                            double xVal = point.X;
                            double minVal = point.YValues.Min;
                            double lowerVal = point.YValues.LowerQuartile;
                            double midVal = point.YValues.Y;
                            double upperVal = point.YValues.UpperQuartile;
                            double maxVal = point.YValues.Max;

                            if(!double.IsNaN(minVal) && !double.IsNaN(lowerVal) && !double.IsNaN(midVal) && !double.IsNaN(upperVal) && !double.IsNaN(maxVal)) {
                                // Draw I-shape from min to lower, mid to upper quartile and upper quartile to max
                                double x = renderPassData.XCoordinateCalculator.GetCoordinate(xVal);
                                // minValCoord holds the pixel position of the maximum and
                                // maxValCoord that of the minimum. The "MAX" line therefore runs
                                // from the maximum to the upper quartile, and the "MIN" line from
                                // the lower quartile to the minimum.
                                double minValCoord = renderPassData.YCoordinateCalculator.GetCoordinate(maxVal);

                                double upperValCoord = renderPassData.YCoordinateCalculator.GetCoordinate(upperVal);
                                double midValCoord = renderPassData.YCoordinateCalculator.GetCoordinate(midVal);
                                double lowerValCoord = renderPassData.YCoordinateCalculator.GetCoordinate(lowerVal);
                                double maxValCoord = renderPassData.YCoordinateCalculator.GetCoordinate(minVal);

                                double WhiskerWidth = datapointWidth;
                                // Half-width centres the box on x; for a width of 20 at x = 100
                                // the box spans 90 to 110.
                                double w2 = WhiskerWidth * 0.5;
                                double x1 = x - w2;
                                double x2 = x + w2;

                                // MAX
                                drawingHelper.DrawLine(TransformPoint(new Point(x, minValCoord), verticalChart), TransformPoint(new Point(x, upperValCoord), verticalChart), seriesPen);
                                // MIN
                                drawingHelper.DrawLine(TransformPoint(new Point(x, lowerValCoord), verticalChart), TransformPoint(new Point(x, maxValCoord), verticalChart), seriesPen);
                                // Box from lower -> upper quartile
                                drawingHelper.DrawBox(TransformPoint(new Point(x1, lowerValCoord), verticalChart), TransformPoint(new Point(x2, upperValCoord), verticalChart), fillBrush, seriesPen, cornerRadius);

                                // The median is drawn only when there is a visible stroke. It is
                                // inset 1 pixel at each end so it stays inside the box outline.
                                if(StrokeThickness > 0) {
                                    // Median line across the box
                                    drawingHelper.DrawLine(TransformPoint(new Point(x1 + 1, midValCoord), verticalChart), TransformPoint(new Point(x2 - 1, midValCoord), verticalChart), whiskerPen);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tick label showing the series name, start date and end date on three lines, plus a flag for
    /// the active data set.
    /// </summary>
    public class DiagnosticsLabelInfo : NumericTickLabelViewModel {
        public bool IsActiveDataSet {get; private set;}

        public DiagnosticsLabelInfo( string seriesName, DateTime startTime, DateTime endTime, bool isActiveDataSet )
            : base() {
            var startTimeString = Localizator.GetLocalizedDateTime(EDateTimeFormat.YearMonthDay, startTime);
            var endTimeString = Localizator.GetLocalizedDateTime(EDateTimeFormat.YearMonthDay, endTime);
            this.Text = string.Format("{0}{1}{2}{3}{4}", seriesName, Environment.NewLine, startTimeString, Environment.NewLine, endTimeString);
            IsActiveDataSet = isActiveDataSet;
        }
    }

    /// <summary>
    /// Maps axis values to entries of a stored label list, so the X axis can show one label per
    /// data set at positions 0, 1, 2 and so on.
    /// </summary>
    public class DiagnosticsXAxisLabelProvider : NumericLabelProvider {
        public IList<DiagnosticsLabelInfo> LabelInfos {get; private set;}

        /// <summary>
        /// Only whole-number values that index into the list get a label. For example, 2.0 gives
        /// LabelInfos[2], while 2.5, -1 and a value equal to Count give null.
        /// </summary>
        public override ITickLabelViewModel CreateDataContext( IComparable dataValue ) {
            double idx = Convert.ToDouble(dataValue);
            // The tolerance absorbs floating-point error in tick values: 1.999999 is accepted, and
            // Convert.ToInt32 then rounds it to index 2.
            if( Math.Abs(idx-Math.Round(idx))>0.00001d )
                return null;

            int i = Convert.ToInt32(idx);
            if (i < 0) return null;
            // Before SetLabelInfos is called, every value yields no label.
            if (this.LabelInfos == null) return null;
            if (i > this.LabelInfos.Count - 1) return null;

            // Returns the instance held in the list, so repeated calls for the same index share
            // one label object.
            return this.LabelInfos[i];
        }

        public override ITickLabelViewModel UpdateDataContext( ITickLabelViewModel labelDataContext, IComparable dataValue ) {
            // A reused tick gets the label for its current value, looked up in the current list.
            return CreateDataContext(dataValue);
        }

        /// <summary>
        /// Keeps the caller's list reference without copying it, so later changes to that list
        /// change the labels produced.
        /// </summary>
        public void SetLabelInfos( IList<DiagnosticsLabelInfo> labelInfos ) {
            this.LabelInfos = labelInfos;
        }
    }
}
