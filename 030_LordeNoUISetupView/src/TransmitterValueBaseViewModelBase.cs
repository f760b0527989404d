/*
 * Presents one transmitter value to the setup view: its read-only, irrelevant, not-equipped,
 * changed, error and difference states, each read live from the wrapped value. The constructor
 * raises the change and error notifications and then subscribes to eight value events, each mapped
 * to notifications for the properties it affects. In the designer the getters return fixed
 * placeholders, so the layout can show enabled, error and difference indicators without a value.
 * Differences count only while the active connection has device data with a compare set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class TransmitterValueBaseViewModelBase : EditStateBaseViewModel
    {
        private readonly ITransmitterValueBase m_ValueBase;

        protected TransmitterValueBaseViewModelBase(ITransmitterValueBase value) : base(value)
        {
            m_ValueBase = value;

            // Notifications are raised before subscribing so that bindings read the current
            // changed and error state once; the events then keep them current.
            FireAllPropertiesChanged();
            Subscribe();
        }

        /// <summary>
        /// For IXamlTypeResolver Design Support only
        /// </summary>
        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueBaseViewModelBase() : base(null)
        {
        }

        public bool IsEnabled
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }
                    // The value is editable only when it is neither read-only nor irrelevant; for
                    // example, IsReadOnly false and IsIrrelevant true gives false.
                    return !m_ValueBase.IsReadOnly && !m_ValueBase.IsIrrelevant;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return false;
                }
                    return m_ValueBase.IsReadOnly;
            }
        }

        public bool IsIrrelevant
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return false;
                }
                return m_ValueBase.IsIrrelevant;
            }
        }

        public bool IsNotEquipped
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return false;
                }
                return m_ValueBase.IsNotEquipped;
            }
        }

        public bool HasErrorMessages
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }
                // The value counts as having errors as soon as ErrorMessages yields one item.
                return m_ValueBase.ErrorMessages.Any();
            }
        }

        public bool IsChanged
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return false;
                }
                    return m_ValueBase.IsChanged;
            }
        }

        public bool HasErrorToolTip
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return false;
                }
                // Follows ErrorToolTip, so an empty message list gives an empty tip and false
                // here.
                return !string.IsNullOrEmpty(ErrorToolTip); 
            }
        }


        public string ErrorToolTip
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return string.Empty;
                }
                // Puts each message on its own line; two messages give a two-line tip, and none
                // give an empty string.
                return string.Join(Environment.NewLine, m_ValueBase.ErrorMessages); 
            }
        }

        public bool HasDifferences
        {
            get
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return true;
                }

                // Without a compare set on the active connection, no difference is reported,
                // whatever the value says.
                if (!this.HasCompareSet)
                {
                    return false;
                }

                return m_ValueBase.HasDifferences;
            }
        }

        public override bool DiffersFromDefaultValue
        {
            get { return m_ValueBase.DiffersFromDefaultValue; }
        }

        public DifferencesTableViewModel DifferencesTable
        {
            get
            {
                if (!HasDifferences)
                {
                    return null;
                }

                // Builds a new table from CalculateDifferences on each read; it is null while
                // HasDifferences is false.
                return new DifferencesTableViewModel(m_ValueBase.CalculateDifferences());
            }
        }


        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return ScrollBarVisibility.Hidden; }
        }

        /// <summary>
        /// Detaches all eight handlers; call it when the view model is dropped so that the value's
        /// events stop referencing it.
        /// </summary>
        internal virtual void UnsubscribeEvents()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            // Detaching first keeps handlers from being attached twice if Subscribe runs again.
            Unsubscribe();

            // The value event and the changed-flag event share one protected virtual handler, so
            // subclasses can add their own notifications for either.
            m_ValueBase.ValueChanged += OnChangedChanged;
            m_ValueBase.IsChangedChanged += OnChangedChanged;
            m_ValueBase.NotEquippedChanged += OnNotEquippedChanged;
            m_ValueBase.ErrorMessagesChanged += OnErrorMessagesChanged;
            m_ValueBase.DiffersFromDefaultValueChanged += OnDiffersFromDefaultValueChanged;
            m_ValueBase.ReadOnlyChanged += OnReadonlyChanged;
            m_ValueBase.IrrelevantChanged += OnIrrelevantChanged;
            m_ValueBase.DifferencesChanged += OnDifferencesChanged;
        }

        private void Unsubscribe()
        {
            m_ValueBase.ValueChanged -= OnChangedChanged;
            m_ValueBase.IsChangedChanged -= OnChangedChanged;
            m_ValueBase.NotEquippedChanged -= OnNotEquippedChanged;
            m_ValueBase.ErrorMessagesChanged -= OnErrorMessagesChanged;
            m_ValueBase.DiffersFromDefaultValueChanged -= OnDiffersFromDefaultValueChanged;
            m_ValueBase.ReadOnlyChanged -= OnReadonlyChanged;
            m_ValueBase.IrrelevantChanged -= OnIrrelevantChanged;
            m_ValueBase.DifferencesChanged -= OnDifferencesChanged;
        }

        private bool HasCompareSet
        {
            get
            {
                // The checks run in order, so DeviceData is read only when the connection exists
                // and reports device data.
                if (CommonData.ActiveConnection == null ||
                    !CommonData.ActiveConnection.HasDeviceData)
                {
                    return false;
                }

                return CommonData.ActiveConnection.DeviceData.CompareSets.Any(); 
            }
        }

        /// <summary>
        /// Covers only the changed and error properties; the read-only, irrelevant, not-equipped
        /// and difference properties get their own handlers below.
        /// </summary>
        private void FireAllPropertiesChanged()
        {
            OnPropertyChanged(() => IsChanged);
            OnPropertyChanged(() => HasErrorMessages);
            OnPropertyChanged(() => HasErrorToolTip);
            OnPropertyChanged(() => ErrorToolTip);
        }

        protected virtual void OnChangedChanged(object sender, EventArgs e)
        {
            FireAllPropertiesChanged();
        }

        private void OnErrorMessagesChanged(object sender, EventArgs e)
        {
            FireAllPropertiesChanged();
        }

        private void OnReadonlyChanged(object sender, EventArgs e)
        {
            // IsEnabled is derived from the read-only flag, so it is raised along with it.
            OnPropertyChanged(() => IsReadOnly);
            OnPropertyChanged(() => IsEnabled);
        }

        private void OnIrrelevantChanged(object sender, EventArgs e)
        {
            // As with read-only, IsEnabled also depends on this flag and is raised with it.
            OnPropertyChanged(() => IsIrrelevant);
            OnPropertyChanged(() => IsEnabled);
        }

        private void OnNotEquippedChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => IsNotEquipped);
        }

        private void OnDifferencesChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => HasDifferences);
        }

        private void OnDiffersFromDefaultValueChanged(object sender, EventArgs e)
        {
             OnPropertyChanged(() => DiffersFromDefaultValue);
        }
    }
}
