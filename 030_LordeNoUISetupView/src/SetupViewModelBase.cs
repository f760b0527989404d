/*
 * Keeps a selection view model in step with an IEditState. The constructor copies the edit state's
 * changed and differences flags, then subscribes to four of its events, and each handler re-reads
 * the state and raises the matching property notification. Differences are shown only while the
 * active connection has device data with at least one compare set. Owners call UnsubscribeEvents
 * when they are done, so that the edit state's events stop referencing this instance.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public abstract class SetupViewModelBase : SelectionViewModelBase
    {
        private readonly IEditState m_EditState;
        private bool m_IsChanged;
        private bool m_HasDifferences;

        protected SetupViewModelBase(IEditState editState, string displayName) : base(displayName)
        {
            m_EditState = editState;

            // The flags are copied before subscribing; because the fields start false, a true flag
            // raises a notification here.
            IsChanged = m_EditState.IsChanged;
            HasDifferences = m_EditState.HasDifferences;

            Subscribe();
        }

        protected SetupViewModelBase(IEditState editState) : this(editState, editState.LocalizedName)
        {
        }

        public IEditState EditState
        {
            get { return m_EditState; }
        }

        public string LocalizedDescription
        {
            get { return m_EditState.LocalizedDescription; }
        }

        public bool IsChanged
        {
            get { return m_IsChanged; }
            private set
            {
                // Notifies only on a real change, so repeated edit-state events carrying the same
                // value cause no rebinding.
                if (value == m_IsChanged)
                {
                    return;
                }

                m_IsChanged = value;
                OnPropertyChanged(() => IsChanged);
            }
        }

        public bool DiffersFromDefaultValue
        {
            get { return m_EditState.DiffersFromDefaultValue; }
        }

        public bool HasErrorMessages
        {
            get { return m_EditState.HasErrorMessages; }
        }

        public bool HasDifferences
        {
            // The stored flag is gated by the compare check on every read. For example, if the
            // edit state reports differences but no connection is active, this returns false and
            // DifferencesTable returns null.
            get { return m_HasDifferences && IsCompareActive; }
            private set
            {
                if (value == m_HasDifferences)
                {
                    return;
                }

                m_HasDifferences = value;
                OnPropertyChanged(() => HasDifferences);
            }
        }

        public DifferencesTableViewModel DifferencesTable
        {
            get
            {
                if (!HasDifferences)
                {
                    return null;
                }

                // A new table is built from CalculateDifferences on every read;
                // OnDifferencesChanged raises this property so that bindings fetch a fresh one.
                return new DifferencesTableViewModel(m_EditState.CalculateDifferences());
            }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return ScrollBarVisibility.Hidden; }
        }

        public virtual void UnsubscribeEvents()
        {
            Unsubscribe();
        }

        private void Subscribe()
        {
            // Detaching first keeps a handler from being attached twice if Subscribe runs again.
            Unsubscribe();

            m_EditState.IsChangedChanged += OnIsChangedChanged;
            m_EditState.DifferencesChanged += OnDifferencesChanged;
            m_EditState.ErrorMessagesChanged += EditStateOnErrorMessagesChanged;
            m_EditState.DiffersFromDefaultValueChanged += EditStateOnDiffersFromDefaultValueChanged;
        }

        private void EditStateOnDiffersFromDefaultValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => DiffersFromDefaultValue);
        }

        private void EditStateOnErrorMessagesChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => HasErrorMessages);
        }

        private void Unsubscribe()
        {
            if (null == m_EditState)
            {
                return;
            }

            m_EditState.IsChangedChanged -= OnIsChangedChanged;
            m_EditState.DifferencesChanged -= OnDifferencesChanged;
            m_EditState.ErrorMessagesChanged -= EditStateOnErrorMessagesChanged;
            m_EditState.DiffersFromDefaultValueChanged -= EditStateOnDiffersFromDefaultValueChanged;
        }

        private bool IsCompareActive
        {
            get
            {
                // Each step guards the next: no connection or no device data yields false before
                // DeviceData is touched.
                return CommonData.ActiveConnection != null &&
                    CommonData.ActiveConnection.HasDeviceData &&
                    CommonData.ActiveConnection.DeviceData.CompareSets.Any();
            }
        }

        private void OnIsChangedChanged(object sender, EventArgs e)
        {
            IsChanged = m_EditState.IsChanged;
        }

        private void OnDifferencesChanged(object sender, EventArgs e)
        {
            // The flag is refreshed before the table notification so that the table getter sees
            // the new value.
            HasDifferences = m_EditState.HasDifferences;
            OnPropertyChanged(() => DifferencesTable);
        }
    }
}
