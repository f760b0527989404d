/*
 * Builds one RemoteActionFacade per remote action type and keeps each as a child item. Each of
 * them reads its per-type proxy from every collection proxy it is given. Calculation channels get
 * no ActivateFastFood or NoCalcChanUse action. AddProxy and RemoveProxy later fan a collection
 * proxy out to each existing action by its Type, so the set of actions stays fixed after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Definitions;

namespace LordeNo.Logic
{
	public class RemoteActionsCollectionFacade : TransmitterItemContainerBase, ILogicRemoteActions
	{
		#region Fields
		
		/// <summary>
		/// A HashSet does not keep insertion order, so RemoteActions may enumerate in an order
		/// other than Helpers.RemoteActionTypes.
		/// </summary>
		private readonly HashSet<RemoteActionFacade> m_RemoteActions;

		#endregion

		#region Constructor

		public RemoteActionsCollectionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
			IEnumerable<RemoteActionsCollectionProxy> remoteActionProxies, bool isCalculationChannel)
			: base(container, nameLocalizationInfo, true)
		{
			m_RemoteActions = new HashSet<RemoteActionFacade>();

			Initialize(remoteActionProxies, isCalculationChannel);
		}

		public IEnumerable<ILogicRemoteAction> RemoteActions { get { return m_RemoteActions; } }

		#endregion

		#region Methods

		internal void AddProxy(RemoteActionsCollectionProxy proxy)
		{
			// Only types created in Initialize receive a proxy; for a calculation channel the
			// proxy's entries for the two skipped types are not used.
			foreach (RemoteActionFacade remoteAction in m_RemoteActions)
			{
				var proxyToAdd = proxy.GetRemoteActionProxy(remoteAction.Type);
				remoteAction.AddProxy(proxyToAdd);
			}
		}

		internal void RemoveProxy(RemoteActionsCollectionProxy proxy)
		{
			foreach (RemoteActionFacade remoteAction in m_RemoteActions)
			{
				var proxyToRemove = proxy.GetRemoteActionProxy(remoteAction.Type);
				remoteAction.RemoveProxy(proxyToRemove);
			}
		}

		#region helpers

		private void Initialize(IEnumerable<RemoteActionsCollectionProxy> remoteActionProxies, bool isCalculationChannel)
		{
			LocalizationInfo locInfo;
			RemoteActionFacade remoteAction;

			foreach (ERemoteActionType remoteActionType in Helpers.RemoteActionTypes)
			{
				if (((remoteActionType == ERemoteActionType.ActivateFastFood) || (remoteActionType == ERemoteActionType.NoCalcChanUse))
					&& isCalculationChannel)
				{
					continue;
				}

				// Each loop iteration has its own remoteActionType variable, so the deferred text
				// lambdas resolve to the type of their own action.
				locInfo = new LocalizationInfo(
					() => Localizator.GetText(ECategory.RemoteActionTypes, Enum.GetName(typeof(ERemoteActionType), remoteActionType)),
					() => GetLocalizedDescription(remoteActionType));
				// The lazy Select is enumerated at once by the ObservableCollection built in the
				// RemoteActionFacade constructor.
				remoteAction = new RemoteActionFacade(this, locInfo, remoteActionProxies.Select(ra => ra.GetRemoteActionProxy(remoteActionType)), remoteActionType);
				m_RemoteActions.Add(remoteAction);
				AddItem(remoteAction);
			}
		}

		private static string GetLocalizedDescription(ERemoteActionType type)
		{
			switch (type)
			{
				case ERemoteActionType.SignalLock:
					return Setup.MeasuringPointRemoteActionsMeasuredValueZeroToolTip;
				case ERemoteActionType.ResetTotalizer:
					return Setup.MeasuringPointRemoteActionsResetTotalizerToolTip;
				case ERemoteActionType.StopTotalizer:
					return Setup.MeasuringPointRemoteActionsStopTotalizerToolTip;
				case ERemoteActionType.ActivateFastFood:
					return Setup.MeasuringPointRemoteActionsActivateFastFoodToolTip;
				case ERemoteActionType.NoCalcChanUse:
					return Setup.MeasuringPointRemoteActionsNotForCalculationToolTip;
				// Types without a tooltip text get an empty description.
				default:
					return string.Empty;
			}
		}


		#endregion

		#endregion
	}
}
