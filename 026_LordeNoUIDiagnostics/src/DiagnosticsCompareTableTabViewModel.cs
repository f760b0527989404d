/*
 * Registers the compare-table diagnostics tab with the shared tab base. It passes its tab type, a
 * title callback and two true flags, and adds no behaviour of its own.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using LordeNo.UI.Common;
    using Localization.UI;

    #endregion // USING DIRECTIVES

    public class DiagnosticsCompareTableTabViewModel : DiagnosticsTabViewModelBase
    {
        #region INTERFACE

        public DiagnosticsCompareTableTabViewModel()
            : base(TabTypes.DiagnosticsViewCompareTable, delegate { return UI.DiagnosticsViewTable; }, 
                true, true)
        {
        }

        #endregion // INTERFACE
    }
}
