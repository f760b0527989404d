/*
 * Adapts a label and a value function to ITransmitterValue<string>, so a read-only text can appear
 * among editable transmitter values. The value is fetched from the function on every read, and
 * LocalizedValue passes it through unchanged. Every other member returns a fixed answer:
 * read-only, equipped, relevant, and without default, range, errors or comparison data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView.ViewModels.Diagrams.EntityViewModels
{
    /// <summary>
    /// A read-only text row among the settings of a diagram block (name, terminals, fieldbus
    /// type): a fixed label and a value read from the function on every access. It has no parent,
    /// never changes, differs from nothing and raises no events.
    /// </summary>
    public class ConstantTransmitterValueString : ITransmitterValue<string>
    {
        /// <summary>
        /// The function is called on every read of Value or LocalizedValue and nothing is cached,
        /// so it should be cheap and should return the current text.
        /// </summary>
        private readonly Func<string> m_GetValue;

        public ConstantTransmitterValueString(string localizedName, Func<string> getValue)
        {
            LocalizedName = localizedName;
            m_GetValue = getValue;
        }

        public string Value
        {
            get { return m_GetValue(); }
            // Writing throws NotSupportedException, which matches IsReadOnly being true, so
            // callers must check IsReadOnly before writing.
            set { throw new NotSupportedException(); }
        }

        public string LocalizedValue
        {
            get { return Value; }
        }

        public string LocalizedName { get; private set; }

        public string LocalizedDescription { get { return string.Empty; } }
        public string LocalizedDefaultValue { get { return string.Empty; } }
        /// <summary>
        /// DefaultValue, MinValue and MaxValue are null, while the localized default and the
        /// description are empty strings. HasDefaultValue and HasMinMaxValues are false, which
        /// tells callers not to use these values.
        /// </summary>
        public string DefaultValue { get { return null; } }
        public string MinValue { get { return null; } }
        public string MaxValue { get { return null; } }
        public IEnumerable<string> SupportedValues { get { return Enumerable.Empty<string>(); } }
        public Type ValueType { get { return typeof(string); } }
        public IEditState Parent { get { return null; } }

        public bool IsReadOnly { get { return true; } }
        public bool IsIrrelevant { get { return false; } }
        public bool IsNotEquipped { get { return false; } }
        public bool IsEquipped { get { return true; } }
        public bool HasDefaultValue { get { return false; } }
        public bool HasMinMaxValues { get { return false; } }
        public bool IsChanged { get { return false; } }
        public bool DiffersFromDefaultValue { get { return false; } }
        public bool HasErrorMessages { get { return false; } }
        public IEnumerable<string> ErrorMessages { get { return Enumerable.Empty<string>(); } }
        public bool HasDifferences { get { return false; } }
        public IEnumerable<IComparisonEntry> ComparisonResults { get { return Enumerable.Empty<IComparisonEntry>(); } }
        public IEnumerable<IComparisonEntry> Differences { get { return Enumerable.Empty<IComparisonEntry>(); } }

        /// <summary>
        /// Returns null rather than an empty table, so callers must handle a missing result.
        /// </summary>
        public IDifferencesTable CalculateDifferences()
        {
            return null;
        }

        /// <summary>
        /// No compare item exists for any index.
        /// </summary>
        public bool ExistsCompareItem(int compareIndex)
        {
            return false;
        }

        // The value never changes, so these events are never raised.
        public event EventHandler ValueChanged { add { } remove { } }
        public event EventHandler ReadOnlyChanged { add { } remove { } }
        public event EventHandler IrrelevantChanged { add { } remove { } }
        public event EventHandler NotEquippedChanged { add { } remove { } }
        public event EventHandler ErrorMessagesChanged { add { } remove { } }
        public event EventHandler IsChangedChanged { add { } remove { } }
        public event EventHandler DiffersFromDefaultValueChanged { add { } remove { } }
        public event EventHandler HasDifferencesChanged { add { } remove { } }
        public event EventHandler DifferencesChanged { add { } remove { } }
    }
}
