/*
 * Builds one RemoteActionData row per remote action from the logic layer and rebuilds that whole
 * list whenever a watched input or alarm value changes. The watched values are the IsActive flag
 * of every binary, current, temperature and voltage input. They also include the Trigger.IsEnabled
 * flag of the current, temperature and voltage inputs and the IsEnabled flag of every alarm. The
 * rows are created in the constructor before any handler is attached. UnsubscribeEvents releases
 * the rows, then this class's own handlers, then the base class, in that order.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

#endregion

namespace LordeNo.UI.SetupView
{
    public class RemoteActionsTabViewModel : SetupViewModelBase
    {
        /// <summary>
        /// This sequence is captured once in the constructor. Each rebuild enumerates the same
        /// sequence again, so the row set follows whatever it yields at that moment.
        /// </summary>
        private readonly IEnumerable<ILogicRemoteAction> m_RemoteActions;
        /// <summary>
        /// This collection is never replaced, so bindings to RemoteActionsData survive every
        /// rebuild and only see Clear and Add notifications.
        /// </summary>
        private readonly ObservableCollection<RemoteActionData> m_RemoteActionsData;
        private readonly ILogicProcessInputs m_ProcessInputs;
        private readonly ILogicAlarms m_Alarms;

        public RemoteActionsTabViewModel(ILogicRemoteActions logicRemoteActions, ILogicProcessInputs processInputs, ILogicAlarms alarms) : base(logicRemoteActions)
        {
            m_RemoteActions = logicRemoteActions.RemoteActions;
            m_ProcessInputs = processInputs;
            m_Alarms = alarms;
            m_RemoteActionsData = new ObservableCollection<RemoteActionData>();
            InitializeRemoteActions();
            Subscribe();
        }

        public ObservableCollection<RemoteActionData> RemoteActionsData { get { return m_RemoteActionsData; } }

        /// <summary>
        /// The rows remain in RemoteActionsData after this call; they are released, not removed.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var remoteAction in RemoteActionsData)
            {
                remoteAction.UnsubscribeEvents();
            }
            Unsubscribe();
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// The row objects are recreated from scratch on every call. The old rows are released with
        /// UnsubscribeEvents before they are cleared from the list.
        /// </summary>
        private void InitializeRemoteActions()
        {
            foreach (var oldRemoteActionData in m_RemoteActionsData)
            {
                oldRemoteActionData.UnsubscribeEvents();
            }
            // With no remote actions the list is left empty. Each rebuild creates new rows, even
            // for actions whose inputs did not change.
            m_RemoteActionsData.Clear();
            RemoteActionData remoteActionData;
            foreach (var remoteAction in m_RemoteActions)
            {
                remoteActionData = new RemoteActionData(remoteAction, m_ProcessInputs, m_Alarms);
                m_RemoteActionsData.Add(remoteActionData);
            }
        }

        /// <summary>
        /// This handler is shared by every watched value. The sender is not inspected, so any
        /// single change costs a full rebuild.
        /// </summary>
        private void OnInputChanged(object sender, EventArgs e)
        {
            InitializeRemoteActions();
        }

        private void Subscribe()
        {
            // Detaching first means a second Subscribe call leaves one handler per value instead
            // of two.
            Unsubscribe();
            // Binary inputs are watched only for IsActive. The other three input kinds are also
            // watched for their trigger's IsEnabled flag.
            foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
            {
                binaryInput.IsActive.ValueChanged += OnInputChanged;
            }
            foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
            {
                currentInput.IsActive.ValueChanged += OnInputChanged;
                currentInput.Trigger.IsEnabled.ValueChanged += OnInputChanged;
            }
            foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
            {
                temperatureInput.IsActive.ValueChanged += OnInputChanged;
                temperatureInput.Trigger.IsEnabled.ValueChanged += OnInputChanged;
            }
            foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
            {
                voltageInput.IsActive.ValueChanged += OnInputChanged;
                voltageInput.Trigger.IsEnabled.ValueChanged += OnInputChanged;
            }
            foreach (var alarm in m_Alarms.Alarms)
            {
                alarm.IsEnabled.ValueChanged += OnInputChanged;
            }
        }

        /// <summary>
        /// This must list exactly the values Subscribe lists. Handlers attach only to the inputs
        /// and alarms enumerated at subscription time, and this detaches from the ones enumerated
        /// now.
        /// </summary>
        private void Unsubscribe()
        {
            foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
            {
                binaryInput.IsActive.ValueChanged -= OnInputChanged;
            }
            foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
            {
                currentInput.IsActive.ValueChanged -= OnInputChanged;
                currentInput.Trigger.IsEnabled.ValueChanged -= OnInputChanged;
            }
            foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
            {
                temperatureInput.IsActive.ValueChanged -= OnInputChanged;
                temperatureInput.Trigger.IsEnabled.ValueChanged -= OnInputChanged;
            }
            foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
            {
                voltageInput.IsActive.ValueChanged -= OnInputChanged;
                voltageInput.Trigger.IsEnabled.ValueChanged -= OnInputChanged;
            }
            foreach (var alarm in m_Alarms.Alarms)
            {
                alarm.IsEnabled.ValueChanged -= OnInputChanged;
            }
        }
    }
}
