/*
 * Defers rebuilding the snap charts until a tab that shows snaps is updated. It remembers the
 * strongest pending invalidation and hands it to SnapsViewModel.Update as the force flag.
 */
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class ReportSnapsUpdateStateHandling : SelectionViewModelBase
    {
        private readonly SnapsViewModel m_Snaps;
        /// <summary>
        /// UpToDate, Update or ForceUpdate. ForceUpdate wins over Update until the next rebuild.
        /// </summary>
        private EReportSnapsUpdateState m_UpdateState;

        public ReportSnapsUpdateStateHandling(SnapsViewModel snaps) : base("")
        {
            m_Snaps = snaps;
            m_UpdateState = EReportSnapsUpdateState.UpToDate;
        }

        public void Invalidate(bool forceUpdate)
        {
            // A pending force must not be weakened to Update by a later non-forced
            // invalidation.
            if (m_UpdateState == EReportSnapsUpdateState.ForceUpdate)
            {
                return;
            }

            m_UpdateState = forceUpdate ? EReportSnapsUpdateState.ForceUpdate : EReportSnapsUpdateState.Update;
        }

        /// <summary>
        /// Only the Summary and TonalGramms tabs trigger a snap rebuild. Every other tab leaves the
        /// pending state as it is.
        /// </summary>
        public void Update(EReportTab tab)
        {
            switch (tab)
            {
                case EReportTab.Summary:
                case EReportTab.TonalGramms:
                    Update();
                    break;
            }
        }
        public void UpdateAll()
        {
            Update();
        }
        private void Update()
        {
            if (m_UpdateState == EReportSnapsUpdateState.UpToDate)
            {
                return;
            }

            // The state is reset only after the rebuild, so a pending force is consumed exactly
            // once.
            m_Snaps.Update(m_UpdateState == EReportSnapsUpdateState.ForceUpdate);
            m_UpdateState = EReportSnapsUpdateState.UpToDate;
        }
    }
}
