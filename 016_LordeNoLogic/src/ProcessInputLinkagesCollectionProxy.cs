/*
 * Builds one ProcessInputLinkageProxy for each type listed in Helpers.InputLinkageTypes, taking
 * the data-source linkage from the physical channel through a type-to-property switch. The proxies
 * are kept in a set for lookup by type and are also passed to AddItem. Each one gets a
 * LocalizationInfo made from the channel ID and the type's name.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;
using DataSource = LordeNo.Contracts.DataSource;

namespace LordeNo.Logic
{
    /// <summary>
    /// Collection of process input linkage proxies used inside <see cref="PhysicalChannelProxy"/>
    /// </summary>
    public class ProcessInputLinkagesCollectionProxy : TransmitterItemContainerBase
    {
        #region Constructors

        public ProcessInputLinkagesCollectionProxy(ITransmitterItemContainer container,
                                                   LocalizationInfo nameLocalizationInfo,
                                                   LordeNo.Contracts.DataSource.IPhysicalChannel physicalChannel)
            : base(container, nameLocalizationInfo, true)
        {
            // The set must exist before Initialize runs, because Initialize adds to it.
            m_InputLinkages = new HashSet<ProcessInputLinkageProxy>();
            Initialize(physicalChannel);
        }

        #endregion

        #region Public Properties
        public IEnumerable<ProcessInputLinkageProxy> InputLinkages { get { return m_InputLinkages; } }
        #endregion

        #region Internal methods
        /// <summary>
        /// Linear search over the set. It returns null when no proxy has the type, for example a
        /// type absent from Helpers.InputLinkageTypes.
        /// </summary>
        internal ProcessInputLinkageProxy GetInputLinkageProxyByType(LordeNo.Contracts.Logic.EInputLinkageType type)
        {
            return m_InputLinkages.FirstOrDefault(l => l.Type == type);
        }
        #endregion

        #region Private Members
        private readonly HashSet<ProcessInputLinkageProxy> m_InputLinkages;
        private void Initialize(LordeNo.Contracts.DataSource.IPhysicalChannel physicalChannel)
        {

            // Each proxy is both stored in m_InputLinkages for lookup and passed to AddItem as a
            // child item.
            foreach (LordeNo.Contracts.Logic.EInputLinkageType type in Helpers.InputLinkageTypes)
            {
                LordeNo.Contracts.DataSource.IInputLinkage currentImputLinkage = GetInputLinkageByType(type, physicalChannel);
                // The type's enum name, from ToString, is the last part of the localization key,
                // so renaming an enum member changes that key.
                var locInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.ChannelContainer, physicalChannel.ChannelID, type.ToString());

                var inputLinkagePorxy = new ProcessInputLinkageProxy(this, locInfo,
                    type,
                    currentImputLinkage);
                m_InputLinkages.Add(inputLinkagePorxy);
                AddItem(inputLinkagePorxy);
            }
        }

        private static LordeNo.Contracts.DataSource.IInputLinkage GetInputLinkageByType(LordeNo.Contracts.Logic.EInputLinkageType type,
                                                  LordeNo.Contracts.DataSource.IPhysicalChannel physicalChannel)
        {
            // Maps each linkage type to its dedicated property on the channel, such as PTF_ to
            // InputLinkageFluidTemp and FluidSelector to InputLinkageFluidSelection.
            switch (type)
            {
                case LordeNo.Contracts.Logic.EInputLinkageType.PTF_:

                    return physicalChannel.InputLinkageFluidTemp;
                case LordeNo.Contracts.Logic.EInputLinkageType.PTX_:
                    return physicalChannel.InputLinkageFluidTempAux;
                case LordeNo.Contracts.Logic.EInputLinkageType.PPF_:
                    return physicalChannel.InputLinkageFluidPressure;
                case LordeNo.Contracts.Logic.EInputLinkageType.PPX_:
                    return physicalChannel.InputLinkageFluidPressureAux;
                case LordeNo.Contracts.Logic.EInputLinkageType.PROH:
                    return physicalChannel.InputLinkageFluidDensity;
                case LordeNo.Contracts.Logic.EInputLinkageType.PVK_:
                    return physicalChannel.InputLinkageFluidViscosity;
                case LordeNo.Contracts.Logic.EInputLinkageType.PVD_:
                    return physicalChannel.InputLinkageFluidViscosityDyn;
                case LordeNo.Contracts.Logic.EInputLinkageType.PGCF:
                    return physicalChannel.InputLinkageGasCompFactor;
                case LordeNo.Contracts.Logic.EInputLinkageType.MCI1:
                    return physicalChannel.InputLinkageCommon1;
                case LordeNo.Contracts.Logic.EInputLinkageType.MCI2:
                    return physicalChannel.InputLinkageCommon2;
                case LordeNo.Contracts.Logic.EInputLinkageType.MCI3:
                    return physicalChannel.InputLinkageCommon3;
                case LordeNo.Contracts.Logic.EInputLinkageType.MCI4:
                    return physicalChannel.InputLinkageCommon4;
				case LordeNo.Contracts.Logic.EInputLinkageType.FluidSelector:
					return physicalChannel.InputLinkageFluidSelection;
                // Any type without its own case gets InputLinkageCommon1, the same object that
                // MCI1 returns, so two proxies would then wrap one data-source linkage.
                default:
                    return physicalChannel.InputLinkageCommon1;
            }
        }
        #endregion
    }
}
