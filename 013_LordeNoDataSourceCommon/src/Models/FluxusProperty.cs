/*
 * Provides live settings properties backed by delegates, plus read-only snapshots. Each carries a
 * name key and can also carry a default, bounds, a unit, a set of allowed values or a string
 * length limit. FluxusProperty<T> holds no value of its own: every read calls the getter delegate
 * and every write calls the setter delegate, so the data stays with whoever supplied them.
 * Subclasses add metadata on top, and OnlyRelevantIf wraps an instance in Optional with a
 * relevance flag. ReadOnlyFluxusProperty instead keeps the value it was given at construction.
 */
using System;
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common.Models
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class FluxusProperty : IFluxusProperty
    {
        protected FluxusProperty( string unlocalizedName)
        {
            this.UnlocalizedName = unlocalizedName;
        }

        public string UnlocalizedName { get; private set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class FluxusProperty<T> : FluxusProperty, IFluxusProperty<T>
    {
        private readonly Action<T> m_SetterAction;
        private readonly Func<T> m_GetterFunction;
        private readonly IDefaultContainer<T> m_DefaultContainer;

        /// <summary>
        /// The delegates are stored without a null check, so a null getter or setter only fails
        /// when Value is read or written. Leaving defaultContainer at null means the property has
        /// no default.
        /// </summary>
        public FluxusProperty( string unlocalizedName, Action<T> setterAction, Func<T> getterFunction,
            IDefaultContainer<T> defaultContainer = null)
            : base(unlocalizedName)
        {
            this.m_SetterAction = setterAction;
            this.m_GetterFunction = getterFunction;
            this.m_DefaultContainer = defaultContainer;
        }

        /// <summary>
        /// HasDefault guards DefaultValue. DefaultValue dereferences the container, so read it only
        /// when HasDefault is true; otherwise a NullReferenceException results.
        /// </summary>
        public bool HasDefault
        {
            get { return this.m_DefaultContainer != null; }
        }

        /// <summary>
        /// Virtual so subclasses can intercept writes, as FluxusPropertyWithString does. Two
        /// consecutive reads can differ if the underlying source changes between them.
        /// </summary>
        public virtual T Value
        {
            get { return this.m_GetterFunction(); }
            set { this.m_SetterAction(value); }
        }

        public T DefaultValue
        {
            get { return this.m_DefaultContainer.Default; }
        }

        /// <summary>
        /// Wraps this same instance, with the given flag, in an Optional typed to the property
        /// interface.
        /// </summary>
        public Optional<IFluxusProperty<T>> OnlyRelevantIf(bool isRelevant)
        {
            return new Optional<IFluxusProperty<T>>(this, isRelevant);
        }
    }

    /// <summary>
    /// Stores the value passed at construction, and its private setter keeps it fixed afterwards.
    /// DefaultValue follows the same HasDefault rule as in the live property.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class ReadOnlyFluxusProperty<TValue> : FluxusProperty, IReadOnlyFluxusProperty<TValue>
    {
        private readonly IDefaultContainer<TValue> m_DefaultContainer;

        internal ReadOnlyFluxusProperty( string unlocalizedName,
                                        TValue value,
                                        IDefaultContainer<TValue> defaultContainer = null)
        : base(unlocalizedName)
        {
            this.m_DefaultContainer = defaultContainer;
            this.Value = value;
        }

        public TValue Value { get; private set;}

        public TValue DefaultValue
        {
            get { return this.m_DefaultContainer.Default; }
        }

        public bool HasDefault
        {
            get { return this.m_DefaultContainer != null; }
        }
    }

    /// <summary>
    /// Bounds and the User flag are read from the container on every access. The container is not
    /// null-checked here. The inherited setter does not compare writes against MinValue or
    /// MaxValue.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class BoundedFluxusProperty<T> : FluxusProperty<T>, IBoundedFluxusProperty<T>
    {
        private readonly IMinMaxContainer<T> m_MinMaxBox;

        public BoundedFluxusProperty( string unlocalizedName,
                               Action<T> setterAction,
                               Func<T> getterFunction,
                               IMinMaxContainer<T> minMaxBox,
            IDefaultContainer<T> defaultContainer = null)
            : base(unlocalizedName, setterAction, getterFunction, defaultContainer)
        {
            this.m_MinMaxBox = minMaxBox;
        }

        public T MinValue
        {
            get { return this.m_MinMaxBox.MinValue; }
        }

        public T MaxValue
        {
            get { return this.m_MinMaxBox.MaxValue; }
        }

        public bool User
        {
            get { return this.m_MinMaxBox.User; }
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    internal class QualifiedFluxusProperty<T> : BoundedFluxusProperty<T>, IQualifiedFluxusProperty<T>
    {
        public QualifiedFluxusProperty(string unlocalizedName,
            Action<T> setterAction,
            Func<T> getterFunction,
            IMinMaxContainer<T> minMaxBox,
            IUnit unit,
            IDefaultContainer<T> defaultContainer = null)
        : base(unlocalizedName, setterAction, getterFunction, minMaxBox, defaultContainer)
        {
            this.Unit = unit;
        }

        public IUnit Unit { get; private set; }

        /// <summary>
        /// The new modifier hides the base OnlyRelevantIf so it can return the more specific
        /// Optional type. Which version runs depends on the static type of the reference: called
        /// through a FluxusProperty&lt;T&gt; variable, it yields the base result.
        /// </summary>
        public new Optional<IQualifiedFluxusProperty<T>> OnlyRelevantIf(bool isRelevant)
        {
            return new Optional<IQualifiedFluxusProperty<T>>(this, isRelevant);
        }
    }
    
    /// <summary>
    /// The setter does not check writes against SupportedValues. The sequence is kept as given, so
    /// a lazy query behind it is re-evaluated on each enumeration.
    /// </summary>
    [TypeConverter( typeof(ExpandableObjectConverter))]
    internal class FluxusPropertySupportedValues<T> : FluxusProperty<T>, IFluxusPropertyWithSupportedValues<T>
    {
        public FluxusPropertySupportedValues(   string unlocalizedName,
                                                Action<T> setterAction,
                                                Func<T> getterFunction,
                                                System.Collections.Generic.IEnumerable<T> supportedValues, 
                                                IDefaultContainer<T> defaultContainer = null)
        : base( unlocalizedName,
                setterAction,
                getterFunction,
                defaultContainer)
        {
            this.SupportedValues = supportedValues;
        }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public System.Collections.Generic.IEnumerable<T> SupportedValues { get; private set; }
    }

    internal class QualifiedReadOnlyFluxusProperty<TValue> : ReadOnlyFluxusProperty<TValue>, IQualifiedReadOnlyFluxusProperty<TValue>
    {
        internal QualifiedReadOnlyFluxusProperty(   string unlocalizedName, 
                                                    TValue value,
                                                    IUnit unit,
                                                    IDefaultContainer<TValue> defaultContainer = null)
        : base( unlocalizedName, 
                value,
                defaultContainer)
        {
            this.Unit = unit;
        }

        public IUnit Unit { get; private set; }

        /// <summary>
        /// Same wrapping as the live properties, typed to the qualified read-only interface.
        /// </summary>
        public Optional<IQualifiedReadOnlyFluxusProperty<TValue>> OnlyRelevantIf(bool isRelevant)
        {
                return new Optional<IQualifiedReadOnlyFluxusProperty<TValue>>(this, isRelevant);
        }
    }

    [TypeConverter( typeof(ExpandableObjectConverter))]
    internal class FluxusPropertyWithString: FluxusProperty<string>, IFluxusPropertyWithString
    {
        /// <summary>
        /// maxChars defaults to uint.MaxValue, which no string length can exceed, so by default no
        /// limit applies.
        /// </summary>
        public FluxusPropertyWithString(
            string unlocalizedName, Action<string> setterAction, Func<string> getterFunction, uint maxChars = uint.MaxValue,
            IDefaultContainer<string> defaultContainer = null)
            : base(unlocalizedName, setterAction, getterFunction, defaultContainer)
        {
            this.MaxChars = maxChars;
        }

        public override string Value 
        { 
            get { return base.Value; }
            set 
            { 
                // An over-long string is only logged and is still forwarded to the setter; null
                // and empty values always pass the check. For example, with MaxChars 8, a
                // 10-character value logs the error and all 10 characters reach the setter
                // delegate.
                if( !string.IsNullOrEmpty(value) && value.Length > MaxChars)
                {
                    string msg = String.Format("{2}:Trying to set string ({0}) longer than allowed ({1})",
                        value, MaxChars, UnlocalizedName);
                    s_Log.LogError( msg);
                } 
                base.Value = value; 
            } 
        }

        public uint MaxChars { get; private set; }

        /// <summary>
        /// A single log source shared by every instance.
        /// </summary>
        private readonly static Source s_Log = new Source("FluxusPropertyWithString");
    }
}
