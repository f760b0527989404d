/*
 * Five small wrapper classes each pair one export enum value with a display text, using the
 * localized text for known members and the enum's ToString for any other value.
 * MeasurementExportViewModel builds one wrapper list per enum in Initialize. Its properties hold
 * no state of their own: each reads and writes the measurement export configuration taken from
 * CurrentConfig, then raises a change notification. Selection getters look up the wrapper whose
 * enum value matches the configuration, so the lists must exist before any getter runs; the
 * constructor ensures this by calling Initialize. The channel selection subclass only overrides
 * ChannelConfig with a plain auto-property.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Localization;
using LordeNo.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.UI.MeasurementView
{
    public class ExportXAxisVM
    {
        public EMeasurementExportXAxis XAxis { get; private set; }
        public string LocalizedName { get; private set; }

        /// <summary>
        /// The display text is computed once here and never recomputed, so it keeps the text
        /// returned at construction time.
        /// </summary>
        public ExportXAxisVM(EMeasurementExportXAxis xAxis)
        {
            XAxis = xAxis;
            switch (XAxis)
            {
                case EMeasurementExportXAxis.LastDiagram:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportXAxisLast");
                    break;
                case EMeasurementExportXAxis.AllDiagrams:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportXAxisAll");
                    break;
                case EMeasurementExportXAxis.None:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportXAxisNone");
                    break;
                // Reached by any value without a case, such as an integer cast to the enum that
                // matches no member; the view then shows the raw name or number.
                default:
                    LocalizedName = XAxis.ToString();
                    break;
            }        
        }
    }

    public class ExportLegendVM
    {
        public EMeasurementExportLegend Legend { get; private set; }
        public string LocalizedName { get; private set; }

        public ExportLegendVM(EMeasurementExportLegend legend)
        {
            Legend = legend;
            switch (Legend)
            {
                case EMeasurementExportLegend.Auto:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportLegendAuto");
                    break;
                case EMeasurementExportLegend.Compact:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportLegendCompact");
                    break;
                case EMeasurementExportLegend.Channels:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportLegendChannels");
                    break;
                case EMeasurementExportLegend.Quantities:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportLegendQuantities");
                    break;
                case EMeasurementExportLegend.None:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportLegendNone");
                    break;
                default:
                    LocalizedName = Legend.ToString();
                    break;
            }
        }
    }

    /// <summary>
    /// The text keys are shared between enums: MeasurementViewExportBottom serves Overview,
    /// Diagnostics and TimeRange, so editing that text changes all three pickers.
    /// </summary>
    public class ExportOverviewVM
    {
        public EMeasurementExportOverview Overview { get; private set; }
        public string LocalizedName { get; private set; }

        public ExportOverviewVM(EMeasurementExportOverview overview)
        {
            Overview = overview;
            switch (Overview)
            {
                case EMeasurementExportOverview.Bottom:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportBottom");
                    break;
                case EMeasurementExportOverview.Top:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportTop");
                    break;
                case EMeasurementExportOverview.None:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportNone");
                    break;
                default:
                    LocalizedName = Overview.ToString();
                    break;
            }
        }
    }

    public class ExportDiagnosticsVM
    {
        public EMeasurementExportDiagnostics Diagnostics { get; private set; }
        public string LocalizedName { get; private set; }

        public ExportDiagnosticsVM(EMeasurementExportDiagnostics diagnostics)
        {
            Diagnostics = diagnostics;
            switch (Diagnostics)
            {
                case EMeasurementExportDiagnostics.Right:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportRight");
                    break;
                case EMeasurementExportDiagnostics.Bottom:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportBottom");
                    break;
                case EMeasurementExportDiagnostics.None:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportNone");
                    break;
                default:
                    LocalizedName = Diagnostics.ToString();
                    break;
            }
        }
    }

    public class ExportTimeRangeVM
    {
        public EMeasurementExportTimeRange TimeRange { get; private set; }
        public string LocalizedName { get; private set; }

        public ExportTimeRangeVM(EMeasurementExportTimeRange timeRange)
        {
            TimeRange = timeRange;
            switch (TimeRange)
            {
                case EMeasurementExportTimeRange.Top:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportTop");
                    break;
                case EMeasurementExportTimeRange.Bottom:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportBottom");
                    break;
                case EMeasurementExportTimeRange.None:
                    LocalizedName = Localizator.GetText(ECategory.View, "MeasurementViewExportNone");
                    break;
                default:
                    LocalizedName = TimeRange.ToString();
                    break;
            }
        }
    }

    public class MeasurementExportViewModel : ViewModelBase
    {
        /// <summary>
        /// Obtained once in the constructor; every property below reads from and writes into this
        /// object, so changes take effect in the configuration immediately.
        /// </summary>
        private IMeasurementExportConfig m_Config;

        public int DiagramWidth
        {
            get { return m_Config.DiagramWidth; }
            // The value is stored without any range check, and the notification is raised even
            // when the value is unchanged.
            set
            {
                m_Config.DiagramWidth = value;
                OnPropertyChanged(() => DiagramWidth);
            }
        }

        public int DiagramHeight
        {
            get { return m_Config.DiagramHeight; }
            set
            {
                m_Config.DiagramHeight = value;
                OnPropertyChanged(() => DiagramHeight);
            }
        }

        public IList<ExportXAxisVM> XAxesValues { get; private set; }
        public ExportXAxisVM XAxis
        {
            // Returns null only if the configuration holds a value outside the enum's defined
            // members, because Initialize adds a wrapper for every defined member.
            get { return XAxesValues.FirstOrDefault(oneElem => oneElem.XAxis == m_Config.XAxis); }
            set
            {
                // The value must be a non-null wrapper, normally one taken from XAxesValues,
                // because its XAxis is read here. The getter then resolves it back to the list
                // instance.
                m_Config.XAxis = value.XAxis;
                OnPropertyChanged(() => XAxis);
            }
        }

        public IList<ExportLegendVM> LegendsValues { get; private set; }
        public ExportLegendVM Legend
        {
            // When two Legend members share an underlying value, FirstOrDefault returns whichever
            // wrapper comes first in the list.
            get { return LegendsValues.FirstOrDefault(oneElem => oneElem.Legend == m_Config.Legend); }
            set
            {
                // Only the enum value is written back, so a wrapper created outside LegendsValues
                // still selects the matching list item on the next read.
                m_Config.Legend = value.Legend;
                OnPropertyChanged(() => Legend);
            }
        }

        public IList<ExportOverviewVM> OverviewsValues { get; private set; }
        public ExportOverviewVM Overview
        {
            get { return OverviewsValues.FirstOrDefault(oneElem => oneElem.Overview == m_Config.Overview); }
            set
            {
                m_Config.Overview = value.Overview;
                OnPropertyChanged(() => Overview);
            }
        }

        public IList<ExportDiagnosticsVM> DiagnosticsValues { get; private set; }
        public ExportDiagnosticsVM Diagnostics
        {
            get { return DiagnosticsValues.FirstOrDefault(oneElem => oneElem.Diagnostics == m_Config.Diagnostics); }
            set
            {
                m_Config.Diagnostics = value.Diagnostics;
                OnPropertyChanged(() => Diagnostics);
            }
        }

        public IList<ExportTimeRangeVM> TimeRangesValues { get; private set; }
        public ExportTimeRangeVM TimeRange
        {
            get { return TimeRangesValues.FirstOrDefault(oneElem => oneElem.TimeRange == m_Config.TimeRange); }
            set
            {
                m_Config.TimeRange = value.TimeRange;
                OnPropertyChanged(() => TimeRange);
            }
        }

        /// <summary>
        /// Initialize does not use m_Config, so the order of these two steps is free. Both must
        /// complete before any selection getter is read.
        /// </summary>
        public MeasurementExportViewModel()
            : base("")
        {
            m_Config = CurrentConfig.MeasurementView.MeasurementExportConfig;
            Initialize();
        }

        /// <summary>
        /// Calling this again replaces every list with new instances but raises no notification for
        /// the list properties. A bound view therefore keeps showing the old lists while the
        /// getters return items from the new ones.
        /// </summary>
        public void Initialize()
        {
            XAxesValues = new List<ExportXAxisVM>();
            // Enum.GetValues returns the members ordered by their underlying values, so the
            // pickers show options in numeric order, not declaration order.
            foreach (var oneXAxis in Enum.GetValues(typeof(EMeasurementExportXAxis)))
                XAxesValues.Add(new ExportXAxisVM((EMeasurementExportXAxis)oneXAxis));

            LegendsValues = new List<ExportLegendVM>();
            foreach (var oneLegend in Enum.GetValues(typeof(EMeasurementExportLegend)))
                LegendsValues.Add(new ExportLegendVM((EMeasurementExportLegend)oneLegend));

            OverviewsValues = new List<ExportOverviewVM>();
            foreach (var oneOverview in Enum.GetValues(typeof(EMeasurementExportOverview)))
                OverviewsValues.Add(new ExportOverviewVM((EMeasurementExportOverview)oneOverview));

            DiagnosticsValues = new List<ExportDiagnosticsVM>();
            foreach (var oneDiagnostics in Enum.GetValues(typeof(EMeasurementExportDiagnostics)))
                DiagnosticsValues.Add(new ExportDiagnosticsVM((EMeasurementExportDiagnostics)oneDiagnostics));

            TimeRangesValues = new List<ExportTimeRangeVM>();
            foreach (var oneTimeRange in Enum.GetValues(typeof(EMeasurementExportTimeRange)))
                TimeRangesValues.Add(new ExportTimeRangeVM((EMeasurementExportTimeRange)oneTimeRange));
        }
    }

    /// <summary>
    /// Adds no behaviour beyond supplying a concrete ChannelConfig for the base channel selection
    /// model.
    /// </summary>
    public class MeasurementChannelSelectionViewModel : ChannelSelectionViewModel
    {
        /// <summary>
        /// A plain auto-property: setting it stores the string and raises no change notification.
        /// </summary>
        public override string ChannelConfig { get; set; }

        public MeasurementChannelSelectionViewModel()
        {
        }
    }
}
