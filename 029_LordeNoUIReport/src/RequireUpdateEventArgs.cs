/*
 * Event data naming which chart groups need rebuilding and whether that may wait. Both values are
 * set once in the constructor and are read-only from outside.
 */
using System;

namespace LordeNo.UI.Report
{
    public class RequireUpdateEventArgs : EventArgs
    {
        public EReportUpdateCharts UpdateCharts { get; private set; }
        public bool UpdateLazy { get; private set; }

        public RequireUpdateEventArgs(EReportUpdateCharts charts, bool lazy)
        {
            UpdateCharts = charts;
            UpdateLazy = lazy;
        }
    }
}
