namespace LordeNo.UI.SetupView
{
    /// <summary>History item cosisting of tree view item and its relevant tab index.</summary>
    public class HistoryItem
    {
        /// <summary>The setup tree view item.</summary>
        public SetupTreeViewItem TreeViewItem { get; private set; }

        /// <summary>The TAB index to show when selecting this history item.</summary>
        public int TabIndex { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="treeViewItem">The item to reference de history to.</param>
        public HistoryItem(SetupTreeViewItem treeViewItem)
        {
            TreeViewItem = treeViewItem;
            // Captures the tab index current at construction, which is 0 when the view model has
            // no tab control.
            TabIndex = treeViewItem.TabItemIndex;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="treeViewItem">The item to reference de history to.</param>
        /// <param name="tabIndex">The TAB index just active.</param>
        public HistoryItem(SetupTreeViewItem treeViewItem, int tabIndex)
        {
            TreeViewItem = treeViewItem;
            // For use after the tab has already changed, when the earlier index must be passed in.
            TabIndex = tabIndex;
        }
    }
}
