/*
 * Creates one ProcessInputLinkageFacade for each type in Helpers.InputLinkageTypes, keeps them in
 * a set and registers each one as a child item. Each linkage facade receives the proxy of its own
 * type, taken from every collection proxy. AddProxy and RemoveProxy later split a collection proxy
 * the same way, so a proxy joins or leaves all linkage types at once. Creation order matters,
 * because a new linkage facade can read, through InputLinkages, the facades added before it; the
 * PTX_ linkage does this to find PTF_.
 */
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic
{

	public class ProcessInputLinkagesCollectionFacade : TransmitterItemContainerBase, ILogicInputLinkages
	{

		private readonly HashSet<ProcessInputLinkageFacade> m_InputLinkages;

		public IEnumerable<ILogicInputLinkage> InputLinkages
		{
			get
			{
				// Returns a new list, so callers are not affected by later additions; while
				// Initialize runs, it holds only the facades built so far.
				return m_InputLinkages.Cast<ILogicInputLinkage>().ToList();
			}
		}

		public ProcessInputLinkagesCollectionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<ProcessInputLinkagesCollectionProxy> inputLinkagesProxies, ILogicFieldbusSettings fieldbusSettings, ILogicProcessInputs processInputs, FluidFacade fluidFacade)
			: base(container, nameLocalizationInfo, true)
		{
			m_InputLinkages = new HashSet<ProcessInputLinkageFacade>();
			Initialize(inputLinkagesProxies, fieldbusSettings, fluidFacade, processInputs);
		}

		internal void AddProxy(ProcessInputLinkagesCollectionProxy proxy)
		{
			foreach (var inputLinkageFacade in m_InputLinkages)
			{
				// Each linkage facade receives the proxy of its own type from the collection
				// proxy.
				var linkageProxy = proxy.GetInputLinkageProxyByType(inputLinkageFacade.Type);
				inputLinkageFacade.AddProxy(linkageProxy);
			}
		}

		internal void RemoveProxy(ProcessInputLinkagesCollectionProxy proxy)
		{
			foreach (var inputLinkageFacade in m_InputLinkages)
			{
				var linkageProxy = proxy.GetInputLinkageProxyByType(inputLinkageFacade.Type);
				inputLinkageFacade.RemoveProxy(linkageProxy);
			}
		}

		private void Initialize(IEnumerable<ProcessInputLinkagesCollectionProxy> inputLinkagesProxies, ILogicFieldbusSettings fieldbusSettings, FluidFacade fluidFacade, ILogicProcessInputs inputs)
		{
			m_InputLinkages.Clear();
			foreach (EInputLinkageType linkageType in Helpers.InputLinkageTypes)
			{
				// The enum member name, for example "PTF_", serves as the localization key.
				string typeName = Enum.GetName(typeof(EInputLinkageType), linkageType);
				var localizationInfo = new LocalizationInfo(ECategory.Setup, typeName,
					() => GetDescriptionByLinkateType(linkageType));
				// A lazy sequence that is enumerated when the linkage facade copies it into its
				// observable collection.
				var proxies = inputLinkagesProxies.Select(l => l.GetInputLinkageProxyByType(linkageType));
				var linkageofacade = new ProcessInputLinkageFacade(this, localizationInfo,
					linkageType, proxies, fieldbusSettings, inputs, fluidFacade);
				// Added to the set before the next iteration, so later types can find this one
				// through InputLinkages.
				m_InputLinkages.Add(linkageofacade);
				AddItem(linkageofacade);
			}
		}

		/// <summary>
		/// Maps a linkage type to its tooltip text. MCI1 to MCI4 share one format string with the
		/// index filled in, so MCI3 gives the aux-input text with 3. Types without a case give an
		/// empty string.
		/// </summary>
		private static string GetDescriptionByLinkateType(EInputLinkageType type)
		{
			switch (type)
			{
				case EInputLinkageType.PTF_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesFluidTemperatureToolTip;
				case EInputLinkageType.PTX_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxTemperatureToolTip;
				case EInputLinkageType.PPF_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesFluidPressureToolTip;
				case EInputLinkageType.PPX_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxPressureToolTip;
				case EInputLinkageType.PROH: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesDensityToolTip;
				case EInputLinkageType.PVK_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesKinematicViscosityToolTip;
				case EInputLinkageType.PVD_: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesDynamicViscosityToolTip;
				case EInputLinkageType.PGCF: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesCompressibilityCoefToolTip;
				case EInputLinkageType.MCI1: return string.Format(LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxInputToolTip, 1);
				case EInputLinkageType.MCI2: return string.Format(LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxInputToolTip, 2);
				case EInputLinkageType.MCI3: return string.Format(LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxInputToolTip, 3);
				case EInputLinkageType.MCI4: return string.Format(LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesAuxInputToolTip, 4);
				case EInputLinkageType.FluidSelector: return LordeNo.Localization.Setup.Setup.MeasuringPointInputLinkagesFluidSelectorToolTip;
				default: return string.Empty;
			}
		}
	}
}
