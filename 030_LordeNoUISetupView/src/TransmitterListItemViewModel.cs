using System;

using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView {
    /// <summary>
    /// View Model that represents a single value that can be changed by the user
    /// </summary>
    /// <remarks>Techically, the TransmitterValueBaseViewModel represents a single value that can be edited.
    /// Semantically, however, this class takes the position as an item in a list of edited values.
    /// </remarks>
    public abstract class TransmitterListItemViewModel : TransmitterValueBaseViewModelBase {
        /// <summary>
        /// In the form used to find a difference (e.g. ChSingleValue[1-1])
        /// </summary>
        public abstract string Value { get; }

        public abstract ITransmitterValueBase Item { get; }

        /// <summary>
        /// True if the value is not needed for the current selected unit / mode
        /// </summary>
        public abstract bool IsItemIrrelevant { get; }

        /// <summary>
        /// Subclasses must supply a non-null Item, because TransmitterViewModelList subscribes to
        /// its events and reads it without null checks.
        /// </summary>
        protected TransmitterListItemViewModel(ITransmitterValueBase valueBase) : base(valueBase) {
        }

        /// <summary>
        /// This constructor passes no value to the base, so the item has no underlying value and is
        /// only usable where Item is never read.
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        protected TransmitterListItemViewModel() { }

        /// <summary>
        /// Overrides must call this base method so the base class also detaches its event handlers.
        /// </summary>
        public virtual void Unsubscribe() {
            base.UnsubscribeEvents();
        }
    }
}
