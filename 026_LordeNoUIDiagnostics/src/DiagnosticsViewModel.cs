/*
 * Hosts three diagnostic child tabs (table, compare table and compare trend) and keeps the
 * selected child's index in the diagnostics view configuration. A selection change is stored at
 * once and, while this tab is active, applied to the children through UpdateActiveTab.
 * LazyInitialize first sets child visibility and then activates the stored tab. If that tab is
 * hidden, it falls back to the first visible one and writes that index back. Deactivation clears
 * every child's active flag.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using LordeNo.Configuration.Contracts;
using LordeNo.UI.Common;

namespace LordeNo.UI.Diagnostics
{
    public class DiagnosticsViewModel : TabViewModelBase, IDisposable
    {
        // the available diagnostic tabs
        private DiagnosticsTableTabViewModel m_TableTab;
        private DiagnosticsCompareTableTabViewModel m_CompareTableTab;
        private DiagnosticsCompareTrendTabViewModel m_CompareTrendTab;

        // private members
        private IDiagnosticsViewConfig Config => CurrentConfig.DiagnosticsView;

        // properties
        public ObservableCollection<DiagnosticsTabViewModelBase> DiagnosticsTabs { get; private set; }

        /// <summary>
        /// Read from and written to the config directly, so WriteConfiguration does not need to
        /// save it.
        /// </summary>
        public int SelectedTabIndex
        {
            get { return Config.SelectedTab; }

            set
            {
                // An unchanged value returns early, with no notification and no tab switching.
                if (Config.SelectedTab == value)
                    return;

                Config.SelectedTab = value;
                OnPropertyChanged(() => SelectedTabIndex);

                // While inactive, only the stored index changes. UpdateActiveTab applies it later
                // from LazyInitialize or ReInitialize.
                if (IsActive)
                    UpdateActiveTab();
            }
        }

        // IDisposable pattern
        void Dispose(bool disposing)
        {
            // Disposing with false does nothing.
            if (disposing && m_TableTab != null)
                m_TableTab.Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // .ctor
        public DiagnosticsViewModel() : base(TabTypes.Diagnostics, TabUpdateType.DataSet, () => Localization.UI.UI.DiagnosticsView, true, true, false)
        {
            DiagnosticsTabs = new ObservableCollection<DiagnosticsTabViewModelBase>();

            // instantiate and setup the child ViewModels
            m_TableTab = new DiagnosticsTableTabViewModel();
            m_CompareTableTab = new DiagnosticsCompareTableTabViewModel();
            m_CompareTrendTab = new DiagnosticsCompareTrendTabViewModel();

            // add the default tabs
            DiagnosticsTabs.Add(m_TableTab);
            DiagnosticsTabs.Add(m_CompareTableTab);
            DiagnosticsTabs.Add(m_CompareTrendTab);
        }

        // tab overrides
        public override void UpdateEnabledState()
        {
            IsEnabled = HasActiveNonSetupDataSet;
        }

        public override void WriteConfiguration()
        {
            // Until LazyInitialize has run, no child configuration is written.
            if (InitializationState != InitializeState.LazyInitialized)
                return;

            // the SelectedTabIndex is already saved and re-instantiation is handled dynamically

            // let the diagnostic tabs also write their configuration
            foreach (var tab in DiagnosticsTabs)
                tab.WriteConfiguration();
        }

        protected override void LazyInitialize()
        {
            // show/hide the dynamic tabs
            UpdateTabVisibilities();

            // show the last active tab
            UpdateActiveTab();
        }

        protected override void ReInitialize()
        {
            UpdateActiveTab();
        }

        protected override void TabWasDeactivated()
        {
            // we also need to modify the child tabs...
            foreach (var tab in DiagnosticsTabs)
                tab.IsActive = false;
        }

        // implementation
        void UpdateTabVisibilities()
        {
            m_TableTab.IsVisible = true;
            // The table tab is always visible, so the fallback in UpdateActiveTab finds at least
            // one tab once this has run.
            m_CompareTableTab.IsVisible = HasCompareSets;
            m_CompareTrendTab.IsVisible = HasCompareSets;
        }

        void UpdateActiveTab()
        {
            // An out-of-range index, such as -1, or 3 with three tabs, leaves every child's active
            // state untouched.
            if (SelectedTabIndex < 0 || SelectedTabIndex > DiagnosticsTabs.Count - 1)
                return;

            var activeTab = DiagnosticsTabs[SelectedTabIndex];

            // Clearing all flags first means at most one child ends up active.
            foreach (var tab in DiagnosticsTabs)
                tab.IsActive = false;

            if (activeTab.IsVisible)
            {
                activeTab.IsActive = true;
            }
            else
            {
                // try to find a tab that is visible instead
                var visibleTab = DiagnosticsTabs.FirstOrDefault(tab => tab.IsVisible);

                if (visibleTab == null)
                    return;

                visibleTab.IsActive = true;
                // Set on the config rather than on the setter, which avoids calling
                // UpdateActiveTab again.
                Config.SelectedTab = DiagnosticsTabs.IndexOf(visibleTab);
                OnPropertyChanged(() => SelectedTabIndex);
            }
        }
    }
}
