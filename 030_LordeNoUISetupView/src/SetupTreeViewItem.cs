using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Media;
using Common=LordeNo.UI.Common;
using LordeNo.UI.Common;

using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;





namespace LordeNo.UI.SetupView
{
    /// <summary>Event agruments for a changing index.</summary>
    public class OldIndexEventArgs : EventArgs
    {
        /// <summary>Constructor</summary>
        public OldIndexEventArgs(int oldIndex)
        {
            this.OldIndex = oldIndex;
        }

        /// <summary>The (old) selected index.</summary>
        public int OldIndex { get; private set; }
    }



    /// <summary>
    /// View model used to represent a model item for the setup view tree control.
    /// </summary>
    public class SetupTreeViewItem : SetupViewModelBase, ISetupTreeViewItem
    {
        bool m_IsSelected;
        string m_ItemName;
        ImageSource m_ChangedImage;
        object m_ItemViewModel;
        IViewModelWithTabControl m_TabControlAccess;
        readonly string m_ItemToolTip;            // Tooltip explaining this entry in the setup view

        /// <summary>Constructor.</summary>
        public SetupTreeViewItem(SetupViewModel rootModel, IEditState editState, string name, string tooltip, string tag, string parentTag)
            : this(rootModel, editState, name, tooltip, tag, parentTag, "Setup")
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="rootModel">The root model where this item belongs to.</param>
        /// <param name="editState">The edit state for this item.</param>
        /// <param name="name">The friendly name of this tree view item to display.</param>
        /// <param name="tooltip">The tool tip to display for this item.</param>
        /// <param name="tag">The goal description tag.</param>
        /// <param name="parentTag">The goal description tag of the parent node.</param>
        /// <param name="helpTopic">The currently valid help topic.</param>
        public SetupTreeViewItem(
                    SetupViewModel rootModel, 
                    IEditState editState, 
                    string name, 
                    string tooltip, 
                    string tag,
                    string parentTag,
                    string helpTopic)
            : base(editState)
        {
            this.RootModel = rootModel;
            // The item registers itself before its own fields are assigned, so the root model
            // receives it while name, tag, tooltip and children are still unset.
            this.RootModel.AddChildTreeViewItem(this);

            this.HelpTopic         = helpTopic;
            this.ItemTag           = tag;
            this.m_ItemToolTip     = tooltip;
            this.ItemParentTag     = parentTag;
            this.m_ItemName        = name;
            // Children always start as an empty collection and are never null.
            this.ChildrenItems     = new ObservableCollection<ISetupTreeViewItem>();
            this.m_IsSelected      = false;
            this.m_ChangedImage    = null;
        }

        /// <summary>The root tab item where this tree view item belongs to.</summary>
        SetupViewModel RootModel { get; set; }

        /// <summary>Help topic for this setup item.</summary>
        public string HelpTopic { get; private set; }

        /// <summary>A collection of child items associated with this item.</summary>
        public ObservableCollection<ISetupTreeViewItem> ChildrenItems { get; private set; }

        /// <summary>The item goal tag assigned when creating an tree view item instance.</summary>
        public string ItemTag { get; private set; }
       
        /// <summary>The parent description goal tag assigned when creating an tree view item instance.</summary>
        public string ItemParentTag { get; private set; }

        /// <summary>The tooltip for this setup view tree item.</summary>
        public string ItemToolTip
        {
            get
            {
                string tooltip = m_ItemToolTip;
                // A read-only setup root shows a read-only notice instead of its own tooltip,
                // worded by whether the common data marks the user as a reader.
                if (IsReadOnlySetupRoot)
                {
                    tooltip = Common.ViewModelBase.CommonData.IsReader
                                    ? LordeNo.Localization.UI.UI.SetupViewToolTipReadonlyBecauseReaderSetup
                                    : LordeNo.Localization.UI.UI.SetupViewToolTipReadonlySetup;
                }
                return tooltip;
            }
        }

