/*
 * Presents one coat type of a pipe as a single set of editable items over a collection of
 * CoatProxy objects: a thickness, an enabled flag and a material selection. Initialize builds
 * collection facades over all proxies, a MaterialFacade over each proxy's material proxy, and a
 * Material item that sits on top of that facade. AddChildProxies and RemoveChildProxies keep the
 * MaterialFacade's proxies in step with the coat proxies. A rule makes thickness and material
 * selection relevant only while the coat is enabled. GetMaterialName builds a display name for a
 * material according to its category.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Localization;

#endregion

namespace LordeNo.Logic
{
    public class CoatFacade : TransmitterItemFacadeContainerBase<CoatProxy>, LordeNo.Contracts.Logic.ILogicCoat, LordeNo.Contracts.Logic.IEditState
    {
        private readonly PipeFacade m_PipeFacade;
        /// <summary>
        /// Assigned in Initialize; the child proxy methods depend on it existing.
        /// </summary>
        private MaterialFacade m_MaterialFacade;

        public CoatFacade(PipeFacade container, LocalizationInfo nameLocalizationInfo, MeasurementPoint measurementPoint,
                          LordeNo.Contracts.Logic.ILogicDeviceMaterials deviceMaterials, IEnumerable<CoatProxy> proxies, ECoatType coatType)
            : base(container, proxies, nameLocalizationInfo)
        {
            m_PipeFacade = container;
            Type = coatType;
            Initialize(measurementPoint, deviceMaterials);
        }

        public ECoatType Type { get; private set; }
        public LordeNo.Contracts.Logic.ILogicMaterial Material { get; private set; }
        public LordeNo.Contracts.Logic.ITransmitterValue<bool> IsEnabled { get; private set; }
        public LordeNo.Contracts.Logic.ITransmitterValue Thickness { get; private set; }

        /// <summary>
        /// A null material gives the new-other-material text. Other uses the localized prefix plus
        /// Id + 1, so Id 0 shows as 1. Known looks up the descriptor, and User returns
        /// UserMaterialName only for a LogicSelectableMaterial. Anything else gives the unknown
        /// text.
        /// </summary>
        public string GetMaterialName(LordeNo.Contracts.Logic.ILogicSelectableMaterial material)
        {
            if (material == null)
                return Localizator.GetText(ECategory.Setup, "SetupViewNewOtherMaterial");
            if (material.Category == LordeNo.Contracts.Common.EMediumCategory.Other)
                return string.Format("{0} {1}", Localizator.GetText(ECategory.Common, "OtherMaterial"), material.OtherMaterial.Id + 1);
            if (material.Category == LordeNo.Contracts.Common.EMediumCategory.Known)
                return Localizator.GetMaterial((uint)material.DescriptorAndHash.Descriptor);
            if (material.Category == LordeNo.Contracts.Common.EMediumCategory.User)
            {
                var logicSelectableMaterial = material as LogicSelectableMaterial;
                if (logicSelectableMaterial != null)
                    return logicSelectableMaterial.UserMaterialName;
            }
            return Localizator.GetText(ECategory.Common, "ChannelMaterialUnknown");
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Only the material proxy is forwarded; the thickness and enabled facades read
        /// ProxyCollection directly.
        /// </summary>
        public override void RemoveChildProxies(CoatProxy proxy)
        {
            m_MaterialFacade.RemoveProxy(proxy.MaterialProxy);
        }

        public override void AddChildProxies(CoatProxy proxy)
        {
            m_MaterialFacade.AddProxy(proxy.MaterialProxy);
        }

        /// <summary>
        /// Does nothing unless Material is the concrete Material class.
        /// </summary>
        internal void UpdateMaterialsList()
        {
            var material = Material as Material;
            if (material == null)
                return;
            material.UpdateMaterialsList();
        }

        #region Implementation

        #region Helpers

        private void Initialize(MeasurementPoint measurementPoint, LordeNo.Contracts.Logic.ILogicDeviceMaterials deviceMaterials)
        {
            var thickness = new TransmitterValueCollectionFacade<CoatProxy>(this, ProxyCollection, t => t.Thickness);
            Thickness = thickness;
            AddItem(thickness);

            var isEnabled = new TransmitterValueCollectionFacade<CoatProxy, bool>(this, ProxyCollection, t => t.IsEnabled);
            IsEnabled = isEnabled;
            AddItem(isEnabled);

            var materialProxies = ProxyCollection.Select(p => p.MaterialProxy);
            var title = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.PipeCoatMaterial);
            // The MaterialFacade must exist before Material is built, since Material receives it.
            m_MaterialFacade = new MaterialFacade(this, title, materialProxies, measurementPoint.UserMaterials);
            AddItem(m_MaterialFacade);
            var material = new Material(this, measurementPoint, m_MaterialFacade, deviceMaterials);
            Material = material;
            AddItem(material);
        }

        private void AddAllRules()
        {
            // Reads Material, so AddRules must run after construction has set it.
            Rule.IfRelevantAndTrue(IsEnabled)
                .SetRelevant(Thickness, Material.SelectedMaterialName, Material.SelectedMaterialDescriptor);
        }
        #endregion
        #endregion
    }
}
