/*
 * Keeps a SciChart surface in step with a DiagramConfigBaseViewModel. ConnectToConfiguration
 * subscribes to the config, its AxisConfigs collection and each axis config. A change of IsVisible
 * then drives FillChart, which creates the render surface, modifiers and one NumericAxis per axis
 * config, or ClearChart, which tears all of that down again. Edits to an axis config are copied
 * onto the NumericAxis with the same Id. Range changes made on an axis flow back to the config
 * through YAxis_VisibleRangeChanged. Setting ChartExportSizes restyles axis fonts for export, and
 * subclasses supply UnloadInternal, which runs before the base unload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using LordeNo.Configuration.Contracts;
using LordeNo.UI.Common.Converters;
using LordeNo.UI.Common.View.SciChart;
using SciChart.Charting;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Numerics.TickProviders;
using SciChart.Charting.Visuals;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;
using SciChart.Charting.Visuals.Events;
using SciChart.Charting.Visuals.RenderableSeries;
using SciChart.Core.Utility.Mouse;
using SciChart.Data.Model;
using SciChart.Drawing;
using SciChart.Drawing.HighSpeedRasterizer;
using GardeVik.Tools.TraceLog;
using LordeNo.Localization.UI;
using AxisMode = LordeNo.Configuration.Contracts.EAxisOrientation;
using Color = System.Windows.Media.Color;


namespace LordeNo.UI.Common
{
    public abstract class SurfaceBaseWrapper : SciChartSurface
    {
        /// <summary>
        /// Name of the mouse event group joined through MouseManager.SetMouseEventGroup, so that
        /// visible surfaces in the same group share mouse events. OnApplyTemplate and FillChart
        /// join it, and ClearChart leaves it by setting the group to null.
        /// </summary>
        private const string ChartGroupForVisibleChartsOnly = "MyGroup";
        protected static readonly Source Log = new Source("LordeNo.UI.Common.SciChartSurfaceWrapperBase");

        /// <summary>
        /// Only a change to a non-null value acts, by re-applying the export look to every axis
        /// through ChartExportEnabled. Setting it back to null leaves the current axis styling as
        /// it is.
        /// </summary>
        public static readonly DependencyProperty ChartExportSizesProperty =
           DependencyProperty.Register("ChartExportSizes",
               typeof(ChartExportSizesViewModel),
               typeof(SurfaceBaseWrapper),
               new PropertyMetadata(null, ChartExportSizesPropertyChanged)
               );

        /// <summary>
        /// One converter instance, shared by all surfaces, used by the multi-binding in
        /// SetQualityGridLinesPanel.
        /// </summary>
        private static readonly QualityToBackGroundConverter s_QualityToBackGroundConverter = new QualityToBackGroundConverter();

        protected readonly Color SeriesGapColor = Colors.Red;

        /// <summary>
        /// Loaded once when the type is initialized, and the static styles below are read from it
        /// by key. A key missing from the dictionary yields a null style rather than an exception.
        /// </summary>
        protected static readonly ResourceDictionary SciChartResourceDictionary =
            new ResourceDictionary { Source = new Uri("/LordeNo.UI.Common;component/View/Dictionaries/SciChartDictionary.xaml", UriKind.RelativeOrAbsolute) };
        protected static readonly Style SciChartSurfaceStyle = (Style)SciChartResourceDictionary["SciChartSurfaceStyle"];
        private static readonly Style s_YAxisStyle = (Style)SciChartResourceDictionary["AxisStyle"];
        private static readonly Style s_YAxisTitleStyle = (Style)SciChartResourceDictionary["YAxisTitleWithWrapStyle"];
        private static readonly Style s_YAxisTitleHorizontalStyle = (Style)SciChartResourceDictionary["YAxisTitleHorizontalStyle"];
        private static readonly Style s_DateTimeAxisStyle = (Style)SciChartResourceDictionary["DateTimeAxisStyle"];

        /// <summary>
        /// Set by ConnectToConfiguration and nulled by DisconnectFromConfiguration. The event
        /// handlers dereference it without a null check, which holds because Disconnect
        /// unsubscribes every handler before clearing it.
        /// </summary>
        private DiagramConfigBaseViewModel m_Configuration;

        /// <summary>
        /// Template parts found in OnApplyTemplate, and null until the template is applied.
        /// YAxes_OnCollectionChanged reorders their items, and the size properties report their
        /// actual size.
        /// </summary>
        private AxisArea m_LeftAxisArea;
        private AxisArea m_RightAxisArea;

        /// <summary>
        /// AddAxis adds a row to this grid for each vertically stacked axis, so it must be assigned
        /// before such an axis is added.
        /// </summary>
        protected Grid YAxesVerticallyStackedGrid;
        protected Canvas ChartAdornerCanvas;

        /// <summary>
        /// Holds an axis whose config was removed while series still referenced its Id. That axis
        /// is left in YAxes rather than removed.
        /// </summary>
        protected IAxis PendingAxisForDeletion;

        static SurfaceBaseWrapper()
        {
            // A static setting of the SciChart library, so it applies to every surface in the
            // process. It is set once, on first use of this type.
            TextureCache.MaxItemsCount = 16;
        }

        protected SurfaceBaseWrapper()
        {
            // The ModifierGroup has to exist before ChartModifiers is assigned, because that
            // property's setter casts ChartModifier to ModifierGroup.
            Annotations = new AnnotationCollection();
            RenderableSeries = new ObservableCollection<IRenderableSeries>();
            ChartModifier = new ModifierGroup();
            ChartModifiers = new ObservableCollection<IChartModifier>();
            YAxes = new AxisCollection();
            // Only Move actions on YAxes are acted on; see YAxes_OnCollectionChanged.
            YAxes.CollectionChanged += YAxes_OnCollectionChanged;
        }


        /// <summary>
        /// Gets or sets the chart <see cref="ChartModifiers"/> <see cref="IChartModifier"/> collection, applied to the SciChartSurface
        /// </summary>
        private ObservableCollection<IChartModifier> ChartModifiers
        {
            // Proxies the child list of the surface's ModifierGroup. If ChartModifier is replaced
            // by anything other than a ModifierGroup, both accessors throw an
            // InvalidCastException.
            get { return ((ModifierGroup)ChartModifier).ChildModifiers; }
            set { ((ModifierGroup)ChartModifier).ChildModifiers = value; }
        }

        /// <summary>
        /// Static callback of the dependency property that forwards the old and new values to the
        /// instance.
        /// </summary>
        private static void ChartExportSizesPropertyChanged(DependencyObject o,
        DependencyPropertyChangedEventArgs args)
        {
            ((SurfaceBaseWrapper)o).OnChartExportSizesPropertyChanged((ChartExportSizesViewModel)args.OldValue, (ChartExportSizesViewModel)args.NewValue);
        }

        /// <summary>
        /// Subclass cleanup runs first, while the base surface is still intact, and the base unload
        /// runs after it.
        /// </summary>
        protected override void OnSciChartSurfaceUnloaded()
        {
            UnloadInternal();
            base.OnSciChartSurfaceUnloaded();
        }

        public ChartExportSizesViewModel ChartExportSizes
        {
            get { return (ChartExportSizesViewModel)GetValue(ChartExportSizesProperty); }
            set { SetValue(ChartExportSizesProperty, value); }
        }

        /// <summary>
        /// The template must contain both axis area parts, because they are dereferenced directly.
        /// The left area is aligned right and the right area aligned left, so both axis stacks sit
        /// against the plot area.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ChartAdornerCanvas = Template.FindName("PART_ChartAdornerLayer", this) as Canvas;
            m_LeftAxisArea = Template.FindName("PART_LeftAxisArea", this) as AxisArea;
            m_RightAxisArea = Template.FindName("PART_RightAxisArea", this) as AxisArea;

            m_LeftAxisArea.HorizontalAlignment = HorizontalAlignment.Right;
            m_RightAxisArea.HorizontalAlignment = HorizontalAlignment.Left;

            AddToSharedSizeGroup();

            // Joins the mouse group only if a visible config is already connected. Otherwise
            // FillChart joins it once the chart is filled.
            if (m_Configuration != null && m_Configuration.IsVisible)
            {
                MouseManager.SetMouseEventGroup((ModifierGroup)ChartModifier, ChartGroupForVisibleChartsOnly);
            }
        }

        /// <summary>
        /// Public unload path, which does the same as the unloaded override: subclass cleanup
        /// first, then the base unload.
        /// </summary>
        public void Unload()
        {
            UnloadInternal();
            base.OnSciChartSurfaceUnloaded();
        }

        /// <summary>
        /// Both sizes are zero until OnApplyTemplate has found the axis areas.
        /// </summary>
        public Size LeftAxisAreaSize => m_LeftAxisArea == null ? new Size() : new Size(m_LeftAxisArea.ActualWidth, m_LeftAxisArea.ActualHeight);

        public Size RightAxisAreaSize => m_RightAxisArea == null ? new Size() : new Size(m_RightAxisArea.ActualWidth, m_RightAxisArea.ActualHeight);

        protected abstract void UnloadInternal();
        /// <summary>
        /// Undoes ConnectToConfiguration handler by handler and then clears the reference. It does
        /// not clear the chart; call ClearChart for that.
        /// </summary>
        protected void DisconnectFromConfiguration(DiagramConfigBaseViewModel config)
        {
            foreach (var axisViewModel in config.AxisConfigs)
            {
                axisViewModel.PropertyChanged -= AxisViewModel_PropertyChanged;
            }
            config.PropertyChanged -= ChartConfig_PropertyChanged;
            config.AxisConfigs.CollectionChanged -= AxisViewModels_CollectionChanged;
            m_Configuration = null;
        }

        /// <summary>
        /// Only subscribes; nothing is drawn until FillChart runs. Calling this twice without a
        /// disconnect in between attaches every handler twice.
        /// </summary>
        protected void ConnectToConfiguration(DiagramConfigBaseViewModel config)
        {
            m_Configuration = config;

            m_Configuration.AxisConfigs.CollectionChanged += AxisViewModels_CollectionChanged;
            m_Configuration.PropertyChanged += ChartConfig_PropertyChanged;

            foreach (var axisViewModel in m_Configuration.AxisConfigs)
            {
                axisViewModel.PropertyChanged += AxisViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Removes modifiers, then annotations and series, then the mouse group, and axes last.
        /// RenderSurface is nulled at the very end, so FillChart must create a new one.
        /// </summary>
        protected virtual void ClearChart()
        {
            RemoveFromSharedSizeGroup();
            RemoveAllChartModifiers();
            RemoveAllAnnotations();
            RemoveAllSeries();
            MouseManager.SetMouseEventGroup((ModifierGroup)ChartModifier, null);
            RemoveAllAxes();

            RenderSurface = null;
        }

        /// <summary>
        /// A connected configuration is required, because the axis loop dereferences
        /// m_Configuration. Modifiers are added before the axes, so the per-axis YAxisDragModifiers
        /// from AddAxis come after the general ones.
        /// </summary>
        protected virtual void FillChart()
        {
            RenderSurface = new HighSpeedRenderSurface();

            AddToSharedSizeGroup();

            AddChartModifiers();

            // A non-null adorner canvas means the template has been applied.
            if (ChartAdornerCanvas != null)
            {
                MouseManager.SetMouseEventGroup((ModifierGroup)ChartModifier, ChartGroupForVisibleChartsOnly);
            }

            foreach (var axisViewModel in m_Configuration.AxisConfigs)
            {
                AddAxis(axisViewModel);
            }
        }


        /// <summary>
        /// Covers the X axis and every Y axis. An axis that is not an AxisBase (for X) or a
        /// NumericAxis (for Y) becomes null, and SetAxisExportLook ignores null.
        /// </summary>
        protected virtual void ChartExportEnabled()
        {
            var axisX = XAxis as AxisBase;
            SetAxisExportLook(axisX);

            foreach (var oneElem in YAxes)
            {
                var axisY = oneElem as NumericAxis;
                SetAxisExportLook(axisY);
            }
        }

        /// <summary>
        /// Does nothing without export sizes. Otherwise it applies the export margin as padding and
        /// a white background.
        /// </summary>
        protected void SetSurfaceExportLook()
        {
            var sizesViewModel = ChartExportSizes;
            if (sizesViewModel == null)
            {
                return;
            }
            Padding = sizesViewModel.ChartMargin;
            Background = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Always removes element 0. RemoveAxisElementSafe shrinks YAxes on each pass, so the loop
        /// ends when the collection is empty.
        /// </summary>
        private void RemoveAllAxes()
        {
            while (YAxes.Any())
            {
                RemoveAxisElementSafe(YAxes[0]);
            }
        }

        /// <summary>
        /// Removes only the first YAxisDragModifier whose AxisId matches, then unhooks the range
        /// handler attached by AddAxis before the axis leaves YAxes.
        /// </summary>
        protected void RemoveAxisElementSafe(IAxis axis)
        {
            var accordingModifiers = new List<IChartModifier>(ChartModifiers.Where(oneElem => oneElem is YAxisDragModifier));
            var yAxisViewModels = accordingModifiers.Cast<YAxisDragModifier>().ToList();
            var iterationAxisViewModel = yAxisViewModels.FirstOrDefault(oneElem => oneElem.AxisId == axis.Id);
            if (iterationAxisViewModel != null)
            {
                RemoveChartModifierElementSafe(iterationAxisViewModel);
            }
            axis.VisibleRangeChanged -= YAxis_VisibleRangeChanged;
            YAxes.Remove(axis);
        }

        private void RemoveAllSeries()
        {
            while (RenderableSeries.Any())
            {
                RemoveSeriesElementSafe(RenderableSeries[0]);
            }
        }

        /// <summary>
        /// The cast requires every series to derive from BaseRenderableSeries. Clearing DataContext
        /// and DataSeries first drops the series' bindings and data before it leaves the
        /// collection.
        /// </summary>
        protected void RemoveSeriesElementSafe(IRenderableSeries series)
        {
            ((BaseRenderableSeries)series).DataContext = null;
            series.DataSeries = null;
            RenderableSeries.Remove(series);
        }

        /// <summary>
        /// Same drain-from-index-0 pattern as RemoveAllAxes.
        /// </summary>
        private void RemoveAllAnnotations()
        {
            while (Annotations.Any())
            {
                RemoveAnnotationElementSafe(Annotations[0]);
            }
        }

        protected void RemoveAnnotationElementSafe(IAnnotation annotation)
        {
            annotation.DataContext = null;
            Annotations.Remove(annotation);
        }

        /// <summary>
        /// The three paths resolve against the surface's DataContext. The converter turns the
        /// quality axis range and the Quality value into the style of the grid lines panel.
        /// </summary>
        protected void SetQualityGridLinesPanel()
        {
            var multiBind = new MultiBinding { Converter = s_QualityToBackGroundConverter };
            multiBind.Bindings.Add(new Binding("QualityAxis.MinValue"));
            multiBind.Bindings.Add(new Binding("QualityAxis.MaxValue"));
            multiBind.Bindings.Add(new Binding("Quality"));
            multiBind.NotifyOnSourceUpdated = true;
            SetBinding(GridLinesPanelStyleProperty, multiBind);
        }

        /// <summary>
        /// AutoRange is Never because the visible range is bound two-way to
        /// SelectedRange.VisibleRange. That is the same property ZoomToFullXRange writes, so
        /// zooming and the view model stay in sync.
        /// </summary>
        protected void SetDateTimeXAxis()
        {
            var dateTimeAxis = new DateTimeAxis();
            XAxis = dateTimeAxis;
            dateTimeAxis.Style = s_DateTimeAxisStyle;
            dateTimeAxis.AutoRange = AutoRange.Never;
            dateTimeAxis.AxisTitle = LordeNo.Localization.UI.UI.CommonTime;
            var visibleRangeBinding = new Binding
            {
                Path = new PropertyPath("ActiveDeviceData.SelectedRange.VisibleRange"),
                Mode = BindingMode.TwoWay
            };
            dateTimeAxis.SetBinding(AxisCore.VisibleRangeProperty, visibleRangeBinding);
        }

        private void OnChartExportSizesPropertyChanged(ChartExportSizesViewModel oldValue, ChartExportSizesViewModel newValue)
        {
            if (newValue == null)
            {
                return;
            }
            ChartExportEnabled();
        }

        /// <summary>
        /// Only IsVisible is handled: true fills the chart and false clears it. Every other
        /// property name returns at once.
        /// </summary>
        private void ChartConfig_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsVisible")
            {
                return;
            }
            if (!m_Configuration.IsVisible)
            {
                ClearChart();
                return;
            }
            FillChart();
        }

        /// <summary>
        /// While the chart is hidden, only the per-item subscriptions are kept in step; the axes
        /// are built from AxisConfigs on the next FillChart. Replace and Reset actions are not
        /// handled in either state.
        /// </summary>
        private void AxisViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!m_Configuration.IsVisible)
            {
                if (e.OldItems != null)
                {
                    foreach (AxisConfigurationViewModel oneElem in e.OldItems)
                    {
                        oneElem.PropertyChanged -= AxisViewModel_PropertyChanged;
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (AxisConfigurationViewModel oneElem in e.NewItems)
                    {
                        oneElem.PropertyChanged += AxisViewModel_PropertyChanged;
                    }
                }
                return;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var oneElem in e.NewItems)
                    {
                        var axisViewModel = (AxisConfigurationViewModel)oneElem;
                        axisViewModel.PropertyChanged += AxisViewModel_PropertyChanged;
                        AddAxis(axisViewModel);
                    }
                    // An annotation with no YAxisId gets the first newly added ID. For example,
                    // adding configs "A" and "B" gives such an annotation the YAxisId "A".
                    foreach (var oneAnnotation in Annotations)
                    {
                        if (string.IsNullOrEmpty(oneAnnotation.YAxisId))
                        {
                            oneAnnotation.YAxisId = ((AxisConfigurationViewModel)e.NewItems[0]).ID;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var oneElem in e.OldItems)
                    {
                        var axisViewModel = (AxisConfigurationViewModel)oneElem;
                        axisViewModel.PropertyChanged -= AxisViewModel_PropertyChanged;
                        var axis = YAxes.GetAxisById(axisViewModel.ID);
                        foreach (var oneAnnotation in Annotations)
                        {
                            if (oneAnnotation.YAxisId != axisViewModel.ID)
                            {
                                continue;
                            }
                            // By the time the event fires, the removed item is no longer in
                            // AxisConfigs. Annotations on the removed axis therefore move to the
                            // first remaining axis, or to an empty ID if none is left.
                            var idToUse = m_Configuration.AxisConfigs.Count > 0
                                ? m_Configuration.AxisConfigs.First().ID
                                : string.Empty;
                            oneAnnotation.YAxisId = idToUse;
                        }
                        // An axis still used by a series is parked in PendingAxisForDeletion. An
                        // axis with no series on it is removed at once.
                        if (RenderableSeries.Any(oneElem1 => oneElem1.YAxisId == axis.Id))
                        {
                            PendingAxisForDeletion = axis;
                        }
                        else
                        {
                            RemoveAxisElementSafe(axis);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    // Indices from the config collection are applied to YAxes directly, so both
                    // collections must keep the same order.
                    YAxes.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;
            }
        }

        /// <summary>
        /// Ignored while hidden; FillChart rebuilds axes from current values. Only NumericAxis
        /// instances are updated, and property names not listed below are ignored.
        /// </summary>
        private void AxisViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!m_Configuration.IsVisible)
            {
                return;
            }
            var axisViewModel = (AxisConfigurationViewModel)sender;
            var axis = YAxes.GetAxisById(axisViewModel.ID);
            var numericAxis = axis as NumericAxis;
            if (numericAxis == null)
            {
                return;
            }
            switch (e.PropertyName)
            {
                case "AxisOrientation":
                    SetAxisOrientation(numericAxis, axisViewModel.AxisOrientation);
                    var oldIndex = YAxes.IndexOf(axis);
                    // Moving an axis to its own index raises a Move event without changing the
                    // order. That makes YAxes_OnCollectionChanged rebuild the axis area holding
                    // it.
                    YAxes.Move(oldIndex, oldIndex); //raise event
                    break;
                case "AutoRange":
                    numericAxis.AutoRange = axisViewModel.AutoRange ? AutoRange.Always : AutoRange.Never;
                    break;
                case "MinValue":
                    // A range whose minimum exceeds its maximum is skipped, while equal values are
                    // allowed. For example, min 10 with max 5 changes nothing until max reaches 10
                    // or more; the MaxValue branch then applies both values.
                    if (axisViewModel.MinValue > axisViewModel.MaxValue)
                    {
                        return;
                    }
                    // SetMinMax updates the existing range object in place instead of assigning a
                    // new range.
                    numericAxis.VisibleRange.SetMinMax(axisViewModel.MinValue, axisViewModel.MaxValue);
                    break;
                case "MaxValue":
                    if (axisViewModel.MinValue > axisViewModel.MaxValue)
                    {
                        return;
                    }
                    numericAxis.VisibleRange.SetMinMax(axisViewModel.MinValue, axisViewModel.MaxValue);
                    break;
                case "AxisTitle":
                    numericAxis.AxisTitle = axisViewModel.AxisTitle;
                    break;
                case "AxisToolTip":
                    numericAxis.ToolTip = axisViewModel.AxisToolTip;
                    break;
                case "Color":
                    SetAxisColor(numericAxis, axisViewModel.Color);
                    break;
                case "TextFormat":
                    numericAxis.TextFormatting = axisViewModel.TextFormat;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the area that holds the moved axis in YAxes order, keeping the same members.
        /// Left items are inserted at index 0, so they end up reversed: YAxes [A, B], both on the
        /// left, gives [B, A]. Right items are appended in order.
        /// </summary>
        private void YAxes_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Move)
            {
                return;
            }
            var axis = e.NewItems[0] as AxisBase;
            if (m_LeftAxisArea != null && m_LeftAxisArea.Items.Contains(axis))
            {
                var oldItems = new List<UIElement>(m_LeftAxisArea.Items.Cast<UIElement>().ToList());
                m_LeftAxisArea.Items.Clear();
                foreach (IAxis yAxe in YAxes)
                {
                    var axisBase = yAxe as AxisBase;
                    if (oldItems.Contains(axisBase))
                    {
                        m_LeftAxisArea.Items.Insert(0, axisBase);
                    }
                }
            }
            if (m_RightAxisArea != null && m_RightAxisArea.Items.Contains(axis))
            {
                var oldItems = new List<UIElement>(m_RightAxisArea.Items.Cast<UIElement>().ToList());
                m_RightAxisArea.Items.Clear();
                foreach (IAxis yAxe in YAxes)
                {
                    var axisBase = yAxe as AxisBase;
                    if (oldItems.Contains(axisBase))
                    {
                        m_RightAxisArea.Items.Add(axisBase);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a NumericAxis from the config and then applies overrides: stacking, digital,
        /// hidden, colour, orientation and export look. It is added to YAxes last, and the range
        /// handler is hooked after that.
        /// </summary>
        private void AddAxis(AxisConfigurationViewModel axisViewModel)
        {
            var numericAxis = new NumericAxis
            {
                Id = axisViewModel.ID,
                VisibleRange = new DoubleRange
                {
                    Max = axisViewModel.MaxValue,
                    Min = axisViewModel.MinValue
                },
                AxisTitle = axisViewModel.AxisTitle,
                AutoRange = axisViewModel.AutoRange ? AutoRange.Always : AutoRange.Never,
                ToolTip = axisViewModel.AxisToolTip,
                TextFormatting = axisViewModel.TextFormat,
                TitleFontWeight = FontWeights.Normal,
                LabelProvider = new YAxisLabelProvider(axisViewModel.CustomValueLookUpTable),
                GrowBy = new DoubleRange(SurfaceConstants.AxisGrowBy, SurfaceConstants.AxisGrowBy),
                Style = s_YAxisStyle,
                DrawMajorGridLines = true,
                DrawMinorGridLines = true
            };
            // A non-stacked axis gets the wrapping title style and its own scale-drag modifier. A
            // stacked axis gets no drag modifier.
            if (!axisViewModel.IsVerticallyStacked)
            {
                numericAxis.TitleStyle = s_YAxisTitleStyle;
                AddDragModifier(numericAxis.Id);
            }
            else
            {
                //create a new row and move the current axis into this row - finally some rotation of the title ;)
                YAxesVerticallyStackedGrid.RowDefinitions.Add(
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Each stacked axis takes the row just added. For example, the third stacked axis
                // lands in row 2.
                Grid.SetRow(numericAxis, YAxesVerticallyStackedGrid.RowDefinitions.Count - 1);

                numericAxis.TitleStyle = s_YAxisTitleHorizontalStyle;
                numericAxis.HorizontalAlignment = HorizontalAlignment.Right;
            }
            // A digital axis overrides the text format and visible range set above. The range
            // -0.3..1.3 leaves a margin around the values 0 and 1.
            if (axisViewModel.IsDigital)
            {
                numericAxis.TickProvider = new DigitalAxisTickProvider();
                numericAxis.TextFormatting = "0";
                numericAxis.VisibleRange = new DoubleRange(-0.3, 1.3);
            }
            // A hidden axis is collapsed and draws no grid lines, but it is still added to YAxes,
            // so series can still use it.
            if (axisViewModel.IsHiddenAxis)
            {
                numericAxis.Visibility = Visibility.Collapsed;
                numericAxis.DrawMajorGridLines = false;
                numericAxis.DrawMinorGridLines = false;
            }
            SetAxisColor(numericAxis, axisViewModel.Color);
            SetAxisOrientation(numericAxis, axisViewModel.AxisOrientation);
            SetAxisExportLook(numericAxis);
            YAxes.Add(numericAxis);
            numericAxis.VisibleRangeChanged += YAxis_VisibleRangeChanged;
        }

        /// <summary>
        /// Tick text and border use the same colour. Each brush is frozen right after it is
        /// created.
        /// </summary>
        private static void SetAxisColor(NumericAxis axis, Color color)
        {
            axis.TickTextBrush = new SolidColorBrush(color);
            axis.TickTextBrush.Freeze(); //res. more performance
            axis.BorderBrush = new SolidColorBrush(color);
            axis.BorderBrush.Freeze(); //res. more performance
        }

        /// <summary>
        /// Puts the border on the edge that faces the plot: the right edge for a left axis and the
        /// left edge for a right axis. Any other enum value leaves the axis unchanged.
        /// </summary>
        private static void SetAxisOrientation(NumericAxis axis, AxisMode axisOrientation)
        {
            switch (axisOrientation)
            {
                case AxisMode.Left:
                    axis.AxisAlignment = AxisAlignment.Left;
                    axis.BorderThickness = new Thickness(0, 0, 1, 0);
                    break;
                case AxisMode.Right:
                    axis.AxisAlignment = AxisAlignment.Right;
                    axis.BorderThickness = new Thickness(1, 0, 0, 0);
                    break;
            }
        }

        /// <summary>
        /// Does nothing for a null axis or when no export sizes are set. Otherwise it applies the
        /// export font size to labels and title, and sets a tick label style with a one-unit
        /// negative vertical margin.
        /// </summary>
        private void SetAxisExportLook(AxisBase axis)
        {
            if (axis == null)
            {
                return;
            }
            var sizeViewModel = ChartExportSizes;
            if (sizeViewModel == null)
            {
                return;
            }
            axis.FontSize = sizeViewModel.FontSize;
            axis.TitleFontSize = sizeViewModel.FontSize;
            var style = new Style(typeof(SciChart.Charting.Visuals.Axes.LabelProviders.DefaultTickLabel));
            style.Setters.Add(new Setter(MarginProperty, new Thickness(0, -1, 0, -1)));
            style.Setters.Add(new Setter(FontSizeProperty, (double)sizeViewModel.FontSize));
            axis.TickLabelStyle = style;
        }

        /// <summary>
        /// Only Y axes made by AddAxis raise this. It copies the new range into the config with the
        /// same ID, and the Min and Max casts assume a numeric range.
        /// </summary>
        private void YAxis_VisibleRangeChanged(object sender, VisibleRangeChangedEventArgs e)
        {
            var axis = sender as IAxis;
            var axisViewModel = m_Configuration.AxisConfigs.FirstOrDefault(oneElem => oneElem.ID == axis.Id);
            if (axisViewModel == null)
            {
                return;
            }
            axisViewModel.NumericAxisVisibleRangeChanged((double)e.NewVisibleRange.Min, (double)e.NewVisibleRange.Max);
        }

        private void RemoveAllChartModifiers()
        {
            while (ChartModifiers.Any())
            {
                RemoveChartModifierElementSafe(ChartModifiers[0]);
            }
        }

        /// <summary>
        /// Writes the full range into the bound selected range, and the two-way binding from
        /// SetDateTimeXAxis moves the X axis with it.
        /// </summary>
        private void ZoomToFullXRange()
        {
            m_Configuration.ActiveDeviceData.SelectedRange.VisibleRange = m_Configuration.ActiveDeviceData.SelectedRange.FullXRange;
        }

        /// <summary>
        /// Nothing is added when the chart is hidden or in None mode. NoXAxisZoom adds only the
        /// cursor and the rollover; every other mode also adds rubber-band zoom, X drag,
        /// right-button pan, double-click zoom extents and wheel zoom.
        /// </summary>
        private void AddChartModifiers()
        {
            if (m_Configuration == null || !m_Configuration.IsVisible)
            {
                return;
            }
            if (m_Configuration.InteractionMode == ChartInteractionMode.None)
            {
                return;
            }
            if (m_Configuration.InteractionMode != ChartInteractionMode.NoXAxisZoom)
            {
                ChartModifiers.Add(new RubberBandXyZoomModifier
                {
                    ReceiveHandledEvents = true,
                    IsXAxisOnly = true,
                    ZoomExtentsY = false
                });
                ChartModifiers.Add(new CustomXAxisDragModifier());
                ChartModifiers.Add(
                new ZoomPanModifier
                {
                    ReceiveHandledEvents = true,
                    ExecuteOn = ExecuteOn.MouseRightButton,
                    ClipModeX = ClipMode.ClipAtExtents,
                    XyDirection = XyDirection.XDirection,
                    ZoomExtentsY = false
                });
                ChartModifiers.Add(
                    new SurfaceBaseWrapperZoomExtendsModifier
                    {
                        ReceiveHandledEvents = true,
                        ExecuteOn = ExecuteOn.MouseDoubleClick,
                        XyDirection = XyDirection.XDirection
                    });
                ChartModifiers.Add(
                    new MouseWheelZoomModifier
                    {
                        XyDirection = XyDirection.XDirection
                    });
            }

            ChartModifiers.Add(
                new CursorModifier
                {
                    ReceiveHandledEvents = true,
                    ShowTooltip = false,
                    ShowAxisLabels = false
                });
            // Only Full mode draws the rollover's vertical line and axis labels.
            var drawInspectLine = m_Configuration.InteractionMode == ChartInteractionMode.Full;
            // The explicit Source binds to the connected config itself, whatever the surface's
            // DataContext is.
            var inspectionDataBinding = new Binding("InspectionData")
            {
                Source = m_Configuration
            };
            var rollover = new FixedRolloverModifier
            {
                ReceiveHandledEvents = true,
                SourceMode = SourceMode.SelectedSeries,
                ShowTooltipOn = ShowTooltipOptions.MouseOver,
                DrawVerticalLine = drawInspectLine,
                ShowAxisLabels = drawInspectLine
            };
            rollover.SetBinding(InspectSeriesModifierBase.SeriesDataProperty, inspectionDataBinding);
            ChartModifiers.Add(rollover);
        }

        /// <summary>
        /// Uses the same gates as AddChartModifiers, except that NoXAxisZoom still gets Y axis
        /// scale dragging.
        /// </summary>
        private void AddDragModifier(string axisID)
        {
            if (m_Configuration == null || !m_Configuration.IsVisible)
            {
                return;
            }
            if (m_Configuration.InteractionMode == ChartInteractionMode.None)
            {
                return;
            }
            var yAxisDrag = new YAxisDragModifier
            {
                DragMode = AxisDragModes.Scale,
                AxisId = axisID
            };
            ChartModifiers.Add(yAxisDrag);
        }

        /// <summary>
        /// The cast requires every modifier to implement IChartModifierBase. Clearing DataContext
        /// drops its bindings before removal.
        /// </summary>
        private void RemoveChartModifierElementSafe(IChartModifier chartModifier)
        {
            ((IChartModifierBase)chartModifier).DataContext = null;
            ChartModifiers.Remove(chartModifier);
        }

        /// <summary>
        /// Columns 1 and 3 of the root grid hold the left and right axis areas. Clearing
        /// SharedSizeGroup stops a cleared chart from taking part in width sharing.
        /// </summary>
        private void RemoveFromSharedSizeGroup()
        {
            var grid = RootGrid as Grid;
            if (grid == null)
            {
                return;
            }
            grid.ColumnDefinitions[1].SharedSizeGroup = null;
            grid.ColumnDefinitions[3].SharedSizeGroup = null;
        }

        /// <summary>
        /// Only for a connected, visible chart. Surfaces within one Grid.IsSharedSizeScope that use
        /// these group names get equal axis column widths, so their plot areas line up.
        /// </summary>
        private void AddToSharedSizeGroup()
        {
            if (m_Configuration == null)
            {
                return;
            }
            if (!m_Configuration.IsVisible)
            {
                return;
            }
            var grid = RootGrid as Grid;
            if (grid == null)
            {
                return;
            }
            grid.ColumnDefinitions[1].SharedSizeGroup = @"LeftAxisGroup";
            grid.ColumnDefinitions[3].SharedSizeGroup = @"RightAxisGroup";
        }

        /// <summary>
        /// With an empty lookup table, labels use the default numeric format. Otherwise only
        /// whole-number ticks get a label, looked up in the table by value, and fractional ticks
        /// get an empty label.
        /// </summary>
        private class YAxisLabelProvider : SciChart.Charting.Visuals.Axes.LabelProviders.NumericLabelProvider
        {
            private readonly string[] m_CustomStrings;

            public YAxisLabelProvider(string[] customStrings)
            {
                m_CustomStrings = customStrings;
            }

            public override string FormatLabel(IComparable dataValue)
            {
                if (!m_CustomStrings.Any())
                {
                    return base.FormatLabel(dataValue);
                }
                var iterationValue = Convert.ToDouble(dataValue);
                // For example, 2.5 % 1 is 0.5, so its label is empty. Both 2.0 and -3.0 give 0 and
                // are looked up.
                if (!(Math.Abs(iterationValue % 1) < double.Epsilon))
                {
                    return string.Empty;
                }
                return NumericFormattingHelper.GetValueAtIndex(iterationValue, m_CustomStrings, false);
            }
        }

        /// <summary>
        /// When the X axis has no data range, zooming to extents falls back to the configuration's
        /// full X range through ZoomToFullXRange. Otherwise the base zoom is used.
        /// </summary>
        private class SurfaceBaseWrapperZoomExtendsModifier : ZoomExtentsModifier
        {
            protected override void PerformZoom()
            {
                if (XAxis.DataRange == null)
                {
                    var wrapper = ParentSurface as SurfaceBaseWrapper;
                    if (wrapper != null)
                    {
                        wrapper.ZoomToFullXRange();
                    }
                    else
                    {
                        // Logged only when this modifier sits on a surface that is not a
                        // SurfaceBaseWrapper; no zoom happens then.
                        Log.LogError("The Parent surface of the MyZoomExtendsModifier must be of type SurfaceBaseWrapper, but was not.");
                    }
                }
                else
                {
                    base.PerformZoom();
                }
            }
        }

    }
}