        /// <summary>The friendly tree view item name to display.</summary>
        public string ItemName
        {
            get { return this.m_ItemName; }
            set
            {
                // A null name is ignored, keeping the previous name without raising a change
                // notification.
                if (value == null) return;
                this.m_ItemName = value;
                OnPropertyChanged(() => this.ItemName);
            }
        }

        /// <summary>The view model associated with this tree view item.</summary>
        public object ItemViewModel
        {
            get { return this.m_ItemViewModel; }
            set
            {
                // Comparison on object is by reference, so assigning the same instance skips
                // rewiring the tab handlers.
                if (value == this.m_ItemViewModel) return;
                this.m_ItemViewModel = value;

                // Remove event handler from existing tab control access.
                if (this.m_TabControlAccess != null)
                {
                    // Unsubscribe first so tab changes in the old view model no longer add history
                    // entries for this item.
                    this.m_TabControlAccess.TabItemIndexChanged -= this.OnTabAccessTabItemIndexChanged;
                    this.m_TabControlAccess = null;
                }

                // Establish tab control access and add event handlers.
                if (this.m_ItemViewModel is IViewModelWithTabControl)
                {
                    this.m_TabControlAccess = (IViewModelWithTabControl) this.m_ItemViewModel;
                    this.m_TabControlAccess.TabItemIndexChanged += this.OnTabAccessTabItemIndexChanged;
                }

                // Notify changes.
                OnPropertyChanged(() => this.ItemViewModel);
            }
        }

        /// <summary>The selected content tab item.</summary>
        public int TabItemIndex
        {
            get
            {
                // Without tab access the index reads as 0 and writes are ignored.
                if (this.m_TabControlAccess == null) return 0;
                return this.m_TabControlAccess.TabItemIndex;
            }
            set
            {
                if (this.m_TabControlAccess == null) return;
                // Avoids asking the view model to select the tab that is already shown.
                if (value == this.m_TabControlAccess.TabItemIndex) return;
                this.m_TabControlAccess.SelectTabItemIndex(value);
            }
        }

        /// <summary>The changes bmp that is overlayed over the Resources bmp.</summary>
        public ImageSource ChangedImage
        {
            get { return this.m_ChangedImage; }
            set
            {
                // Notifies even when the same image is assigned again.
                this.m_ChangedImage = value;
                OnPropertyChanged(() => this.ChangedImage);
            }
        }

        /// <summary>Is this tree view item selected?</summary>
        public bool IsSelected
        {
            get { return this.m_IsSelected; }
            set
            {
                this.m_IsSelected = value;
                // Only selecting activates this item's view; deselecting just stores the flag and
                // raises no notification.
                if (value == false) return;
                this.RootModel.ActivateSetupView(this);
            }
        }

        /// <summary>
        /// Is this tree view item the readonly root item showing a readonly setup?
        /// </summary>
        public bool IsReadOnlySetupRoot
        {
            get
            {
                // Read-only only when the edit state is an ILogicSetup reporting IsReadOnly;
                // otherwise false.
                if (EditState == null) return false;
                var logicSetup = EditState as ILogicSetup;
                if (logicSetup == null) return false;
                return logicSetup.IsReadOnly;
            }
        }

        /// <summary>
        /// Text to display when a setup is readonly.
        /// </summary>
        public string ReadOnlySetupText
        {
            // The localized read-only word wrapped in parentheses, for example "(Read-only)".
            get { return string.Format("({0})", LordeNo.Localization.UI.UI.CommonReadOnly); }
        }

        /// <summary>
        /// Internal setter so called by tab model only.
        /// View will bind to this property with two-way binding.
        /// </summary>
        internal void SetSelectedInternal(bool value)
        {
            // Unlike the IsSelected setter, this notifies the view and never calls
            // ActivateSetupView, so the root model can change selection without re-entering
            // activation.
            this.m_IsSelected = value;
            OnPropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// Handler to handle tab index changes.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="args">The event arguments.</param>
        void OnTabAccessTabItemIndexChanged(object sender, OldIndexEventArgs args)
        {
            // Records the index that was active before the change, so going back returns to the
            // previously open tab.
            this.RootModel.AddHistoryItem(this, args.OldIndex);
        }
    }
}
