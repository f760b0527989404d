/*
 * Wraps a pipe's data-source settings as transmitter values: outer diameter, roughness, the
 * typical-roughness switch and a computed effective roughness. It also builds one CoatProxy for
 * each of the four layers: coating, wall, lining 1 and lining 2. The coat proxies are kept both in
 * a dictionary keyed by ECoatType and as child items. The effective-roughness getter uses that
 * dictionary to pick the material's typical roughness from the first enabled layer.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using LordeNo.DataSource.Common;
using LordeNo.Logic.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using ICoat = LordeNo.Contracts.DataSource.ICoat;
using IPipe = LordeNo.Contracts.DataSource.IPipe;

namespace LordeNo.Logic
{
    /// <summary>
    /// Contains pipe information
    /// </summary>
    public class PipeProxy : TransmitterItemContainerBase
    {
        #region Constructors
        public PipeProxy(PhysicalChannelProxy container, LocalizationInfo nameLocalizationInfo, IPipe pipe, string channelId, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            m_Pipe = pipe;
            m_UnitSelector = unitSelector;

            Initialize(container, channelId);
        }
        #endregion

        #region Public Properties

        internal TransmitterValue OuterDiameter { get; private set; }
        internal TransmitterValue Roughness { get; private set; }
        internal TransmitterValue EffectiveRoughness { get; private set; }
        internal TransmitterValue<bool> UseTypicalRoughness { get; private set; }
        /// <summary>
        /// Holds exactly the four coat proxies created in Initialize. The same instances are also
        /// passed to AddItem.
        /// </summary>
        internal Dictionary<ECoatType, CoatProxy> CoatProxies { get; private set; }
        #endregion

        #region Private Members

        private readonly IPipe m_Pipe;
        private readonly TransmitterUnitSelector m_UnitSelector;

        private void Initialize(PhysicalChannelProxy physicalChannelProxy, string channelId)
        {
            #region OuterDiameter
            // The unit is supplied as a lambda, so the current length unit is looked up from the
            // selector each time it is requested rather than once here.
            OuterDiameter = new TransmitterValue(this, Localization.PipeOuterDiameter, m_Pipe.PipeOuterDiameter, () => m_UnitSelector.GetUnit(GPP.Length));
            #endregion

            #region Roughness
            Roughness = new TransmitterValue(this, Localization.PipeRoughness, m_Pipe.PipeRoughness, () => m_UnitSelector.GetUnit(GPP.Length));
            #endregion

            #region UseTypicalRoughness
            UseTypicalRoughness = new TransmitterValue<bool>(this, Localization.PipeUseTypicalRoughness, m_Pipe.PipeIsUseTypicalRoughness);
            #endregion

            AddItem(OuterDiameter);
            AddItem(Roughness);
            AddItem(UseTypicalRoughness);

            #region Coatings
            LocalizationInfo coatingLocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Coating");
            LocalizationInfo wallLocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Wall");
            LocalizationInfo lining1LocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Lining1");
            LocalizationInfo lining2LocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Lining2");

            var coatingProxy = new CoatProxy(this, physicalChannelProxy, coatingLocInfo, m_Pipe.PipeCoating, channelId, m_UnitSelector);
            var wallProxy = new CoatProxy(this, physicalChannelProxy, wallLocInfo, m_Pipe.PipeWall, channelId, m_UnitSelector);
            var lining1Proxy = new CoatProxy(this, physicalChannelProxy, lining1LocInfo, m_Pipe.PipeLining1, channelId, m_UnitSelector);
            var lining2Proxy = new CoatProxy(this, physicalChannelProxy, lining2LocInfo, m_Pipe.PipeLining2, channelId, m_UnitSelector);
            // All four ECoatType keys are filled here, so the indexer lookups in
            // GetEffectivePipeRoughness always find an entry.
            CoatProxies = new Dictionary<ECoatType, CoatProxy>
                              {
                                  { ECoatType.Coating, coatingProxy },
                                  { ECoatType.Wall, wallProxy },
                                  { ECoatType.Lining1, lining1Proxy },
                                  { ECoatType.Lining2, lining2Proxy }
                              };

            AddItem(coatingProxy);
            AddItem(wallProxy);
            AddItem(lining1Proxy);
            AddItem(lining2Proxy);

            #endregion

            #region EffectiveRoughness
            // The setter discards writes, and the value is marked virtual and read-only, because
            // it is computed by GetEffectivePipeRoughness. Its unit is the default GPP length unit
            // rather than the selector's unit.
            EffectiveRoughness = new TransmitterValue(this, Localization.PipeEffectiveRoughness, GetEffectivePipeRoughness, v => { }, () => Units.GetDefaultGPPUnit(GPP.Length))
                                        {
                                            IsVirtual = true,
                                            IsReadOnly = true
                                        };

            AddItem(EffectiveRoughness);
            #endregion
        }

        /// <summary>
        /// When the typical-roughness switch is off, this returns the user roughness converted to
        /// its default unit, which matches EffectiveRoughness's default unit. Otherwise the first
        /// enabled layer wins, checked in the order Lining2, Lining1, Wall, Coating. Example:
        /// Lining2 disabled and Lining1 enabled gives Lining1's material typical roughness.
        /// </summary>
        private double GetEffectivePipeRoughness()
        {
            if (!UseTypicalRoughness.Value)
                return Roughness.ValueInDefaultUnit;
            
            var selectedCoat = CoatProxies[ECoatType.Lining2];
            if (selectedCoat.IsEnabled.Value)
                return selectedCoat.MaterialProxy.TypicalRoughness.Value;
            selectedCoat = CoatProxies[ECoatType.Lining1];
            if (selectedCoat.IsEnabled.Value)
                return selectedCoat.MaterialProxy.TypicalRoughness.Value;
            selectedCoat = CoatProxies[ECoatType.Wall];
            if (selectedCoat.IsEnabled.Value)
                return selectedCoat.MaterialProxy.TypicalRoughness.Value;
            selectedCoat = CoatProxies[ECoatType.Coating];
            if (selectedCoat.IsEnabled.Value)
                return selectedCoat.MaterialProxy.TypicalRoughness.Value;

            // Zero is returned when the typical roughness is wanted but no layer is enabled.
            return 0d;
        }
        #endregion
    }
}
