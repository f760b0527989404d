/*
 * Plain tree node holding a name, a value, a depth number and its child nodes. It raises no change
 * notification, so later property edits are not announced to a bound view.
 */
using System.Collections.ObjectModel;

namespace LordeNo.UI.Common
{
    public class TreeViewElementViewModel
    {
        #region Constructor

        public TreeViewElementViewModel(string name, string value, int treeLevel)
        {
            Name = name;
            Value = value;
            TreeLevel = treeLevel;
            Children = new ObservableCollection<TreeViewElementViewModel>();
        }

        #endregion

        #region PublicMethods

        public ObservableCollection<TreeViewElementViewModel> Children { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public int TreeLevel { get; set; }

        #endregion
    }
}
