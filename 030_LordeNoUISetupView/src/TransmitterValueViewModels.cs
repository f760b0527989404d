/*
 * View models that put single transmitter values (floating-point with unit, signed and unsigned
 * integers, strings) in front of WPF bindings. Each getter returns fixed sample data in design
 * mode and otherwise reads the wrapped value; each setter writes through only when the new value
 * differs, then raises change notification. The floating-point model also listens for unit changes
 * and, in its working-point form, for changes of the primary measurement result and transducer
 * location. That lets bound text, number format, spin step and label refresh without the view
 * polling. Event handlers are attached in the constructors and must be released through
 * UnsubscribeEvents.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Wraps a non-generic transmitter value whose unit carries the number of decimal places,
    /// deriving display format, step size and unit text from that unit.
    /// </summary>
    public class TransmitterValueGppViewModel : TransmitterValueViewModelBase<double>
    {
        #region Private Fields

        private readonly ITransmitterValue m_GppValue;
        private readonly ITransmitterValue<EPrimaryResultId> m_PrimaryMeasureResult;
        private readonly ITransmitterValue<ETransducerLocation> m_TransducerLocation;
        /// <summary>
        /// True only when built through the four-argument constructor, which also supplies the two
        /// values below; with the one-argument constructor they stay null and are never touched.
        /// </summary>
        private readonly bool m_IsHeatFlowWorkingPointParameter;
        /// <summary>
        /// When set, Supply and Return are swapped before the location is named in
        /// LocalizedWorkingPointName.
        /// </summary>
        private readonly bool m_InvertLocation;

        #endregion

        /// <summary>
        /// Plain value without working-point naming; only the unit-changed handler is attached.
        /// </summary>
        public TransmitterValueGppViewModel(ITransmitterValue value)
            : base(value)
        {
            m_GppValue = value;
            m_IsHeatFlowWorkingPointParameter = false;
            Subscribe();
        }

        /// <summary>
        /// Working-point form: the label additionally depends on primaryMeasureResult and
        /// transducerLocation, whose changes are subscribed to.
        /// </summary>
        public TransmitterValueGppViewModel(ITransmitterValue value,
                                            ITransmitterValue<EPrimaryResultId> primaryMeasureResult,
                                            ITransmitterValue<ETransducerLocation> transducerLocation, bool invertLocation)
            : base(value)
        {
            m_GppValue = value;
            m_IsHeatFlowWorkingPointParameter = true;
            m_PrimaryMeasureResult = primaryMeasureResult;
            m_TransducerLocation = transducerLocation;
            m_InvertLocation = invertLocation;
            Subscribe();
        }

        /// <summary>
        /// A design time default constructor is required. Cf the following for SetupViewModel:
        /// [etc.]
        /// 
        /// For instance, the following ComboBox assigns the following item template:
        /// 
        /// <ComboBox ItemsSource="{Binding Transmitter.CommunicationProtocol}" ItemTemplate="{StaticResource EitherOrTemplate}" />
        /// 
        /// CommunicationProtocol is of the base type:
        /// 
        ///   public TransmitterValueViewModelBase<string> CommunicationProtocol { get; private set; } 
        /// 
        /// The default constructor is therefore required for the following to work, since
        /// TransmitterValueStringViewModel is the actual class assigned of TransmitterValueViewModelBase<string>:
        /// 
        ///   public TransmitterValueStringViewModel(ITransmitterValueString value)
        /// 
        /// Note that the following will *not* work:
        /// 
        ///   public TransmitterValueStringViewModel(ITransmitterValueString value) : this()[...]
        /// 
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueGppViewModel() : base(null)
        {}

        public override double Value
        {
            get
            {
                // In the designer the object comes from the parameterless constructor, so
                // m_GppValue is null; a fixed sample is returned instead of dereferencing it.
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return 1.23;
                return m_GppValue.Value;
            }
            set
            {
                // Exact comparison of doubles; an unchanged value causes neither a write to the
                // transmitter nor a notification.
                if (value == m_GppValue.Value)
                    return;

                m_GppValue.Value = value;
                OnPropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Label for the value: the plain localized name, unless this is a working-point parameter
        /// and the primary result is Energy. In that case the localized transducer location is
        /// appended, e.g. "Name (Supply)" with localized words.
        /// </summary>
        public string LocalizedWorkingPointName
        {
            get
            {
                if (!m_IsHeatFlowWorkingPointParameter)
                    return m_Value.LocalizedName;

                // Any primary result other than Energy keeps the plain name.
                var isEnergyMeasureResult = EPrimaryResultId.Energy == m_PrimaryMeasureResult.Value;
                if (!isEnergyMeasureResult)
                    return m_Value.LocalizedName;

                var value = m_TransducerLocation.Value;
                if (m_InvertLocation)
                {
                    if (ETransducerLocation.Return == value)
                        value = ETransducerLocation.Supply;
                    else if (ETransducerLocation.Supply == value)
                        value = ETransducerLocation.Return;
                }

                // Enum.GetName returns null for a numeric value that is not a defined
                // ETransducerLocation member, which falls back to the plain name.
                string valueName = Enum.GetName(typeof(ETransducerLocation), value);
                if (valueName == null)
                    return m_Value.LocalizedName;
                string localizedTransducerLocationName = Localizator.GetText(ECategory.Words, valueName);

                return string.Format("{0} ({1})",
                                     m_Value.LocalizedName,
                                     localizedTransducerLocationName);
            }
        }

        /// <summary>
        /// Step for up/down editing equals one unit in the last shown decimal place: DecimalPlaces
        /// 2 gives 10^-2 = 0.01, 0 gives 1. Without a unit the step is 1.
        /// </summary>
        public double IncrementValue
        {
            get
            {
                var unit = m_GppValue.Unit;
                if (unit == null)
                    return 1D;

                double ret = Math.Pow(10, -unit.DecimalPlaces);
                return ret;
            }
        }

        /// <summary>
        /// Standard .NET fixed-point format string matching IncrementValue: DecimalPlaces 3 gives
        /// "F3"; no unit gives "F0", i.e. whole numbers.
        /// </summary>
        public string DecimalFormat
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return "F2";

                var unit = m_GppValue.Unit;
                if (unit == null)
                    return "F0";

                return string.Format("F{0}", unit.DecimalPlaces);
            }
        }

        public string Unit
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return "MBTU/day";

                if (m_GppValue.Unit != null)
                    return Localizator.GetGPPUnit(m_GppValue.Unit);
                return string.Empty;
            }
        }

        /// <summary>
        /// Never null for bindings: without a unit it returns a new GPPUnit built with the same
        /// arguments as the design-time one.
        /// </summary>
        public IUnit GPPUnit
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return new GPPUnit("", 1, 0, 1);

                var unit = m_GppValue.Unit;
                if (unit == null)
                    unit = new GPPUnit("", 1, 0, 1);
                return unit;
            }
        }

        #region Event Handling

        /// <summary>
        /// Detaches this class's handlers before the base class releases its own subscriptions.
        /// </summary>
        internal override void UnsubscribeEvents()
        {
            Unsubcribe();
            base.UnsubscribeEvents();
        }

        private void Subscribe()
        {
            // Detaching first makes a repeated Subscribe leave each handler attached once instead
            // of twice.
            Unsubcribe();
            m_GppValue.UnitChanged += OnUnitChanged;
            if (m_IsHeatFlowWorkingPointParameter)
            {
                m_PrimaryMeasureResult.ValueChanged += OnLocalizedWorkingPointNameChanged;
                m_TransducerLocation.ValueChanged += OnLocalizedWorkingPointNameChanged;
            }
        }

        /// <summary>
        /// Removes handlers in reverse order of Subscribe; the working-point values are only
        /// touched when they were supplied.
        /// </summary>
        private void Unsubcribe()
        {
            if (m_IsHeatFlowWorkingPointParameter)
            {
                m_TransducerLocation.ValueChanged -= OnLocalizedWorkingPointNameChanged;
                m_PrimaryMeasureResult.ValueChanged -= OnLocalizedWorkingPointNameChanged;
            }
            m_GppValue.UnitChanged -= OnUnitChanged;
        }

        /// <summary>
        /// A unit change can alter the shown number, its format, its step and the unit text, so all
        /// four bound properties are re-announced.
        /// </summary>
        private void OnUnitChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => Unit);
            OnPropertyChanged(() => DecimalFormat);
            OnPropertyChanged(() => IncrementValue);
        }

        /// <summary>
        /// Raised by changes of either the primary result or the transducer location, since both
        /// feed the label.
        /// </summary>
        private void OnLocalizedWorkingPointNameChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => LocalizedWorkingPointName);
        }

        #endregion
    }

    /// <summary>
    /// Signed integer wrapper; unlike the floating-point model it has no unit or event handling of
    /// its own.
    /// </summary>
    public class TransmitterValueIntegerViewModel : TransmitterValueViewModelBase<Int32>
    {
        public TransmitterValueIntegerViewModel(ITransmitterValue<int> value)
            : base(value)
        {}

        /// <summary>
        /// A design time default constructor is required. Cf the following for TransmitterValueGppViewModel:
        /// [etc.]
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueIntegerViewModel() : base(null)
        {}

        public override int Value
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return 0;
                return m_Value.Value;
            }
            set
            {
                if (value == m_Value.Value)
                    return;

                m_Value.Value = value;
                OnPropertyChanged(() => Value);
            }
        }
    }

    /// <summary>
    /// String wrapper with a character limit for editing; it reports no default value.
    /// </summary>
    public class TransmitterValueStringViewModel : TransmitterValueViewModelBase<string>
    {
        public TransmitterValueStringViewModel(ITransmitterValue<string> value)
            : base(value)
        {
            // A plain string value carries no length limit, so the largest int effectively
            // disables it.
            MaxChars = Int32.MaxValue;
        }

        /// <summary>
        /// Limit taken from the value's own MaxChars, converted to int.
        /// </summary>
        public TransmitterValueStringViewModel(ITransmitterValueString value)
            : base(value)
        {
            MaxChars = (int)value.MaxChars; 
        }

        /// <summary>
        /// Copies another value's text through the Value setter, so the write and notification
        /// happen only if the text differs.
        /// </summary>
        public void Update(ITransmitterValue<string> value)
        {
            Value = value.Value;
        }

        public Int32 MaxChars { get; private set; }

        public override bool HasDefaultValue
        {
            get
            {
                return false;
            }
        }

        public override string Value
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return "Just an example string!";
                return m_Value.Value;
            }
            set
            {
                if (value == m_Value.Value)
                    return;

                m_Value.Value = value;
                OnPropertyChanged(() => Value);
            }
        }
    }

    /// <summary>
    /// Same pattern as the signed integer model, for unsigned 32-bit values.
    /// </summary>
    public class TransmitterValueUnsignedIntegerViewModel : TransmitterValueViewModelBase<UInt32>
    {
        public TransmitterValueUnsignedIntegerViewModel(ITransmitterValue<UInt32> value)
            : base(value)
        {}

        /// <summary>
        /// A design time default constructor is required. Cf the following for TransmitterValueGppViewModel:
        /// [etc.]
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueUnsignedIntegerViewModel() : base(null)
        {}

        public override UInt32 Value
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
                    return 0;
                return m_Value.Value;
            }
            set
            {
                if (value == m_Value.Value)
                    return;

                m_Value.Value = value;
                OnPropertyChanged(() => Value);
            }
        }
    }

    /// <summary>
    /// Floating-point model that always uses working-point naming; location inversion is off unless
    /// requested.
    /// </summary>
    public class TransmitterValueWorkingPointViewModel : TransmitterValueGppViewModel
    {
        public TransmitterValueWorkingPointViewModel(ITransmitterValue value,
                                            ITransmitterValue<EPrimaryResultId> primaryMeasureResult,
                                            ITransmitterValue<ETransducerLocation> transducerLocation, bool invertLocation = false)
            : base(value, primaryMeasureResult, transducerLocation, invertLocation)
        {}

        /// <summary>
        /// Implicitly chains to the base's parameterless designer constructor.
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueWorkingPointViewModel()
        {}
    }
}
