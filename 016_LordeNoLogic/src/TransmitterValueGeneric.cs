/*
 * Wraps one parameter of type T behind getter and setter delegates; every constructor ends in the
 * private one, which reads the source once into a cached value. Edits go through the Value setter,
 * which raises the change and updates the differs-from-default state; Apply writes the cached
 * value to the source only when it differs from what the source holds, and Undo reads the source
 * again through that same setter. DiffersTo answers the setup matching for one pair of values, and
 * ValueEquals is where subclasses put their own equality. Default, bounds and supported values are
 * read through delegates on every access, so they follow changes of the source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// A transmitter parameter of type T. The value is read from its source once and edited here;
    /// Apply writes it back to the source, Undo reads it from the source again. Default, minimum,
    /// maximum and supported values come from the source property where it has them.
    /// </summary>
    public class TransmitterValue<T> : TransmitterValueBase, ITransmitterValue<T>
        where T : IComparable
    {
        /// <summary>
        /// Reads the source; also called by Apply, Undo and by every read of a virtual value.
        /// </summary>
        private readonly Func<T> m_GetValue;
        /// <summary>
        /// Writes the source; only Apply calls it.
        /// </summary>
        private readonly Action<T> m_SetValue;
        private readonly Func<T> m_GetDefaultValue;
        /// <summary>
        /// Evaluated on every access; a delegate that returns null counts as having no bounds.
        /// </summary>
        private readonly Func<IMinMaxContainer<T>> m_GetMinMaxContainer;
        private readonly Func<IEnumerable<T>> m_GetSupportedValues;
        /// <summary>
        /// When set, it overrides the built-in formatting of values.
        /// </summary>
        private readonly Func<T, string> m_GetLocalizedValue;
        /// <summary>
        /// The edited value; it differs from the source until Apply or Undo.
        /// </summary>
        private T m_Value;

        #region Constructors

        /// <summary>
        /// getValue is called here, so the source must be readable when the value is built.
        /// </summary>
        private TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                 bool hasDefaultValue, Func<T> getDefaultValue, Func<IMinMaxContainer<T>> getMinMaxContainer,
                                 Func<IEnumerable<T>> getSupportedValues, Func<T, string> getLocalizedValue,
                                 bool isIrrelevant, bool isReadOnly, bool isCompareValue)
            : base(container, info, hasDefaultValue, isIrrelevant, isReadOnly, isCompareValue)
        {
            m_GetValue = getValue;
            m_SetValue = setValue;
            m_GetDefaultValue = getDefaultValue;
            m_GetMinMaxContainer = getMinMaxContainer;
            m_GetSupportedValues = getSupportedValues;
            m_GetLocalizedValue = getLocalizedValue;
            m_Value = getValue();
        }

        /// <summary>
        /// No default, no bounds, no supported values list, relevant, writable and taking part in
        /// the comparison.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue)
            : this(container, info, getValue, setValue, false, null, null, null, null, false, false, true)
        {
        }

        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                bool isCompareValue)
            : this(container, info, getValue, setValue, false, null, null, null, null, false, false, isCompareValue)
        {
        }

        /// <summary>
        /// The default is captured once in a closure, and HasDefaultValue is true.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                T defaultValue, Func<T, string> getLocalizedValue = null)
            : this(container, info, getValue, setValue, true, () => defaultValue, null, null, getLocalizedValue, false, false, true)
        {
        }

        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                Func<T, string> getLocalizedValue)
            : this(container, info, getValue, setValue, false, null, null, null, getLocalizedValue, false, false, true)
        {
        }

        /// <summary>
        /// The bounds object is fixed at construction.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                IMinMaxContainer<T> minMaxContainer, Func<T, string> getLocalizedValue = null)
            : this(container, info, getValue, setValue, false, null, () => minMaxContainer, null, getLocalizedValue, false, false, true)
        {
        }

        /// <summary>
        /// The bounds delegate is evaluated on each access, so the bounds can change after
        /// construction.
        /// </summary>
        protected TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Func<T> getValue, Action<T> setValue,
                                   Func<IMinMaxContainer<T>> getMinMaxContainer)
            : this(container, info, getValue, setValue, false, null, getMinMaxContainer, null, null, false, false, true)
        {
        }

        /// <summary>
        /// Value, setter and default all go through the property; whether a default exists follows
        /// the property's HasDefault.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IFluxusProperty<T> fluxusProperty,
                                bool isIrrelevant = false)
            : this(container, info, () => fluxusProperty.Value, v => fluxusProperty.Value = v, fluxusProperty.HasDefault,
                   () => fluxusProperty.DefaultValue, null, GetSupportedValuesFunc(fluxusProperty), null, isIrrelevant, false, true)
        {
        }

        /// <summary>
        /// The bounded property is itself the bounds container.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IBoundedFluxusProperty<T> fluxusProperty,
                                bool isIrrelevant = false)
            : this(container, info, () => fluxusProperty.Value, v => fluxusProperty.Value = v, fluxusProperty.HasDefault,
                   () => fluxusProperty.DefaultValue, () => fluxusProperty, GetSupportedValuesFunc(fluxusProperty), null, isIrrelevant, false, true)
        {
        }

        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IFluxusProperty<T> fluxusProperty,
                                Func<IMinMaxContainer<T>> getMinMaxContainer)
            : this(container, info, () => fluxusProperty.Value, v => fluxusProperty.Value = v, fluxusProperty.HasDefault,
                   () => fluxusProperty.DefaultValue, getMinMaxContainer, GetSupportedValuesFunc(fluxusProperty), null, false, false, true)
        {
        }

        /// <summary>
        /// A read-only source gives a read-only value; Apply has nothing to write to.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, IReadOnlyFluxusProperty<T> fluxusProperty,
                                bool isIrrelevant = false)
            : this(container, info, () => fluxusProperty.Value, v => { }, fluxusProperty.HasDefault,
                   () => fluxusProperty.DefaultValue, null, null, null, isIrrelevant, true, true)
        {
        }

        /// <summary>
        /// IsRelevant is inverted into isIrrelevant; the property goes on to the constructor above.
        /// </summary>
        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Optional<IFluxusProperty<T>> optionalFluxusProperty)
            : this(container, info, optionalFluxusProperty.Property, !optionalFluxusProperty.IsRelevant)
        {
        }

        public TransmitterValue(ITransmitterItemContainer container, LocalizationInfo info, Optional<IReadOnlyFluxusProperty<T>> optionalFluxusProperty)
            : this(container, info, optionalFluxusProperty.Property, !optionalFluxusProperty.IsRelevant)
        {
        }

        /// <summary>
        /// Null when the property has no list, so SupportedValues falls back to the enum members or
        /// nothing.
        /// </summary>
        private static Func<IEnumerable<T>> GetSupportedValuesFunc(IFluxusProperty<T> fluxusProperty)
        {
            var withSupportedValues = fluxusProperty as IFluxusPropertyWithSupportedValues<T>;
            if (withSupportedValues == null)
                return null;
            return () => withSupportedValues.SupportedValues;
        }

        #endregion

        /// <summary>
        /// A virtual value is not stored: it is read from its source on every access.
        /// </summary>
        public bool IsVirtual { get; internal set; }

        /// <summary>
        /// A value that only shows something derived takes no part in the comparison of setups.
        /// </summary>
        public bool SkipComparison { get; internal set; }

        #region ITransmitterValue<T>

        public virtual T Value
        {
            // A virtual value reads the source each time and ignores the cached value.
            get { return IsVirtual ? GetValue() : m_Value; }
            set
            {
                // Compared with the cached value, not the source; setting an equal value raises no
                // change and leaves the default state alone.
                if (EqualityComparer<T>.Default.Equals(m_Value, value))
                    return;

                // Stored before the notifications, so listeners already read the new value.
                m_Value = value;
                TriggerValueChanged();
                UpdateDiffersFromDefaultValue();
            }
        }

        public T DefaultValue
        {
            // default(T) when there is none; for uint that is 0.
            get { return HasDefaultValue && m_GetDefaultValue != null ? m_GetDefaultValue() : default(T); }
        }

        public T MinValue
        {
            // default(T) without bounds, so a caller should check HasMinMaxValues first.
            get { return HasMinMaxValues ? m_GetMinMaxContainer().MinValue : default(T); }
        }

        public T MaxValue
        {
            get { return HasMinMaxValues ? m_GetMinMaxContainer().MaxValue : default(T); }
        }

        /// <summary>
        /// The source's list where it has one; otherwise all members of an enum type, and nothing
        /// for other types.
        /// </summary>
        public IEnumerable<T> SupportedValues
        {
            get
            {
                if (m_GetSupportedValues != null)
                    return m_GetSupportedValues();
                // For an enum without a list, all its members are returned in the order of
                // Enum.GetValues.
                if (typeof(T).IsEnum)
                    return Enum.GetValues(typeof(T)).Cast<T>();
                return Enumerable.Empty<T>();
            }
        }

        public string LocalizedValue
        {
            // Goes through Value, so a virtual value is localized from the source.
            get { return Localize(Value); }
        }

        public string LocalizedDefaultValue
        {
            get { return Localize(DefaultValue); }
        }

        #endregion

        #region TransmitterValueBase

        public override Type ValueType
        {
            get { return typeof(T); }
        }

        public override bool HasMinMaxValues
        {
            // The delegate is called once here and again by MinValue or MaxValue.
            get { return m_GetMinMaxContainer != null && m_GetMinMaxContainer() != null; }
        }

        public override void Apply()
        {
            // Only an edited value is written, so a setter with side effects runs only for a
            // real change.
            if (!EqualityComparer<T>.Default.Equals(m_Value, GetValue()))
                m_SetValue(m_Value);

            // The base part runs after the write, also when nothing had to be written.
            base.Apply();
        }

        public override void Undo()
        {
            // An unchanged value is neither read again nor reset.
            if (!IsChanged)
                return;

            // Goes through the setter, so listeners and the default state see the restored value
            // before the base undo.
            Value = GetValue();

            TransmitterValueBaseUndo();
        }

        protected override bool EqualsDefault()
        {
            // Uses Value, so a virtual value compares the source's current value with the default.
            return EqualityComparer<T>.Default.Equals(Value, DefaultValue);
        }

        /// <summary>
        /// Values of another type always differ. While TransmitterValue.CompareReadOnlyValues is
        /// off, read-only values are left out of the comparison.
        /// </summary>
        public override DifferenceType DiffersTo(IMatchableValue<IMatchableTransmitterValue> other)
        {
            // The type check comes first: values of another type differ even when this one skips
            // comparison or is read-only.
            var otherValue = other as TransmitterValue<T>;
            if (otherValue == null)
                return DifferenceType.DifferentValue;

            if (SkipComparison)
                return DifferenceType.Nothing;

            // The switch is static and holds for every comparison; one read-only side is enough to
            // skip.
            if (!TransmitterValue.CompareReadOnlyValues && (IsReadOnly || otherValue.IsReadOnly))
                return DifferenceType.Nothing;

            // Subclasses can widen equality here, as the double value does with its tolerance.
            return ValueEquals(otherValue) ? DifferenceType.Nothing : DifferenceType.DifferentValue;
        }

        #endregion

        #region Protected

        /// <summary>
        /// Reads the value from the source.
        /// </summary>
        protected T GetValue()
        {
            return m_GetValue();
        }

        /// <summary>
        /// Plain equality of the current values, so a virtual value is compared by its source.
        /// </summary>
        protected virtual bool ValueEquals(TransmitterValue<T> otherValue)
        {
            return EqualityComparer<T>.Default.Equals(Value, otherValue.Value);
        }

        /// <summary>
        /// Lets a subclass that overrides Undo still run the base class undo, which Undo here also
        /// uses.
        /// </summary>
        protected void TransmitterValueBaseUndo()
        {
            base.Undo();
        }

        #endregion

        private string Localize(T value)
        {
            // The custom function gets every value, null included.
            if (m_GetLocalizedValue != null)
                return m_GetLocalizedValue(value);

            if (value == null)
                return string.Empty;

            var formattable = value as IFormattable;
            // Formattable values use the invariant culture: the double 1.5 gives "1.5" in any UI
            // culture.
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }
    }
}
