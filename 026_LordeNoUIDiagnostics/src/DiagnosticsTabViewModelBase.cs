namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using System;
    using LordeNo.UI.Common;

    #endregion // USING DIRECTIVES

    /// <summary>
    /// Base of the sub-tabs of the diagnostics tab. Each sub-tab follows the selected data set
    /// itself; DiagnosticsViewModel only shows, hides and activates them.
    /// </summary>
    public abstract class DiagnosticsTabViewModelBase : TabViewModelBase
    {
        #region INTERFACE

        protected DiagnosticsTabViewModelBase(TabTypes type, Func<string> getLocalization, bool showOverView, bool canCompare)
            : base(type, TabUpdateType.DataSet, getLocalization, showOverView, canCompare, false)
        {
        }

        #endregion // INTERFACE
    }
}
