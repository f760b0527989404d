/*
 * Stands in for a transmitter list item so the WPF designer can render one: the name and value are
 * fixed placeholder strings, the item is never flagged as irrelevant, and it is built through the
 * base class's parameterless constructor, so no transmitter value is attached.
 */
using System;

namespace LordeNo.UI.SetupView {
    /// <summary>
    /// Represents a <see cref="TransmitterListItemViewModel" /> for the WPF Designer
    /// </summary>
    [Obsolete("For WPF Designer use only")]
    public class DesignTransmitterListItemViewModel : TransmitterListItemViewModel {
        [Obsolete("For WPF XAML Binding only")]
        public DesignTransmitterListItemViewModel() {
        }

        public override string DisplayName {
            get {
                return "Designer Name";
            }
        }

        public override string Value {
            get {
                return "Designer Value";
            }
        }

        /// <summary>
        /// Always null, so these instances can only go to the list's parameterless constructor; the
        /// other constructor subscribes to events on Item.
        /// </summary>
        public override Contracts.Logic.ITransmitterValueBase Item {
            get {
                return null;
            }
        }

        public override bool IsItemIrrelevant {
            get {
                return false;
            }
        }
    }
}
