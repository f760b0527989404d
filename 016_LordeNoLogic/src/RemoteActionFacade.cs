/*
 * Presents one remote action type as a single editable item over a set of RemoteActionProxy
 * objects, with IsEnabled and ActivatedBy as values backed by that collection. ActivatedBy holds a
 * string that links the action to a process input, matched by Name, or to an alarm, matched by Id.
 * The owner passes in the current inputs and alarms through UpdateProcessInputs and UpdateAlarms.
 * Those calls, and every change of IsEnabled or ActivatedBy, rebuild the validation rules for the
 * link.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization;
using LordeNo.Localization.UI;
using LordeNo.Definitions;

namespace LordeNo.Logic
{
	public class RemoteActionFacade : TransmitterItemContainerBase, ILogicRemoteAction
	{
		/// <summary>
		/// Shared with both value facades below, so proxies added or removed through AddProxy and
		/// RemoveProxy are the ones those facades read.
		/// </summary>
		private readonly ObservableCollection<RemoteActionProxy> m_Proxies;
		private readonly TransmitterValueCollectionFacade<RemoteActionProxy, Boolean> m_IsEnabled;
		private readonly TransmitterValueCollectionStringFacade<RemoteActionProxy> m_ActivatedBy;

		/// <summary>
		/// Null until UpdateProcessInputs or UpdateAlarms is first called; while null, the linked
		/// lookups return null and no link rules are created.
		/// </summary>
		private IEnumerable<ILogicProcessInput> m_ProcessInputs;
		private IEnumerable<ILogicAlarm> m_Alarms;

		/// <summary>
		/// Each rule field holds the rule last built by its Update method, so that method and
		/// RemoveValidationRules can remove it before it is replaced.
		/// </summary>
		private IValidationRule m_LinkedInputActiveRule;
		private IValidationRule m_LinkedInputTriggerRule;
		private IValidationRule m_LinkedAlarmActiveRule;
		private IValidationRule m_LinkedAlarmMeasurandFlowBasedRule;

		#region Constructor

		public RemoteActionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			IEnumerable<RemoteActionProxy> proxies,
			ERemoteActionType remoteActionType)
			: base(container, nameLocalizationInfo, true)
		{
			m_Proxies = new ObservableCollection<RemoteActionProxy>(proxies);

			Type = remoteActionType;
			m_LinkedInputActiveRule = null;

			m_IsEnabled = new TransmitterValueCollectionFacade<RemoteActionProxy, bool>(this, m_Proxies, p => p.IsEnabled);
			m_ActivatedBy = new TransmitterValueCollectionStringFacade<RemoteActionProxy>(this, m_Proxies, p => p.ActivatedBy);

			AddItem(m_IsEnabled);
			AddItem(m_ActivatedBy);

			SubscribeEvents();
		}

		#endregion

		#region Properties

		public ERemoteActionType Type { get; private set; }

		public ITransmitterValue<Boolean> IsEnabled { get { return m_IsEnabled; } }
		public ITransmitterValueString ActivatedBy { get { return m_ActivatedBy; } }

		#endregion

		#region Methods

		/// <summary>
		/// The relevance rule is added before the base rules; the link validation rules are not
		/// added here but by the Update methods.
		/// </summary>
		public override void AddRules()
		{
			AddIrrelevantRule();
			base.AddRules();
		}

		public override void RemoveRules()
		{
			RemoveAllRules();
			base.RemoveRules();
		}

		/// <summary>
		/// Handlers are detached before the proxies are cleared, so value changes raised while
		/// emptying the collection no longer trigger rule rebuilds.
		/// </summary>
		public override void DestroyItems()
		{
			UnsubscribeEvents();
			Helpers.ClearProxyCollection(m_Proxies);
			base.DestroyItems();
		}

		internal void RemoveValidationRules()
		{
			Rule.RemoveRule(m_LinkedAlarmActiveRule);
			Rule.RemoveRule(m_LinkedInputTriggerRule);
			Rule.RemoveRule(m_LinkedInputActiveRule);
			Rule.RemoveRule(m_LinkedAlarmMeasurandFlowBasedRule);
		}

		/// <summary>
		/// Rebuilds only the two input-based rules; UpdateAlarms does the same for the two
		/// alarm-based ones.
		/// </summary>
		internal void UpdateProcessInputs(IEnumerable<ILogicProcessInput> inputs)
		{
			m_ProcessInputs = inputs;
			UpdateActiveValidationRule();
			UpdateTriggerValidationRule();
		}

		internal void UpdateAlarms(IEnumerable<ILogicAlarm> alarms)
		{
			m_Alarms = alarms;
			UpdateActiveAlarmValidationRule();
			UpdateAlarmMeasurandFlowBasedRule();
		}

		internal void AddProxy(RemoteActionProxy proxy)
		{
			m_Proxies.Add(proxy);
		}

		internal void RemoveProxy(RemoteActionProxy proxy)
		{
			m_Proxies.Remove(proxy);
		}

		#region helpers

		private void AddIrrelevantRule()
		{
			// Makes ActivatedBy relevant when IsEnabled is relevant and true.
			Rule.IfRelevantAndTrue(m_IsEnabled)
				.SetRelevant(m_ActivatedBy);
		}

		private void RemoveAllRules()
		{
			RemoveValidationRules();
		}

		private ILogicProcessInput LinkedProcessInput
		{
			get
			{
				if (m_ProcessInputs == null)
				{
					return null;
				}

				// A blank or whitespace-only ActivatedBy means no link, even if some input has an
				// empty name.
				if (string.IsNullOrWhiteSpace(m_ActivatedBy.Value))
				{
					return null;
				}

				// Exact, case-sensitive match on Name; e.g. ActivatedBy "In2" with inputs "In1"
				// and "In2" returns the second, while "in2" returns null.
				return
					m_ProcessInputs
						.FirstOrDefault(input => input.Name == m_ActivatedBy.Value);
			}
		}

		private ILogicAlarm LinkedAlarm
		{
			get
			{
				if (m_Alarms == null)
				{
					return null;
				}

				if (string.IsNullOrWhiteSpace(m_ActivatedBy.Value))
				{
					return null;
				}

				// Keyed on alarm Id instead of Name, so one ActivatedBy string can match both an
				// input and an alarm and both kinds of rule may apply.
				return
					m_Alarms
						.FirstOrDefault(alarm => alarm.Id == m_ActivatedBy.Value);
			}
		}

		private void UpdateActiveValidationRule()
		{
			// The old rule is removed first so that an early return below leaves no rule for a
			// link that no longer exists or an action that is disabled.
			Rule.RemoveRule(m_LinkedInputActiveRule);

			if (LinkedProcessInput == null)
			{
				return;
			}

			if (!m_IsEnabled.Value)
			{
				return;
			}

			// Reports an error on both ActivatedBy and the input's IsActive when that IsActive is
			// relevant and false.
			m_LinkedInputActiveRule
				= Rule.IfRelevantAndFalse(LinkedProcessInput.IsActive)
						.SetError(() => UI.SetupViewToolTipErrorActiveLinkRule, m_ActivatedBy, LinkedProcessInput.IsActive);
		}

		private void UpdateTriggerValidationRule()
		{
			Rule.RemoveRule(m_LinkedInputTriggerRule);

			// The cast yields null both when nothing is linked and when the linked input has no
			// trigger, and both cases skip the rule.
			var linkedWithTrigger = LinkedProcessInput as ILogicProcessInputWithTrigger;
			if (linkedWithTrigger == null)
			{
				return;
			}

			if (!m_IsEnabled.Value)
			{
				return;
			}

			m_LinkedInputTriggerRule
				= Rule.IfRelevantAndFalse(linkedWithTrigger.Trigger.IsEnabled)
						.SetError(() => UI.SetupViewToolTipErrorActiveTriggerRule, m_ActivatedBy, linkedWithTrigger.Trigger.IsEnabled);
		}

		private void UpdateActiveAlarmValidationRule()
		{
			Rule.RemoveRule(m_LinkedAlarmActiveRule);

			if (LinkedAlarm == null)
			{
				return;
			}

			if (!m_IsEnabled.Value)
			{
				return;
			}

			m_LinkedAlarmActiveRule
				= Rule.IfRelevantAndFalse(LinkedAlarm.IsEnabled)
						.SetError(() => UI.SetupViewToolTipErrorActiveAlarmRule, m_ActivatedBy, LinkedAlarm.IsEnabled);
		}

		private void UpdateAlarmMeasurandFlowBasedRule()
		{
			Rule.RemoveRule(m_LinkedAlarmMeasurandFlowBasedRule);

			if (LinkedAlarm == null)
			{
				return;
			}

			if (Type != ERemoteActionType.SignalLock)
			{
				return;
			}

			if (!m_IsEnabled.Value)
			{
				return;
			}

			// Only signal lock actions reach this point; the error fires when the linked alarm's
			// SourceCategory is SourceFlowMoment or SourceTotalizing.
			m_LinkedAlarmMeasurandFlowBasedRule
				= Rule.IfRelevantAndEqualsAny(LinkedAlarm.SourceCategory, EAlarmSourceValueType.SourceFlowMoment, EAlarmSourceValueType.SourceTotalizing)
					.SetError(() => UI.SetupViewToolTipErrorAlarmMeasurandFlowOrTotalizer, LinkedAlarm.SourceCategory, m_ActivatedBy);
		}
		
		#region event handling

		private void SubscribeEvents()
		{
			UnsubscribeEvents();

			m_IsEnabled.ValueChanged += OnEnabledChanged;
			m_ActivatedBy.ValueChanged += OnActivatedByChanged;
		}

		private void UnsubscribeEvents()
		{
			m_IsEnabled.ValueChanged -= OnEnabledChanged;
			m_ActivatedBy.ValueChanged -= OnActivatedByChanged;
		}

		/// <summary>
		/// Every rule depends on both IsEnabled and the link, so both handlers rebuild all four.
		/// </summary>
		private void OnEnabledChanged(object sender, EventArgs e)
		{
			UpdateActiveValidationRule();
			UpdateActiveAlarmValidationRule();
			UpdateAlarmMeasurandFlowBasedRule();
			UpdateTriggerValidationRule();
		}

		private void OnActivatedByChanged(object sender, EventArgs e)
		{
			UpdateActiveValidationRule();
			UpdateActiveAlarmValidationRule();
			UpdateAlarmMeasurandFlowBasedRule();
			UpdateTriggerValidationRule();
		}

		#endregion

		#endregion

		#endregion
	}
}
