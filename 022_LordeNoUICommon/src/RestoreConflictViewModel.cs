/*
 * Read-only display copy of one restore conflict, with the strings copied at construction so later
 * reassignments on the conflict do not show.
 */
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.UI;

namespace LordeNo.UI.Common
{
    public class RestoreConflictViewModel : NotifyBase
    {
        public RestoreConflictViewModel(RestoreConflict conflict)
        {
            this.Category = conflict.Category;
            this.Parameter = conflict.Parameter;
            this.CurrentValue = conflict.CurrentValue;
            this.RestoreValue = conflict.RestoreValue;
        }

        #region Properties

        public string Category { get; private set; }

        public string Parameter { get; private set; }

        public string CurrentValue { get; private set; }

        public string RestoreValue { get; private set; }

        #endregion
    }
}
