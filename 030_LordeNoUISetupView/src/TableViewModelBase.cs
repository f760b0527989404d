/*
 * Adds a first-column flag and a settable name to the setup view model, whose display name is the
 * edit state's localized name.
 */
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public abstract class TableViewModelBase : SetupViewModelBase
    {
        protected TableViewModelBase(IEditState editState, bool isFirst, string name) : base(editState)
        {
            IsFirstColumn = isFirst;
            Name = name;
        }

        public bool IsFirstColumn { get; private set; }

        public string Name { get; set; }
    }
}
