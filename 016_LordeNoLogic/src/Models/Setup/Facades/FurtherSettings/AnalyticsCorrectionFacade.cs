/*
 * Groups analytics correction settings across several proxies. It exposes one shared Usage value
 * and three lists of child facades (soundspeed offsets, soundspeed slopes and result offsets),
 * with one entry per proxy in each list, matched by channel id. Child facades are created when the
 * constructor runs or when AddChildProxies is called, and removed through RemoveChildProxies. In
 * both cases the proxy collection behind Usage changes at the same time. The rules make Usage
 * relevant only for certain fluid types and make the child values relevant only when Usage is set
 * to automatic in-measurement.
 */
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic.Models.Setup.Facades.FurtherSettings
{
    public class AnalyticsCorrectionFacade : TransmitterItemFacadeContainerBase<AnalyticsCorrectionProxy>, ILogicAnalyticsCorrection, IEditState
    {
        /// <summary>
        /// Kept in step with the child lists by AddChildProxies and RemoveChildProxies, so m_Usage
        /// always reads from the proxies currently attached.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<AnalyticsCorrectionProxy> m_Proxies;

        /// <summary>
        /// A single value that reads Usage from every proxy in m_Proxies.
        /// </summary>
        private readonly TransmitterValueCollectionFacade<AnalyticsCorrectionProxy, LordeNo.Contracts.DataSource.EUsage> m_Usage;
        #region ILogic_AnalyticsCorrection
        public ITransmitterValue<LordeNo.Contracts.DataSource.EUsage> Usage
        {
            get { return m_Usage; }
        }

        public IEnumerable<ILogicAnalyticsCorrectionValue> SoundspeedOffsets
        {
            get { return m_SoundspeedOffsets; }
        }

        public IEnumerable<ILogicAnalyticsCorrectionValue> SoundspeedSlopes
        {
            get { return m_SoundspeedSlopes; }
        }

        public IEnumerable<ILogicAnalyticsCorrectionValue> ResultOffsets
        {
            get { return m_ResultOffsets; }
        }
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The selected fluid facade is stored first because AddAllRules reads its fluid type and
        /// analytic measurement result.
        /// </summary>
        public AnalyticsCorrectionFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, AnalyticsCorrectionProxy[] proxies, ILogicMeasurementAndFluid measurementAndFluid)
            : base(container, proxies, nameLocalizationInfo)
        {
            m_MeasurementAndFluidFacade = measurementAndFluid;

            m_Proxies = new System.Collections.ObjectModel.ObservableCollection<AnalyticsCorrectionProxy>(proxies);

            // These projections are lazy; the proxies are only enumerated in the loops below,
            // after the lists have been created.
            var soundspeedOffsetProxy = proxies.Select(p => p.SoundspeedOffset);
            var soundspeedSlopeProxy = proxies.Select(p => p.SoundspeedSlope);
            var resultOffsetProxy = proxies.Select(p => p.ResultOffset);

            m_Usage = new TransmitterValueCollectionFacade<AnalyticsCorrectionProxy, LordeNo.Contracts.DataSource.EUsage>(this, m_Proxies, p => p.Usage);
            AddItem(m_Usage);

            // The lists must exist before the Add methods run, because those methods append to
            // them.
            m_SoundspeedOffsets = new List<ILogicAnalyticsCorrectionValue>();
            m_SoundspeedSlopes = new List<ILogicAnalyticsCorrectionValue>();
            m_ResultOffsets = new List<ILogicAnalyticsCorrectionValue>();

            // Adds one child facade per proxy for each of the three kinds, in proxy order.
            foreach (var item in soundspeedOffsetProxy)
            {
                AddSoundspeedOffset(item);
            }

            foreach (var item in soundspeedSlopeProxy)
            {
                AddSoundspeedSlope(item);
            }

            foreach (var item in resultOffsetProxy)
            {
                AddResultOffset(item);
            }
        }
        #endregion

        #region FacadeBase
        /// <summary>
        /// Builds this facade's relevance rules before the base rules are added.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }
        #endregion

        #region FacadeContainerBase
        /// <summary>
        /// Removes the proxy from the Usage source and then removes each of its three child facades
        /// by channel id.
        /// </summary>
        public override void RemoveChildProxies(AnalyticsCorrectionProxy proxy)
        {
            m_Proxies.Remove(proxy);
            RemoveSoundspeedOffset(proxy.SoundspeedOffset);
            RemoveSoundspeedSlope(proxy.SoundspeedSlope);
            RemoveResultOffset(proxy.ResultOffset);
        }

        /// <summary>
        /// Mirrors RemoveChildProxies: the proxy joins the Usage source and gets one facade of each
        /// kind.
        /// </summary>
        public override void AddChildProxies(AnalyticsCorrectionProxy proxy)
        {
            m_Proxies.Add(proxy);
            AddSoundspeedOffset(proxy.SoundspeedOffset);
            AddSoundspeedSlope(proxy.SoundspeedSlope);
            AddResultOffset(proxy.ResultOffset);
        }

        #region Private region for additional methods
        /// <summary>
        /// Each child is named with its channel id, then added to the list, registered as an item,
        /// synchronized, and given its own rules, in that order.
        /// </summary>
        private void AddSoundspeedOffset(SoundspeedOffsetProxy proxy)
        {
            var nameLocalizationInfo = new LocalizationInfo(
                () => LordeNo.Localization.Setup.Setup.SoundspeedOffsetContainer,
                () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip,
                proxy.ChannelId);

            var analyticsSpeedFacade = new SoundspeedOffsetFacade(this, nameLocalizationInfo, proxy);
            m_SoundspeedOffsets.Add(analyticsSpeedFacade);
            AddItem(analyticsSpeedFacade);
            analyticsSpeedFacade.Synchronized();
            analyticsSpeedFacade.AddRules();
        }

        private void AddSoundspeedSlope(SoundspeedSlopeProxy proxy)
        {
            // The soundspeed offset tooltip is reused here, while the container name is the slope
            // one.
            var nameLocalizationInfo = new LocalizationInfo(
                () => LordeNo.Localization.Setup.Setup.SoundspeedSlopeContainer,
                () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsSoundspeedOffsetLabelToolTip,
                proxy.ChannelId);

            var analyticsSpeedFacade = new SoundspeedSlopeFacade(this, nameLocalizationInfo, proxy);
            m_SoundspeedSlopes.Add(analyticsSpeedFacade);
            AddItem(analyticsSpeedFacade);
            analyticsSpeedFacade.Synchronized();
            analyticsSpeedFacade.AddRules();
        }

        private void AddResultOffset(ResultOffsetProxy proxy)
        {
            var nameLocalizationInfo = new LocalizationInfo(
                () => LordeNo.Localization.Setup.Setup.ResultOffsetContainer,
                () => LordeNo.Localization.Setup.Setup.MeasuringPointFieldCalVelocityCalibAnalyticsResultOffsetLabelToolTip,
                proxy.ChannelId);

            var resultOffset = new ResultOffsetFacade(this, nameLocalizationInfo, proxy);
            m_ResultOffsets.Add(resultOffset);
            AddItem(resultOffset);
            resultOffset.Synchronized();
            resultOffset.AddRules();
        }

        /// <summary>
        /// Finds the facade by the proxy's channel id and removes only the first match; if none is
        /// found, nothing happens.
        /// </summary>
        private void RemoveSoundspeedOffset(SoundspeedOffsetProxy proxy)
        {
            var offsetsirst = m_SoundspeedOffsets.FirstOrDefault(t => t.ChannelId == proxy.ChannelId);
            if (offsetsirst == null)
            {
                return;
            }

            var offset = offsetsirst as SoundspeedOffsetFacade;
            // The child's items are destroyed before it is unregistered and dropped from the list.
            offset.DestroyItems();
            RemoveItem(offset);
            m_SoundspeedOffsets.Remove(offsetsirst);
        }

        private void RemoveSoundspeedSlope(SoundspeedSlopeProxy proxy)
        {
            var offsetsirst = m_SoundspeedSlopes.FirstOrDefault(t => t.ChannelId == proxy.ChannelId);
            if (offsetsirst == null)
            {
                return;
            }

            var offset = (SoundspeedSlopeFacade)offsetsirst;
            offset.DestroyItems();
            RemoveItem(offset);
            m_SoundspeedSlopes.Remove(offsetsirst);
        }

        private void RemoveResultOffset(ResultOffsetProxy proxy)
        {
            var offsetsirst = m_ResultOffsets.FirstOrDefault(t => t.ChannelId == proxy.ChannelId);
            if (offsetsirst == null)
            {
                return;
            }

            var offset = (ResultOffsetFacade)offsetsirst;
            offset.DestroyItems();
            RemoveItem(offset);
            m_ResultOffsets.Remove(offsetsirst);
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the relevance rules for Usage and for every child value currently in the three
        /// lists.
        /// </summary>
        private void AddAllRules()
        {
            // Existing rules are cleared first, so calling this again after children change does
            // not leave duplicate or stale rules.
            Rule.RemoveAllRules();
            // Usage is relevant only when the selected fluid type is LMFD or LMFS.
            var source = Rule.IfRelevantAndEqualsAny(m_MeasurementAndFluidFacade.SelectedFluid.FluidType, EFluidType.LMFD, EFluidType.LMFS);
            source.SetRelevant(Usage);

            // A result offset value is relevant only when Usage equals InMeasurementAutomatic and
            // the fluid's analytic measurement result is itself relevant.
            foreach (var offset in ResultOffsets)
            {
                Rule.IfRelevantAndEquals(Usage, LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic)
                    .And.IfRelevant(m_MeasurementAndFluidFacade.SelectedFluid.AnalyticMeasureResult)
                    .SetRelevant(offset.Value);
            }

            // Soundspeed offsets and slopes share one condition, so a single loop over both lists
            // sets them relevant when Usage equals InMeasurementAutomatic.
            foreach (var offset in SoundspeedOffsets.Union(SoundspeedSlopes))
            {
                Rule.IfRelevantAndEquals(Usage, LordeNo.Contracts.DataSource.EUsage.InMeasurementAutomatic)
                    .SetRelevant(offset.Value);
            }
        }
        #endregion
    
        #region Private Fields

        /// <summary>
        /// Supplies the selected fluid that the rules in AddAllRules depend on.
        /// </summary>
        private readonly LordeNo.Contracts.Logic.ILogicMeasurementAndFluid m_MeasurementAndFluidFacade;
        private readonly List<ILogicAnalyticsCorrectionValue> m_SoundspeedOffsets;
        private readonly List<ILogicAnalyticsCorrectionValue> m_SoundspeedSlopes;
        private readonly List<ILogicAnalyticsCorrectionValue> m_ResultOffsets;
        #endregion
    }
}
