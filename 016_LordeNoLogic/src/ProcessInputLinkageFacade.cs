/*
 * Groups the per-linkage proxies of one linkage type into a single editable entry and validates it
 * against fieldbus settings, fluid settings and process inputs. The constructor stores its
 * dependencies, copies the proxies into an observable collection and then calls Initialize, which
 * builds the enabled and selection facades over that same collection and adds them as items.
 * AddRules later registers the validation rules that use those facades. AddProxy and RemoveProxy
 * change the shared collection after construction. For a PTX_ linkage, the constructor also looks
 * up an existing PTF_ linkage in the container so that one rule can compare both selections.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization.Setup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LordeNo.Logic
{

	public class ProcessInputLinkageFacade : TransmitterItemContainerBase, ILogicInputLinkage
	{

		/// <summary>
		/// Backing collection shared by both value facades; AddProxy and RemoveProxy change it
		/// after construction.
		/// </summary>
		private readonly ObservableCollection<ProcessInputLinkageProxy> m_ProcessInputLinkagesProxies;

		private readonly ILogicFieldbusSettings m_FieldbusSettings;

		private readonly ILogicProcessInputs m_Inputs;

		private TransmitterValueCollectionFacade<ProcessInputLinkageProxy, bool> m_IsEnabled;

		private TransmitterValueCollectionStringFacade<ProcessInputLinkageProxy> m_MeasuredByInput;

		/// <summary>
		/// The PTF_ linkage's selection, set only for a PTX_ linkage when that PTF_ linkage already
		/// exists; otherwise null, and the rule that checks both fixed values is skipped.
		/// </summary>
		private readonly ITransmitterValue<string> m_MeasuredByInputFluidTemperature;

		private readonly FluidFacade m_FluidFacade;

		private readonly TransmitterValueCollectionFacade<FluidProxy, EFluidSelectionMode> m_FluidSelectionMode;

		private readonly ITransmitterValue<EPrimaryResultId> m_PrimaryMeasure;

		public EInputLinkageType Type
		{
			get;
			private set;
		}

		public ITransmitterValue<bool> IsEnabled
		{
			get
			{
				return m_IsEnabled;
			}
		}

		public ITransmitterValueString MeasuredByInput
		{
			get
			{
				return m_MeasuredByInput;
			}
		}

		public ProcessInputLinkageFacade(ProcessInputLinkagesCollectionFacade container, LocalizationInfo nameLocalizationInfo, EInputLinkageType type, IEnumerable<ProcessInputLinkageProxy> linkageProxies, ILogicFieldbusSettings fieldbusSettings, ILogicProcessInputs inputs, FluidFacade fluidFacade)
			: base(container, nameLocalizationInfo, true)
		{
			m_MeasuredByInputFluidTemperature = null;
			// The container's InputLinkages holds only the linkages it has already added, so PTF_
			// is found only if the collection creates it before PTX_.
			if (EInputLinkageType.PTX_ == type)
			{
				ILogicInputLinkage logicInputLinkage = container.InputLinkages.FirstOrDefault((ILogicInputLinkage l) => l.Type == EInputLinkageType.PTF_);
				if (logicInputLinkage != null)
				{
					m_MeasuredByInputFluidTemperature = logicInputLinkage.MeasuredByInput;
				}
			}
			m_FluidFacade = fluidFacade;
			m_FluidSelectionMode = fluidFacade.FluidSelectionMode;
			m_PrimaryMeasure = fluidFacade.PrimaryMeasure;
			m_FieldbusSettings = fieldbusSettings;
			m_Inputs = inputs;
			// Building the collection enumerates the proxy sequence here, so a lazy Select passed
			// by the caller is evaluated once, and later AddProxy or RemoveProxy calls change only
			// this collection.
			m_ProcessInputLinkagesProxies = new ObservableCollection<ProcessInputLinkageProxy>(linkageProxies);
			Type = type;
			// Runs last because the facades it creates are built over the proxy collection filled
			// just above.
			Initialize();
		}

		public override void AddRules()
		{
			// Clears earlier rules so that calling AddRules again does not register duplicates.
			Rule.RemoveAllRules();
			Rule.IfRelevantAndTrue(IsEnabled)
			    .SetRelevant(MeasuredByInput);
			Rule.IfRelevantAndEquals(MeasuredByInput, InputLinkages.FieldBus)
			    .And.IfRelevantAndFalse(m_FieldbusSettings.IsInputsViaFieldbusEnabled)
			    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkBusEnabledRule, MeasuredByInput);
			Rule.IfRelevantAndEquals(MeasuredByInput, InputLinkages.FieldBus)
			    .And.IfConstantlyTrue(m_FieldbusSettings.FieldBusType == EFieldbusType.Hart)
			    .And.IfRelevantAndEqualsNot(m_FieldbusSettings.BusMode, EBusMode.AsCurrentLoop)
			    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkHartBusRule, MeasuredByInput);
			// With thermal flow as the primary measure, a PTF_ or PTX_ linkage must have a
			// selection; the error marks both the enabled flag and the selection.
			Rule.IfRelevantAndEquals(m_PrimaryMeasure, EPrimaryResultId.ThermalFlow)
			    .And.IfConstantlyTrue(Type == EInputLinkageType.PTF_ || EInputLinkageType.PTX_ == Type)
			    .And.IfIrrelevantOrEmptyString(m_MeasuredByInput)
			    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkHeatFlowMeasureRule, IsEnabled, MeasuredByInput);
			if (m_MeasuredByInputFluidTemperature != null)
			{
				// Rejects the case where both the PTX_ linkage and the PTF_ linkage are set to a
				// fixed value while thermal flow is the primary measure.
				Rule.IfRelevantAndEquals(m_PrimaryMeasure, EPrimaryResultId.ThermalFlow)
				    .And.IfConstantlyTrue(Type == EInputLinkageType.PTF_ || EInputLinkageType.PTX_ == Type)
				    .And.IfRelevantAndEquals(m_MeasuredByInput, InputLinkages.FixedValue)
				    .And.IfRelevantAndEquals(m_MeasuredByInputFluidTemperature, InputLinkages.FixedValue)
				    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkHeatFlowMeasureRule, m_MeasuredByInput, m_MeasuredByInputFluidTemperature);
			}
			// When the fluid is chosen by external selection, the fluid selector linkage needs a
			// selection.
			Rule.IfConstantlyTrue(Type == EInputLinkageType.FluidSelector)
			    .And.IfRelevantAndEquals(m_FluidSelectionMode, EFluidSelectionMode.ExternalSelection)
			    .And.IfIrrelevantOrEmptyString(MeasuredByInput)
			    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkFluidSelectionRule, MeasuredByInput, IsEnabled);
			if (Type == EInputLinkageType.PTF_)
			{
				// FluidNeedsFluidTemperature is the test on the fluid descriptor: an analytics or
				// HPI fluid requires a PTF_ selection; Watch also ties in the selection mode and
				// enabled flag.
				Rule.IfRelevantAndTrue(m_FluidFacade.FluidDescriptor, FluidNeedsFluidTemperature)
				    .And.IfIrrelevantOrEmptyString(m_MeasuredByInput)
				    .And.Watch(m_FluidSelectionMode, m_IsEnabled)
				    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkAnalyticsOrHpiFluidRule, m_IsEnabled, m_MeasuredByInput, m_FluidFacade.FluidDescriptor);
			}
			// One rule for each process input: an error when this linkage is enabled and names an
			// input whose IsActive is false.
			foreach (ILogicProcessInput input in m_Inputs.AllProcessInputs)
			{
				Rule.IfRelevantAndFalse(input.IsActive)
				    .And.IfRelevantAndTrue(IsEnabled)
				    .And.IfRelevantAndEquals(MeasuredByInput, input.Name)
				    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorActiveLinkRule, input.IsActive, MeasuredByInput);
			}

			// For inputs with a trigger, an active, selected input must measure one of the values
			// GetLinkageGPP allows for this Type.
			foreach (ILogicProcessInputWithTrigger input in m_Inputs.AllProcessInputs.OfType<ILogicProcessInputWithTrigger>())
			{
				Rule.IfRelevantAndTrue(input.IsActive)
				    .And.IfRelevantAndTrue(IsEnabled)
				    .And.IfRelevantAndEquals(MeasuredByInput, input.Name)
				    .And.IfRelevantAndEqualsNone(input.Measure, GetLinkageGPP())
				    .SetError(() => LordeNo.Localization.UI.UI.SetupViewToolTipErrorCorrectMeasureLinkRule, input.Measure, MeasuredByInput);
			}
			// The base rules are added after this class's own rules.
			base.AddRules();
		}

		public override void DestroyItems()
		{
			// Clears the proxy collection before the base tears down the items.
			Helpers.ClearProxyCollection(m_ProcessInputLinkagesProxies);
			base.DestroyItems();
		}

		internal void AddProxy(ProcessInputLinkageProxy proxy)
		{
			m_ProcessInputLinkagesProxies.Add(proxy);
		}

		internal void RemoveProxy(ProcessInputLinkageProxy proxy)
		{
			m_ProcessInputLinkagesProxies.Remove(proxy);
		}

		private void Initialize()
		{
			m_IsEnabled = new TransmitterValueCollectionFacade<ProcessInputLinkageProxy, bool>(this, m_ProcessInputLinkagesProxies, li => li.IsEnabled);
			m_MeasuredByInput = new TransmitterValueCollectionStringFacade<ProcessInputLinkageProxy>(this, m_ProcessInputLinkagesProxies, li => li.MeasuredByInput);
			AddItem(m_IsEnabled);
			AddItem(m_MeasuredByInput);
		}

		/// <summary>
		/// Maps Type to the measure values accepted by the trigger-input rule. For example, PPF_
		/// and PPX_ give { Pressure }. Types without a case, such as MCI1, get every GPP value, so
		/// any measure of that type passes.
		/// </summary>
		private GPP[] GetLinkageGPP()
		{
			EInputLinkageType inputLinkageType = Type;
			switch (inputLinkageType)
			{
				case EInputLinkageType.PPF_:
				case EInputLinkageType.PPX_:
					return new GPP[] { GPP.Pressure };
				case EInputLinkageType.PTF_:
				case EInputLinkageType.PTX_:
					return new GPP[] { GPP.Temperature };
				case EInputLinkageType.PROH:
					return new GPP[] { GPP.Density };
				case EInputLinkageType.PVK_:
					return new GPP[] { GPP.ViscosityKIN };
				case EInputLinkageType.PVD_:
					return new GPP[] { GPP.ViscosityDYN };
				case EInputLinkageType.PGCF:
					return new GPP[] { GPP.GasCompFactor };
				case EInputLinkageType.FluidSelector:
					return new GPP[] { GPP.FluidIndex };
				default:
					return (from p in Enum.GetValues(typeof(GPP)).OfType<GPP>() select p).ToArray();
			}
		}

		/// <summary>
		/// Predicate for the PTF_ rule: true for an analytics fluid or an HPI fluid.
		/// </summary>
		private bool FluidNeedsFluidTemperature()
		{
			return m_FluidFacade.IsAnalyticsFluid() || m_FluidFacade.IsHpiFluid();
		}
	}
}
