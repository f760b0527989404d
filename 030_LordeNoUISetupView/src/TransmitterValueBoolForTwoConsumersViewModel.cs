/*
 * Wraps a boolean transmitter value for WPF binding, together with two localized consumer names
 * and a button group name. This lets one bool be shown as a choice between two consumers. In the
 * designer every getter returns a fixed placeholder and never reads the wrapped value. Writes to
 * Value go through to the transmitter value.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// TransmitterValue with 2 boolean values (e.g.:  Source Selection derived Triggered / Monitored)
    /// </summary>
    public class TransmitterValueBoolForTwoConsumersViewModel
        : TransmitterValueViewModelBase<bool>
    {
        /// <summary>
        /// The consumer names can be changed later and notify on set, while the group name is fixed
        /// at construction.
        /// </summary>
        string m_LocalizedNameFirstConsumer;
        string m_LocalizedNameSecondConsumer;

        /// <summary>
        /// Member needed to specify the different <see cref="ButtonGroupName">ButtonGroup</see> name for encoders
        /// </summary>
        private readonly string m_ButtonGroupName;

        /// <summary>
        /// buttonGroupName defaults to "ButtonGroup", the same text the designer placeholder
        /// returns, so instances that need separate groups must pass their own name.
        /// </summary>
        public TransmitterValueBoolForTwoConsumersViewModel(ITransmitterValue<bool> value,
            string localizedNameFirstConsumer,
            string localizedNameSecondConsumer, string buttonGroupName = "ButtonGroup")
            : base(value)
        {
            m_LocalizedNameFirstConsumer = localizedNameFirstConsumer;
            m_LocalizedNameSecondConsumer = localizedNameSecondConsumer;
            m_ButtonGroupName = buttonGroupName;
        }

        /// <summary>
        /// This constructor passes null to the base and is meant for the XAML designer, where every
        /// getter returns its placeholder before reaching the wrapped value.
        /// </summary>
        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueBoolForTwoConsumersViewModel()
            : base(null)
        { }

        public override bool Value
        {
            get
            {
                // A new DependencyObject is created on each read only to ask whether the designer
                // is running.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                return m_Value.Value;
            }
            set
            {
                // An equal value returns early, so nothing is written to the transmitter and no
                // PropertyChanged is raised; setting true when it is already true does nothing.
                if (value == m_Value.Value)
                {
                    return;
                }

                m_Value.Value = value;
                OnPropertyChanged(() => Value);
            }
        }

        public string LocalizedNameFirstConsumer
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "LocalizedNameFirstConsumer";
                }

                return m_LocalizedNameFirstConsumer;
            }
            set
            {
                // Unlike Value, this setter stores and notifies even when the name is unchanged.
                m_LocalizedNameFirstConsumer = value;
                OnPropertyChanged(() => LocalizedNameFirstConsumer);
            }
        }

        public string LocalizedNameSecondConsumer
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "LocalizedNameSecondConsumer";
                }

                return m_LocalizedNameSecondConsumer;
            }
            set
            {
                m_LocalizedNameSecondConsumer = value;
                OnPropertyChanged(() => LocalizedNameSecondConsumer);
            }
        }

        /// <summary>
        /// Read-only, because the group name is only set through the constructor.
        /// </summary>
        public string ButtonGroupName
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "ButtonGroup";
                }

                return m_ButtonGroupName;
            }
        }
    }
}
