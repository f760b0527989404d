/*
 * Base view model for a tab control that tracks the selected tab index and tells listeners about
 * changes. Assigning TabItemIndex first raises TabItemIndexChanged with the previous index, then
 * PropertyChanged. SelectTabItemIndex updates the same field but raises only PropertyChanged, for
 * callers that must not trigger the old-index event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class TabControlViewModelBase :
        ViewModelBase, IViewModelWithTabControl
    {
        /// <summary>
        /// Exposed through SubTabControlAccess; this class never assigns it, so it stays null
        /// unless a derived class sets it.
        /// </summary>
        protected IViewModelWithTabControl m_SubTabControl;
        #region Fields

        private int m_TabItemIndex;

        #endregion // Fields

        #region constructor

        public TabControlViewModelBase()
            : base("")
        {
        }

        #endregion //constructor

        #region Properties

        public int TabItemIndex
        {
            get { return m_TabItemIndex; }

            set
            {
                //
                // We need to notify the underlying view about a programmical
                // update to the TabItemIndex property and therfore store also
                // the old tab item index.
                //
                int oldTabItemIndex = m_TabItemIndex;
                // There is no equality check, so assigning the current index still raises both
                // notifications.
                m_TabItemIndex = value;

                OnTabItemIndexChanged(oldTabItemIndex);
                OnPropertyChanged(() => TabItemIndex);
            }
        }

        public IViewModelWithTabControl SubTabControlAccess
        {
            get
            {
                return m_SubTabControl;
            }
        }

        #endregion //Properties

        #region public methods

        [SuppressMessage(
			"Microsoft.Design",
			"CA1062:Validate arguments of public methods",
			MessageId = "System.EventHandler.Invoke(System.Object,System.EventArgs)")]
        public void SelectTabItemIndex(int newTabItemIndex)
        {
            m_TabItemIndex = newTabItemIndex;

            OnPropertyChanged(() => TabItemIndex);
        }
        #endregion // Public methods

        #region public event
        public event EventHandler<OldIndexEventArgs> TabItemIndexChanged;

        #endregion  // public event

        #region private event handling methods

        [SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId = "System.EventHandler.Invoke(System.Object,System.EventArgs)")]
        private void OnTabItemIndexChanged(int oldIndex)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null reference.
            var handler = TabItemIndexChanged;
            if (handler != null) handler(this, new OldIndexEventArgs(oldIndex));
        }
        #endregion //private event handling methods
    }
}
