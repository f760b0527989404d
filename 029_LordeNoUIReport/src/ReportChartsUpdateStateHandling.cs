/*
 * Tracks, for each report tab, whether its charts have been rebuilt since they were last marked
 * stale, so that rendering happens only when a tab is updated and only once per invalidation.
 * Invalidate() marks all seven tabs stale, while Invalidate(EReportUpdateCharts) marks only the
 * Summary, Diagrams or CompareDiagnostics tab. Update(tab) rebuilds a stale tab through its
 * diagrams view model and then marks it current. Tabs with no case in the switch, such as
 * TonalGramms, are marked current without any work.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class ReportChartsUpdateStateHandling : SelectionViewModelBase
    {
        private readonly SummaryDiagramsViewModel m_SummaryDiagrams;
        private readonly DiagramTabDiagramsViewModel m_Diagrams;
        private readonly CompareDiagnosticsSettingsViewModel m_CompareDiagnostics;

        /// <summary>
        /// False when there is no active device data, so compare diagnostics are never rendered
        /// without a device.
        /// </summary>
        private bool IsCompare
        {
            get { return HasActiveDeviceData && (ActiveDeviceData.CompareMode != ELogicConnectionCompareMode.None); }
        }

        /// <summary>
        /// A key that is present means the tab is tracked. A value of true means the tab's charts
        /// are up to date.
        /// </summary>
        private readonly Dictionary<EReportTab, bool> m_ReportTabsChartUpdateStates = new Dictionary<EReportTab, bool>();

        public ReportChartsUpdateStateHandling(SummaryDiagramsViewModel summary, DiagramTabDiagramsViewModel diagrams,
            CompareDiagnosticsSettingsViewModel compareDiagnostics)
            : base("")
        {
            m_SummaryDiagrams = summary;
            m_Diagrams = diagrams;
            m_CompareDiagnostics = compareDiagnostics;

            // Starts with every tab stale, so the first Update of any tab renders it.
            Invalidate();
        }

        public void Invalidate()
        {
            // The dictionary is cleared first because Dictionary.Add throws on a key that is
            // already present.
            m_ReportTabsChartUpdateStates.Clear();
            m_ReportTabsChartUpdateStates.Add(EReportTab.Summary, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.AmplitudesAndFrequencies, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.TonalGramms, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.Diagrams, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.Diagnostics, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.CompareDiagnostics, false);
            m_ReportTabsChartUpdateStates.Add(EReportTab.DeviceDetails, false);
        }

        /// <summary>
        /// All marks three tabs stale. Any other value marks only its own tab, and None marks
        /// nothing.
        /// </summary>
        public void Invalidate(EReportUpdateCharts updateCharts)
        {
            if (updateCharts == EReportUpdateCharts.All || updateCharts == EReportUpdateCharts.Summary)
            {
                Invalidate(EReportTab.Summary);
            }
            if (updateCharts == EReportUpdateCharts.All || updateCharts == EReportUpdateCharts.Diagrams)
            {
                Invalidate(EReportTab.Diagrams);
            }
            if (updateCharts == EReportUpdateCharts.All || updateCharts == EReportUpdateCharts.CompareDiagnostics)
            {
                Invalidate(EReportTab.CompareDiagnostics);
            }
        }

        public void Update(EReportTab tab)
        {
            // Tabs that are not tracked are ignored.
            if (!m_ReportTabsChartUpdateStates.ContainsKey(tab))
            {
                return;
            }

            // A tab that is already current is skipped, so repeated calls do not render again.
            if (m_ReportTabsChartUpdateStates[tab])
            {
                return;
            }

            switch (tab)
            {
                case EReportTab.Summary:
                    m_SummaryDiagrams.Update();
                    break;
                
                case EReportTab.Diagrams:
                    m_Diagrams.Update();
                    break;

                case EReportTab.CompareDiagnostics:
                    // Outside compare mode nothing is rendered, but the tab is still marked
                    // current below, so it stays that way until it is invalidated again.
                    if (IsCompare)
                    {
                        m_CompareDiagnostics.Update();
                    }
                    break;

            }
            m_ReportTabsChartUpdateStates[tab] = true;
        }

        public void UpdateAll()
        {
            // The keys are copied first so the loop does not enumerate the dictionary that Update
            // writes back into.
            List<EReportTab> allKeys = new List<EReportTab>(m_ReportTabsChartUpdateStates.Keys);
            foreach (var key in allKeys)
            {
                Update(key);
            }
        }

        /// <summary>
        /// Only tabs that are tracked are changed, so a stray value cannot add a new key.
        /// </summary>
        private void Invalidate(EReportTab tab)
        {
            if (!m_ReportTabsChartUpdateStates.ContainsKey(tab))
            {
                return;
            }

            m_ReportTabsChartUpdateStates[tab] = false;
        }
    }
}
