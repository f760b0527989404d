/*
 * Combines the pipe settings of several channels into one pipe view. Outer diameter, roughness,
 * effective roughness and the typical-roughness switch are each a value facade over all PipeProxy
 * objects. Four coat facades, one each for coating, wall, lining 1 and lining 2, are kept in a
 * dictionary keyed by coat type. Adding or removing a channel passes each coat facade the
 * channel's coat proxy of the same type. Rules tie these together: roughness against typical
 * roughness, at least one enabled layer, a wall that cannot be switched off, and an inner
 * diameter, derived from the outer diameter and the enabled layers, that must lie within the
 * device limits.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Models.Setup.Common;
using ILogicCoat = LordeNo.Contracts.Logic.ILogicCoat;

namespace LordeNo.Logic
{
    public class PipeFacade : TransmitterItemFacadeContainerBase<PipeProxy>, ILogicPipe
    {
        #region Private Read-only Fields

        private readonly ILogicDeviceDescription m_DeviceDescription;
        /// <summary>
        /// Formats the device's minimum and maximum diameter for the inner diameter error message.
        /// </summary>
        private readonly IEditStateValueProvider m_EditStateValueProvider = new EditStateValueProvider();
        /// <summary>
        /// Filled once by CreateCoat with exactly four coat types; Dictionary.Add would throw if a
        /// type were created twice.
        /// </summary>
        private readonly Dictionary<ECoatType, CoatFacade> m_CoatFacades;

        #endregion Private Read-only Fields

        public PipeFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
            MeasurementPoint measurementPoint, IEnumerable<PipeProxy> proxies, ILogicDeviceDescription deviceDescription)
            : base(container, proxies, nameLocalizationInfo)
        {
            m_DeviceDescription = deviceDescription;
            m_CoatFacades = new Dictionary<ECoatType, CoatFacade>();

            Initialize(measurementPoint);
        }

        #region Abstract Class Implementation

        public override void RemoveChildProxies(PipeProxy proxy)
        {
            // Every PipeProxy must provide a coat proxy for each of the four types, otherwise the
            // dictionary lookup throws KeyNotFoundException.
            foreach (var p in m_CoatFacades)
                p.Value.RemoveProxy(proxy.CoatProxies[p.Key]);
        }

        public override void AddChildProxies(PipeProxy proxy)
        {
            foreach (var p in m_CoatFacades)
                p.Value.AddProxy(proxy.CoatProxies[p.Key]);
        }

        #endregion Abstract Class Implementation

        #region ILogicPipe Members

        public IList<ILogicCoat> Coats
        {
            // Builds a new list from the dictionary values on every read, so changing the returned
            // list does not affect the facades.
            get { return m_CoatFacades.Values.Cast<ILogicCoat>().ToList(); }
        }

        public ILogicCoat PipeCoating { get; private set; }
        public ILogicCoat PipeWall { get; private set; }
        public ILogicCoat PipeLining1 { get; private set; }
        public ILogicCoat PipeLining2 { get; private set; }

        public ITransmitterValue OuterDiameter { get; private set; }
        public ITransmitterValue Roughness { get; private set; }
        public ITransmitterValue EffectiveRoughness { get; private set; }
        public ITransmitterValue<bool> UseTypicalRoughness { get; private set; }

        #endregion ILogicPipe Members

        #region ILogicRulesSourceProvider Members

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        #endregion ILogicRulesSourceProvider Members

        internal void UpdateMaterialsList()
        {
            // Each coat facade refreshes its own materials list; null entries are skipped.
            foreach (var p in m_CoatFacades)
                if (p.Value != null)
                    p.Value.UpdateMaterialsList();
        }

        private void Initialize(MeasurementPoint measurementPoint)
        {
            // Each value facade reads its property from every pipe proxy through the selector, so
            // one value covers all channels.
            var od = new TransmitterValueCollectionFacade<PipeProxy>(this, ProxyCollection, t => t.OuterDiameter);
            OuterDiameter = od;
            AddItem(od);

            var roughness = new TransmitterValueCollectionFacade<PipeProxy>(this, ProxyCollection, t => t.Roughness);
            Roughness = roughness;
            AddItem(roughness);

            var useTypicalRoughness = new TransmitterValueCollectionFacade<PipeProxy, bool>(this, ProxyCollection, t => t.UseTypicalRoughness);
            UseTypicalRoughness = useTypicalRoughness;
            AddItem(useTypicalRoughness);

            var effectiveRoughness = new TransmitterValueCollectionFacade<PipeProxy>(this, ProxyCollection, t => t.EffectiveRoughness);
            EffectiveRoughness = effectiveRoughness;
            AddItem(effectiveRoughness);

            var coatingLi = new LocalizationInfo(() => Setup.ChannelPipeCoating, () => Setup.MeasuringPointPipeAndTransCoatingTableCoatingToolTip);
            var wallLi = new LocalizationInfo(() => Setup.ChannelPipeWall, () => Setup.MeasuringPointPipeAndTransCoatingTableWallToolTip);
            // The two lining labels share one format text and differ only in the number inserted
            // into it.
            var lining1Li = new LocalizationInfo(() => string.Format(Setup.ChannelPipeLining, "1"), () => Setup.MeasuringPointPipeAndTransCoatingTableLining1ToolTip);
            var lining2Li = new LocalizationInfo(() => string.Format(Setup.ChannelPipeLining, "2"), () => Setup.MeasuringPointPipeAndTransCoatingTableLining2ToolTip);


            CreateCoat(measurementPoint, m_DeviceDescription.Materials, ECoatType.Coating, coatingLi);
            CreateCoat(measurementPoint, m_DeviceDescription.Materials, ECoatType.Wall, wallLi);
            CreateCoat(measurementPoint, m_DeviceDescription.Materials, ECoatType.Lining1, lining1Li);
            CreateCoat(measurementPoint, m_DeviceDescription.Materials, ECoatType.Lining2, lining2Li);

            // The named coat properties are read from the dictionary after all four CreateCoat
            // calls, so they refer to the same facades that later receive added and removed
            // proxies.
            PipeCoating = m_CoatFacades[ECoatType.Coating];
            PipeWall = m_CoatFacades[ECoatType.Wall];
            PipeLining1 = m_CoatFacades[ECoatType.Lining1];
            PipeLining2 = m_CoatFacades[ECoatType.Lining2];
        }

        private void CreateCoat(MeasurementPoint measurementPoint,
            ILogicDeviceMaterials deviceMaterials, ECoatType type, LocalizationInfo locInfo)
        {
            // Selects the coat proxy of the given type from every pipe proxy.
            var coatProxies = ProxyCollection.Select(p => p.CoatProxies[type]);
            var coat = new CoatFacade(this, locInfo, measurementPoint, deviceMaterials, coatProxies, type);
            m_CoatFacades.Add(type, coat);
            AddItem(coat);
        }

        private void AddAllRules()
        {
            // While the typical roughness is used, the entered roughness is irrelevant.
            Rule.IfRelevantAndTrue(UseTypicalRoughness)
                .SetIrrelevant(Roughness);

            // If all four layers are disabled, an error is set on all four IsEnabled values, so at
            // least one layer has to stay enabled.
            Rule.IfRelevantAndFalse(PipeWall.IsEnabled).And
                .IfRelevantAndFalse(PipeCoating.IsEnabled).And
                .IfRelevantAndFalse(PipeLining1.IsEnabled).And
                .IfRelevantAndFalse(PipeLining2.IsEnabled)
                .SetError(() => UI.SetupViewToolTipErrorActiveCoatRule,
                    PipeWall.IsEnabled, PipeCoating.IsEnabled, PipeLining1.IsEnabled, PipeLining2.IsEnabled);

            // Once the wall is enabled, its IsEnabled value becomes read-only, so the wall cannot
            // be switched off.
            Rule.IfRelevantAndTrue(PipeWall.IsEnabled)
                .SetReadOnly(PipeWall.IsEnabled);

            // Sets an error on OuterDiameter when the inner diameter it implies lies outside the
            // device limits; the wall and lining flags and thicknesses are watched as well because
            // they enter that calculation, while the coating does not.
            RulesSource outerDiameterLowLimit =
                Rule.IfRelevantAndTrue(OuterDiameter, OuterDiameterIsOutsideGlobalLimits).And
                    .Watch(PipeWall.IsEnabled, PipeWall.Thickness).And
                    .Watch(PipeLining1.IsEnabled, PipeLining1.Thickness).And
                    .Watch(PipeLining2.IsEnabled, PipeLining2.Thickness);

            outerDiameterLowLimit.SetError(GetInnerDiameterLimitsErrorMessage, OuterDiameter);
        }

        /// <summary>
        /// Builds the violation text followed, in parentheses, by the allowed inner diameter range
        /// taken from the device's MinimumDiameter and MaximumDiameter.
        /// </summary>
        private string GetInnerDiameterLimitsErrorMessage()
        {
            return Setup.InnerPipeDiameterGlobalViolationError + " (" +
                string.Format(Setup.ValueOfXMustBeBetweenYAndZ, Setup.InnerDiameter,
                    m_EditStateValueProvider.GetValueText(m_DeviceDescription.MinimumDiameter, null),
                    m_EditStateValueProvider.GetValueText(m_DeviceDescription.MaximumDiameter, null)) +
                ")";
        }

        /// <summary>
        /// Both bounds are allowed, so an inner diameter exactly at the minimum or the maximum is
        /// not an error.
        /// </summary>
        private bool OuterDiameterIsOutsideGlobalLimits(ITransmitterValue outerDiameter)
        {
            var innerDiameter = CalcInnerDiameter(outerDiameter);
            return
                innerDiameter < m_DeviceDescription.MinimumDiameter.Value ||
                    innerDiameter > m_DeviceDescription.MaximumDiameter.Value;
        }

        /// <summary>
        /// Subtracts twice the thickness of each enabled wall or lining, once for each side, from
        /// the outer diameter; the coating is ignored. For example, an outer diameter of 100 with
        /// the wall (5) and lining 1 (2) enabled and lining 2 disabled gives 100 - 10 - 4 = 86. A
        /// result at or below zero is returned unchanged.
        /// </summary>
        private double CalcInnerDiameter(ITransmitterValue outerDiameter)
        {
            double layersThicknessSum = 0;

            if (PipeWall.IsEnabled.Value)
                layersThicknessSum += 2 * PipeWall.Thickness.Value;

            if (PipeLining1.IsEnabled.Value)
                layersThicknessSum += 2 * PipeLining1.Thickness.Value;

            if (PipeLining2.IsEnabled.Value)
                layersThicknessSum += 2 * PipeLining2.Thickness.Value;

            double innerDiameter = outerDiameter.Value - layersThicknessSum;
            return innerDiameter;
        }
    }
}
