/*
 * Base row for a user medium offered for import: Name comes from the medium, and HasConflict
 * drives ShowWarning, which the view uses to show the overwrite warning tooltip.
 */
using System.Windows;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    using LordeNo.Localization.UI;

    public class ImportUserSubstanceViewModel : NotifyBase
    {
        public ImportUserSubstanceViewModel(ILogicUserMedium userMedium)
        {
            m_UserMedium = userMedium;
            m_HasConflict = false;
        }

        public string Name
        {
            get { return m_UserMedium.Name; }
        }

        public bool HasConflict
        {
            get { return m_HasConflict; }
            // Only ShowWarning is announced, not HasConflict itself, and the notification fires
            // even when the value is unchanged.
            set
            {
                m_HasConflict = value;
                OnPropertyChanged(() => ShowWarning);
            }
        }

        public Visibility ShowWarning
        {
            get
            {
                if (HasConflict)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public string WarningToolTip
        {
            get
            {
                return UI.SetupViewUserSubstanceImportOverwriteWarning;
            }
        }

        #region membervariables
        
        private readonly ILogicUserMedium m_UserMedium;
        
        #endregion

        #region fields

        /// <summary>
        /// Subclasses writing this field directly bypass the setter, so ShowWarning is not
        /// announced.
        /// </summary>
        protected bool m_HasConflict;

        #endregion
    }
}
