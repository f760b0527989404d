/*
 * Exposes a boolean transmitter value as a bindable Value property. Reads come straight from the
 * wrapped value, or a fixed true in the designer. Writes pass through and notify only when the
 * value actually changes.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueBoolViewModel
        : TransmitterValueViewModelBase<bool>
    {
        public TransmitterValueBoolViewModel(ITransmitterValue<bool> value)
            : base(value)
        {

        }

        /// <summary>
        /// Designer-only constructor; outside design mode its null wrapped value would be read by
        /// the Value getter.
        /// </summary>
        [System.Obsolete("For WPF XAML Binding only")]
        public TransmitterValueBoolViewModel()
            : base(null)
        { }

        public override bool Value
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                return m_Value.Value;
            }
            set
            {
                if (value == m_Value.Value)
                {
                    return;
                }

                m_Value.Value = value;
                OnPropertyChanged(() => Value);
            }
        }
    }
}
