/*
 * Holds one HTML preview string per report tab and tracks which tabs are up to date. Invalidate
 * marks all seven tabs stale. Update(tab) asks the active device data for that tab's Excel
 * preview, built with the shared report diagrams, stores its InnerXml in the matching property and
 * marks the tab updated. IsUpdated tells callers whether a tab still needs Update, and Reset
 * blanks every preview without touching the flags. Until Invalidate has run the dictionary is
 * empty, so IsUpdated returns false and Update does nothing for any tab.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Report;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class HtmlPreviewViewModel : SelectionViewModelBase
    {
        /// <summary>
        /// Not read here except to pass to GetExcelPreview on each Update.
        /// </summary>
        private readonly ReportDiagrams m_ReportDiagrams;
        /// <summary>
        /// Per-tab state: a missing key means the tab is not tracked, false means stale, true means
        /// the current preview has been built.
        /// </summary>
        private readonly Dictionary<EReportTab, bool> m_ReportTabsUpdateState = new Dictionary<EReportTab, bool>();

        private string m_HtmlPreviewReport;
        private string m_HtmlPreviewParameters;
        private string m_HtmlPreviewDiagnostics;
        private string m_HtmlPreviewDiagrams;
        private string m_HtmlPreviewCompareParameters;
        private string m_HtmlPreviewCompareDiagnostics;
        private string m_HtmlPreviewUncertainty;

        public HtmlPreviewViewModel(ReportDiagrams reportDiagrams) : base("")
        {
            m_ReportDiagrams = reportDiagrams;
        }

        public string HtmlPreviewReport
        {
            get { return m_HtmlPreviewReport; }
            // Setters are private; previews change only through SetPreview and Reset.
            private set
            {
                m_HtmlPreviewReport = value;
                OnPropertyChanged(() => HtmlPreviewReport);
            }
        }

        public string HtmlPreviewParameters
        {
            get { return m_HtmlPreviewParameters; }
            private set
            {
                m_HtmlPreviewParameters = value;
                OnPropertyChanged(() => HtmlPreviewParameters);
            }
        }

        public string HtmlPreviewDiagnostics
        {
            get { return m_HtmlPreviewDiagnostics; }
            private set
            {
                m_HtmlPreviewDiagnostics = value;
                OnPropertyChanged(() => HtmlPreviewDiagnostics);
            }
        }

        public string HtmlPreviewDiagrams
        {
            get { return m_HtmlPreviewDiagrams; }
            private set
            {
                // Unlike the first three previews, this and the remaining ones skip the change
                // notification when the text is unchanged.
                if (value == m_HtmlPreviewDiagrams)
                {
                    return;
                }

                m_HtmlPreviewDiagrams = value;
                OnPropertyChanged(() => HtmlPreviewDiagrams);
            }
        }

        public string HtmlPreviewCompareParameters
        {
            get { return m_HtmlPreviewCompareParameters; }
            private set
            {
                if (value == m_HtmlPreviewCompareParameters)
                {
                    return;
                }

                m_HtmlPreviewCompareParameters = value;
                OnPropertyChanged(() => HtmlPreviewCompareParameters);
            }
        }

        public string HtmlPreviewCompareDiagnostics
        {
            get { return m_HtmlPreviewCompareDiagnostics; }
            private set
            {
                if (value == m_HtmlPreviewCompareDiagnostics)
                {
                    return;
                }

                m_HtmlPreviewCompareDiagnostics = value;
                OnPropertyChanged(() => HtmlPreviewCompareDiagnostics);
            }
        }

        public string HtmlPreviewUncertainty
        {
            get { return m_HtmlPreviewUncertainty; }
            private set
            {
                if (value == m_HtmlPreviewUncertainty)
                {
                    return;
                }

                m_HtmlPreviewUncertainty = value;
                OnPropertyChanged(() => HtmlPreviewUncertainty);
            }
        }

        /// <summary>
        /// Tab captions from the report resources; ReportUncertainty reads the
        /// ReportCompareUncertainty resource.
        /// </summary>
        public string ReportSummary
        {
            get { return Localization.Report.Report.ReportSummary; }
        }

        public string ReportParams
        {
            get { return Localization.Report.Report.ReportParameters; }
        }

        public string ReportDiagnostics
        {
            get { return Localization.Report.Report.ReportDiagnostics; }
        }

        public string ReportDiagrams
        {
            get { return Localization.Report.Report.ReportDiagrams; }
        }

        public string ReportCompareParams
        {
            get { return Localization.Report.Report.ReportCompareParameters; }
        }

        public string ReportCompareDiagnostics
        {
            get { return Localization.Report.Report.ReportCompareDiagnostics; }
        }

        public string ReportUncertainty
        {
            get { return Localization.Report.Report.ReportCompareUncertainty; }
        }

        public void Reset()
        {
            // Only the texts are cleared; a tab already marked updated still reports true from
            // IsUpdated until Invalidate runs.
            HtmlPreviewReport = string.Empty;
            HtmlPreviewParameters = string.Empty;
            HtmlPreviewDiagnostics = string.Empty;
            HtmlPreviewDiagrams = string.Empty;
            HtmlPreviewCompareParameters = string.Empty;
            HtmlPreviewCompareDiagnostics = string.Empty;
            HtmlPreviewUncertainty = string.Empty;
        }

        public void Invalidate()
        {
            // Clearing first keeps Add from throwing on duplicate keys when Invalidate is called
            // again.
            m_ReportTabsUpdateState.Clear();
            m_ReportTabsUpdateState.Add(EReportTab.Summary, false);
            m_ReportTabsUpdateState.Add(EReportTab.Parameters, false);
            m_ReportTabsUpdateState.Add(EReportTab.Diagnostics, false);
            m_ReportTabsUpdateState.Add(EReportTab.Diagrams, false);
            m_ReportTabsUpdateState.Add(EReportTab.CompareParameters, false);
            m_ReportTabsUpdateState.Add(EReportTab.CompareDiagnostics, false);
            m_ReportTabsUpdateState.Add(EReportTab.Uncertainty, false);
        }

        public bool IsUpdated(EReportTab tab)
        {
            // Tabs not yet registered by Invalidate count as not updated.
            if (!m_ReportTabsUpdateState.ContainsKey(tab))
            {
                return false;
            }

            return m_ReportTabsUpdateState[tab];
        }

        public void Update(EReportTab tab)
        {
            // Untracked tabs are ignored, so Update is a no-op before the first Invalidate.
            if (!m_ReportTabsUpdateState.ContainsKey(tab))
            {
                return;
            }

            var preview = ActiveDeviceData.DeviceData.GetExcelPreview(m_ReportDiagrams, tab);

            if (preview == null)
            {
                // A null preview leaves the previous text and the stale flag in place, so the tab
                // stays due for another Update.
                return;
            }

            SetPreview(tab, preview.InnerXml);

            // The flag is set only after the preview text is stored.
            m_ReportTabsUpdateState[tab] = true;
        }

        private void SetPreview(EReportTab tab, string preview)
        {
            switch (tab)
            {
                // Any other tab value leaves every preview unchanged; the seven tabs Invalidate
                // registers all have a case below.
                default:
                    return;
                case EReportTab.Summary:
                    HtmlPreviewReport = preview;
                    break;
                case EReportTab.Parameters:
                    HtmlPreviewParameters = preview;
                    break;
                case EReportTab.Diagnostics:
                    HtmlPreviewDiagnostics = preview;
                    break;
                case EReportTab.Diagrams:
                    HtmlPreviewDiagrams = preview;
                    break;
                case EReportTab.CompareParameters:
                    HtmlPreviewCompareParameters = preview;
                    break;
                case EReportTab.CompareDiagnostics:
                    HtmlPreviewCompareDiagnostics = preview;
                    break;
                case EReportTab.Uncertainty:
                    HtmlPreviewUncertainty = preview;
                    break;
            }
        }
    }
}
