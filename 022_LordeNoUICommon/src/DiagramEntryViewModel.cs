/*
 * Represents one curve of a diagram. It tracks a channel and a measurement property, resolves them
 * to a series across the active non-compare data sets, and builds the renderable series and its
 * styling from that series. Setting Channel picks the series that matches the current property, or
 * else the channel's first series, and assigns its Property. The Property setter then calls
 * SelectNewSeriesOfMeasurement, which swaps Series, raises SeriesOfMeasurementChanged, rebuilds
 * the render data and style, and refreshes the linked axis. Axis changes go through AxisConfig,
 * which raises AxisChanged, and live data can widen a fixed-range axis.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using SciChart.Charting.ChartModifiers;
using SciChart.Charting.Model.DataSeries;
using SciChart.Charting.Visuals;
using SciChart.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace LordeNo.UI.Common
{
    public class DiagramEntryViewModel : DiagramEntryBaseViewModel
    {
        private ChannelViewModel m_Channel;
        private MeasurementPropertyViewModel m_Property;
        private RenderableSeriesViewModel m_RenderSeries;
        private bool m_IsSelected;
        private AxisConfigurationViewModel m_AxisConfig;
        private ObservableCollection<AxisConfigurationViewModel> m_AvailableAxes;

        public ChannelViewModel Channel
        {
            get
            {
                return m_Channel;
            }
            set
            {
                // Null and the current channel are ignored, so neither triggers a new selection.
                if (value == null || Equals(value, m_Channel))
                    return;

                m_Channel = value;
                OnPropertyChanged(() => Channel);

                // If the new channel has no series with the current property, its first series is
                // used instead. For example, switching to a channel that lacks property P picks
                // that channel's first series.
                var matchingSeries = GetMatchingSeriesOrDefault(m_Channel, m_Property)
                                     ?? GetFirstSeriesOrDefault(m_Channel);

                // The assignment goes through the Property setter, which calls
                // SelectNewSeriesOfMeasurement to move Series to the new channel.
                Property = matchingSeries.Property;

                // nested binding doesn't work yet :(
                OnPropertyChanged(() => AvailiableProperties);
            }
        }

        public IEnumerable<ChannelViewModel> AvailiableChannels
        {
            get
            {
                // Lists the channels of all active non-compare sets, with duplicates removed, as
                // an array.
                return ActiveAndNonCompareSetsSorted.SelectMany(ds => ds.Channels).Distinct().ToArray();
            }
        }

        public IEnumerable<MeasurementPropertyViewModel> AvailiableProperties
        {
            get
            {
                // Lists the properties recorded for the current channel, matched by reference, in
                // data set order; duplicates across sets are not removed.
                return ActiveAndNonCompareSetsSorted.SelectMany(ds => ds.MeasurementSeries)
                    .Where(oneElem => oneElem.Channel == m_Channel)
                    .Select(series => series.Property);
            }
        }

        public MeasurementPropertyViewModel Property
        {
            get
            {
                return m_Property;
            }
            set
            {
                if (value == m_Property)
                    return;

                m_Property = value;
                OnPropertyChanged(() => Property);

                SelectNewSeriesOfMeasurement();
            }
        }

        public RenderableSeriesViewModel RenderSeries
        {
            get
            {
                return m_RenderSeries;
            }
            private set
            {
                if (value == m_RenderSeries)
                    return;

                m_RenderSeries = value;
                OnPropertyChanged(() => RenderSeries);
            }
        }

        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                if (value == m_IsSelected)
                    return;

                m_IsSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public AxisConfigurationViewModel AxisConfig
        {
            get
            {
                return m_AxisConfig;
            }

            set
            {
                if (value == null)
                    return;

                if (value == m_AxisConfig)
                    return;

                var oldValue = m_AxisConfig;

                // A dummy axis is neither stored nor bound to the render series, but AxisChanged
                // is still raised with the old axis and the requested one.
                if (!value.IsDummy)
                    SetAxisConfig(value);

                if (AxisChanged != null)
                    this.AxisChanged(this, new AxisChangedEventArgs(oldValue, value));
            }
        }

        public event EventHandler<SeriesOfMeasurementChangedEventArgs> SeriesOfMeasurementChanged;
        public event EventHandler<AxisChangedEventArgs> AxisChanged;

        public ObservableCollection<AxisConfigurationViewModel> AvailableAxes
        {
            get
            {
                return m_AvailableAxes;
            }
            set
            {
                if (value == m_AvailableAxes)
                    return;

                m_AvailableAxes = value;
                OnPropertyChanged(() => AvailableAxes);
            }
        }

        public double LastValue
        {
            get
            {
                // NaN means no data; otherwise the latest Y value is narrowed to float and
                // returned as a double.
                if (Series.DataSeries.HasValues == false)
                    return Double.NaN;

                return (float)Series.DataSeries.LatestYValue;
            }
        }

        /// <summary>
        /// Channel and property are written straight to their fields, bypassing the setters, so no
        /// reselection or notification runs during construction.
        /// </summary>
        private DiagramEntryViewModel(SeriesOfMeasurementViewModel series, bool visible, bool quality)
            : base(series, visible, quality)
        {
            m_Property = series.Property;
            m_Channel = series.Channel;
            // RenderSeries must exist before SetRenderSeriesDataSeries assigns data to it.
            RenderSeries = new RenderableSeriesViewModel(this);
            SetRenderSeriesDataSeries();
        }

        public DiagramEntryViewModel(SeriesOfMeasurementViewModel series, bool visible)
            : this(series, visible, false)
        {
            SetRenderSeriesPropertiesFromConfig();
        }

        public DiagramEntryViewModel(
            SeriesOfMeasurementViewModel series,
            bool visible,
            bool quality,
            int lineStroke,
            Color lineColor,
            EDiagramSymbols symbol,
            Color symbolColor,
            Double symbolSize)
            : this(series, visible, quality)
        {
            // Explicit styling replaces the config lookup, because this overload skips
            // SetRenderSeriesPropertiesFromConfig.
            RenderSeries.LineColor = lineColor;
            RenderSeries.StrokeThickness = lineStroke;
            RenderSeries.MarkerType = symbol;
            RenderSeries.MarkerColor = symbolColor;
            RenderSeries.MarkerSize = symbolSize;
        }

        public override double YMin
        {
            get
            {
                // Returns the smallest YMin over all bound data series, each narrowed to float, or
                // NaN when nothing is bound; YMax below is the mirror, using the largest YMax.
                if (m_RenderSeries.RenderableSeries.RenderData.IsEmpty() == false)
                    return m_RenderSeries.RenderableSeries.RenderData.Select(r => (float)r.DataSeries.YMin).Min();

                return double.NaN;
            }
        }

        public override double YMax
        {
            get
            {
                if (m_RenderSeries.RenderableSeries.RenderData.IsEmpty() == false)
                    return m_RenderSeries.RenderableSeries.RenderData.Select(r => (float)r.DataSeries.YMax).Max();

                return double.NaN;
            }
        }

        protected override void OnNewSeriesDataArrived(DateTime[] times, float[] values)
        {
            // LastValue is refreshed on every arrival, before the checks that restrict range
            // growth to live data sets on an axis with a fixed range.
            OnPropertyChanged(() => LastValue);

            if (HasActiveDataSet == false || ActiveDataSet.IsLive == false)
                return;

            if (m_AxisConfig == null)
                return;

            if (m_AxisConfig.AutoRange)
                return;

            // These are sentinels: if the array is empty or holds only NaN, they stay unchanged
            // and the axis limits are kept.
            float minNewValue = float.MaxValue;
            float maxNewValue = float.MinValue;

            foreach (var val in values)
            {
                float actualValue = val;

                if (float.IsNaN(actualValue))
                    continue;

                minNewValue = Math.Min(minNewValue, actualValue);
                maxNewValue = Math.Max(maxNewValue, actualValue);
            }

            // The range only grows. For example, an axis at 0..10 that receives 3 and 12 becomes
            // 0..12, while values from 2 to 5 leave it at 0..10.
            var newMin = minNewValue != float.MaxValue ? Math.Min(minNewValue, m_AxisConfig.MinValue) : m_AxisConfig.MinValue;
            var newMax = maxNewValue != float.MinValue ? Math.Max(maxNewValue, m_AxisConfig.MaxValue) : m_AxisConfig.MaxValue;
            m_AxisConfig.SetRange(newMin, newMax);
        }

        public void SetDamping(int damping)
        {
            // Damping is applied to every data set's series bound to this entry, not only to
            // Series.
            foreach (var rend in RenderSeries.RenderableSeries.RenderData)
                rend.SeriesViewModel.SetDamping(damping);
        }

        public void SetAxisConfig(AxisConfigurationViewModel axisConfigModel)
        {
            m_AxisConfig = axisConfigModel;
            OnPropertyChanged(() => AxisConfig);
            // The render series is bound to the axis through the axis ID.
            RenderSeries.YAxisID = m_AxisConfig.ID;
        }

        private SeriesOfMeasurementViewModel GetMatchingSeriesOrDefault(ChannelViewModel channel, MeasurementPropertyViewModel property)
        {
            // Channels are matched by ChannelId and properties by MeasurementProperty rather than
            // by view model reference. Equivalent series from any set therefore qualify, and the
            // first match in ActiveAndNonCompareSetsSorted order wins.
            return ActiveAndNonCompareSetsSorted
                .SelectMany(ds => ds.MeasurementSeries)
                .FirstOrDefault(oneElem => oneElem.Channel.ChannelId == channel.ChannelId 
                    && oneElem.Property.MeasurementProperty == property.MeasurementProperty);
        }

        private SeriesOfMeasurementViewModel GetFirstSeriesOrDefault(ChannelViewModel channel)
        {
            return ActiveAndNonCompareSetsSorted
                .SelectMany(ds => ds.MeasurementSeries)
                .FirstOrDefault(oneElem => oneElem.Channel.ChannelId == channel.ChannelId);
        }

        private void SelectNewSeriesOfMeasurement()
        {
            // Quality display is off during the swap and is set again at the end from the new
            // series' HasQuality.
            UseQuality = false;

            var oldBaseSeriesOfMeasurement = Series;
            var newBaseSeriesOfMeasurement = GetMatchingSeriesOrDefault(m_Channel, m_Property);

            // The event arguments capture the old and the new series before Series is replaced.
            var args = new SeriesOfMeasurementChangedEventArgs(Series, newBaseSeriesOfMeasurement);

            this.Series = newBaseSeriesOfMeasurement;

            // if value has changed notify
            if (SeriesOfMeasurementChanged != null)
                SeriesOfMeasurementChanged(this, args);

            // Rendering is rebuilt only after Series is replaced, because
            // SetRenderSeriesDataSeries reads the channel and property of Series.
            SetRenderSeriesDataSeries();
            SetRenderSeriesPropertiesFromConfig();
            // AxisConfig has to be set at this point; the axis recomputes its range and title for
            // the new series.
            AxisConfig.UpdateRange();
            AxisConfig.UpdateAxisTitle();

            UseQuality = newBaseSeriesOfMeasurement.HasQuality;
        }

        private void SetRenderSeriesDataSeries()
        {
            var renderableDataSeries = new RenderableDataSeries();

            // Adds one data series for each active non-compare set that holds the same channel ID
            // and measurement property, labelled with that set's short name; sets without it are
            // skipped.
            foreach (var ds in ActiveAndNonCompareSetsSorted)
            {
                var channel = Series.Channel.ChannelId;
                var property = Series.Property.MeasurementProperty;

                var seriesForBinding = ds.MeasurementSeries.FirstOrDefault(s => s.Channel.ChannelId == channel
                    && s.Property.MeasurementProperty == property);

                if (seriesForBinding != null)
                {
                    // Each matching series is given the unit of Series for comparison, so all sets
                    // share that unit.
                    seriesForBinding.SetUnitForCompare(Series.Unit);

                    renderableDataSeries.Add(seriesForBinding, ActiveDeviceData.GetDataSetName(ds, SelectionNameLength.Short));
                }
            }

            RenderSeries.RenderableSeries = renderableDataSeries;
        }

        private void SetRenderSeriesPropertiesFromConfig()
        {
            var colorScheme = CurrentConfig.GlobalConfig.GlobalColorScheme;
            var channel = Channel.ChannelId;
            var property = Property.MeasurementProperty;

            // first try to find the color config for the given property, otherwise take the temperatur or the default color scheme of the family only
            var color = colorScheme.Colors.FirstOrDefault(c => c.Channel == channel && c.PropertyLoggerColId == (uint)property) 
                        ?? colorScheme.Colors.FirstOrDefault(c => c.Channel == channel && c.PropertyLoggerColId == 4)
                        ?? colorScheme.Colors.FirstOrDefault(c => c.Channel == channel) ;

            // If the channel has no color entry, the line is dark red with a thickness of 1.
            RenderSeries.LineColor = color != null ? color.LineColor : Colors.DarkRed;
            RenderSeries.StrokeThickness = color != null ? color.LineStroke : 1;
            
            // Path-difference columns are drawn as crosses; all other quantities as circles.
            if (LoggerCols.PathDifferenceLoggerColumns.Contains(property))
            {
                RenderSeries.MarkerType = EDiagramSymbols.Cross;
            }
            else
            {
                RenderSeries.MarkerType = EDiagramSymbols.Circle;
            }

            // Markers use the resolved line color and a fixed size of 6; the full constructor does
            // not call this method and sets its own values.
            RenderSeries.MarkerColor = RenderSeries.LineColor;
            RenderSeries.MarkerSize = 6;
        }
    }
}
