/*
 * Combines the state of a fixed set of list items into four flags and one joined error text for
 * data binding. The constructor snapshots the items, subscribes to four change events on each
 * item's Item, and then runs each handler once so the flags are correct from the start. Each
 * handler rescans all items, caches its flag and raises PropertyChanged. While Designer.Active,
 * the getters return fixed sample values instead. Unsubscribe detaches the same handlers and also
 * unsubscribes each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView {
    /// <summary>
    /// View model with a list of items of TransmitterListItemViewModel
    /// </summary>
    public class TransmitterViewModelList : NotifyBase {
        /// <summary>
        /// Cached results of the last rescan, so bindings can read them without scanning the items
        /// again.
        /// </summary>
        private bool m_AnyItemChanged;
        private bool m_AnyItemDiffersFromDefaultValue;
        private bool m_AnyItemDifferent;
        private bool m_AnyItemHasErrorMessages;

        /// <summary>
        /// Creates an instance for the WPF Designer with only a few characters to show how it looks
        /// </summary>
        [Obsolete("For WPF Designer use only")]
        public TransmitterViewModelList() {
            // These items have a null Item, so nothing is subscribed and the flags stay false; the
            // designer sees values only through the Designer.Active branches.
            TransmitterItems = new[] { new DesignTransmitterListItemViewModel(), new DesignTransmitterListItemViewModel(), new DesignTransmitterListItemViewModel() };
        }

        public TransmitterViewModelList(IEnumerable<TransmitterListItemViewModel> transmitterItems) {
            // ToArray fixes the set once, so the rescans and Unsubscribe see exactly the items
            // subscribed here. Every Item must be non-null.
            TransmitterItems = transmitterItems.ToArray();
            foreach (var item in TransmitterItems) {
                item.Item.IsChangedChanged += UpdateItemChanged;
                item.Item.ErrorMessagesChanged += UpdateItemErrorMessages;
                item.Item.DifferencesChanged += UpdateItemDifferent;
                item.Item.DiffersFromDefaultValueChanged += UpdateItemDiffersFromDefaultValue;
            }

            // The events fire only on later changes, so each cached flag is computed once here; an
            // empty list leaves every flag false.
            UpdateItemChanged(this, EventArgs.Empty);
            UpdateItemDifferent(this, EventArgs.Empty);
            UpdateItemErrorMessages(this, EventArgs.Empty);
            UpdateItemDiffersFromDefaultValue(this, EventArgs.Empty);
        }

        /// <summary>
        /// All items in the list
        /// </summary>
        public IEnumerable<TransmitterListItemViewModel> TransmitterItems { get; private set; }

        private void UpdateItemChanged(object sender, EventArgs e) {
            // Recomputes over all items instead of reading the sender, so one item turning back
            // resets the flag only when no other item is still changed.
            m_AnyItemChanged = TransmitterItems.Any(it => it.Item.IsChanged);
            OnPropertyChanged(() => AnyItemChanged);
        }

        private void UpdateItemDifferent(object sender, EventArgs e) {
            m_AnyItemDifferent = TransmitterItems.Any(it => it.Item.HasDifferences);
            OnPropertyChanged(() => AnyItemDifferent);
        }

        private void UpdateItemErrorMessages(object sender, EventArgs e) {
            m_AnyItemHasErrorMessages = TransmitterItems.Any(it => it.Item.ErrorMessages.Any());
            OnPropertyChanged(() => AnyItemHasErrorMessages);
            // AllErrors is derived from the same error messages, so bindings to it are refreshed
            // here too.
            OnPropertyChanged(() => AllErrors);
        }

        private void UpdateItemDiffersFromDefaultValue(object sender, EventArgs e) {
            m_AnyItemDiffersFromDefaultValue = TransmitterItems.Any(it => it.Item.DiffersFromDefaultValue);
            OnPropertyChanged(() => AnyItemDiffersFromDefaultValue);
        }

        /// <summary>
        /// True if any item has a different value than the default value
        /// </summary>
        public bool AnyItemDiffersFromDefaultValue {
            get {
                // The same designer short-circuit is used by every getter.
                if (Designer.Active) {
                    return true;
                }

                return m_AnyItemDiffersFromDefaultValue;
            }
        }

        /// <summary>
        /// True if any item has property IsChanged set to true
        /// </summary>
        public bool AnyItemChanged {
            get {
                if (Designer.Active) {
                    return true;
                }

                return m_AnyItemChanged;
            }
        }

        /// <summary>
        /// True if any item has differences
        /// </summary>
        public bool AnyItemDifferent {
            get {
                if (Designer.Active) {
                    return true;
                }

                return m_AnyItemDifferent;
            }
        }

        /// <summary>
        /// True if any item has any error messages
        /// </summary>
        public bool AnyItemHasErrorMessages {
            get {
                if (Designer.Active) {
                    return true;
                }

                return m_AnyItemHasErrorMessages;
            }
        }

        public string AllErrors {
            get {
                if (Designer.Active) {
                    return "Any possible error message you can think of. It can contain" + Environment.NewLine + "multiple lines as well";
                }

                // Each item's messages are joined with newlines, then the per-item texts are
                // joined. An item without messages adds an empty entry, and Trim removes only the
                // outer line breaks. For example, [] , ["A"], [], ["B"] gives
                // NewLine+"A"+NewLine+NewLine+"B", which trims to "A", a blank line, and "B".
                return string.Join(Environment.NewLine,
                    TransmitterItems.Select(t => string.Join(Environment.NewLine, t.Item.ErrorMessages))
                            .ToList())
                        .Trim('\r', '\n');
            }
        }

        /// <summary>
        /// Must be called when the list is discarded; otherwise each Item keeps references to these
        /// handlers. Each item's own Unsubscribe also runs here.
        /// </summary>
        public void Unsubscribe() {
            foreach (var item in TransmitterItems) {
                item.Unsubscribe();
                item.Item.IsChangedChanged -= UpdateItemChanged;
                item.Item.ErrorMessagesChanged -= UpdateItemErrorMessages;
                item.Item.DifferencesChanged -= UpdateItemDifferent;
                item.Item.DiffersFromDefaultValueChanged -= UpdateItemDiffersFromDefaultValue;
            }
        }
    }
}
