#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Common;
using LordeNo.Logic.Contracts;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// The flow velocity low cut facade containing all parameters of the flow velocity low cut container.
    /// </summary>
    public class FlowVelocityLowCutFacade : TransmitterItemContainerBase, ILogicFlowVelocityLowCut
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of <see cref="FlowVelocityLowCutFacade"/>
        /// </summary>
        /// <param name="container">The optional parennt container. May be null</param>
        /// <param name="nameLocalizationInfo">The localization of the name (may not be null)</param>
        /// <param name="proxies">The proxies</param>
        public FlowVelocityLowCutFacade(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEnumerable<FlowVelocityLowCutProxy> proxies)
            : base(container, nameLocalizationInfo, true)
        {
            // All three value facades share this collection, so AddProxy and RemoveProxy update
            // them together.
            m_Proxies = new ObservableCollection<FlowVelocityLowCutProxy>(proxies);

            m_Usage = new TransmitterValueCollectionFacade<FlowVelocityLowCutProxy, EUsage>(
                this, m_Proxies, p => p.Usage);

            // One decimal place is added to the unit formatting for the cut-off values. Usage
            // keeps its default formatting.
            m_PositiveValues = new TransmitterValueCollectionFacade<FlowVelocityLowCutProxy>(
                this, m_Proxies, p => p.PositiveValues) { UnitDecorator = UnitDecorator.AddOneDecimalPlace };
            
            m_NegativeValues = new TransmitterValueCollectionFacade<FlowVelocityLowCutProxy>(
                this, m_Proxies, p => p.NegativeValues) { UnitDecorator = UnitDecorator.AddOneDecimalPlace };

            AddItem(m_Usage);
            AddItem(m_PositiveValues);
            AddItem(m_NegativeValues);
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// The usage state
        /// </summary>
        public ITransmitterValue<EUsage> Usage { get { return m_Usage; } }
        
        /// <summary>
        /// The positive flow velocity low cut
        /// </summary>
        public ITransmitterValue PositiveValues { get { return m_PositiveValues; } }

        /// <summary>
        /// The negative flow velocity low cut
        /// </summary>
        public ITransmitterValue NegativeValues { get { return m_NegativeValues; } }
        #endregion

        #region Methods

        /// <summary>
        /// Overwrite the AddRules, because this container has to add some rules 
        /// </summary>
        public override void AddRules()
        {
            // The Usage rule is added before the base rules are added.
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Free the managed resources
        /// </summary>
        public override void DestroyItems()
        {
            // The shared proxy collection is cleared before the value facades are destroyed.
            Helpers.ClearProxyCollection(m_Proxies);

            base.DestroyItems();
        }

        internal void AddProxy(FlowVelocityLowCutProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(FlowVelocityLowCutProxy proxy)
        {
            m_Proxies.Remove(proxy);
        }

        private void AddAllRules()
        {
            // The positive and negative cut-off values are relevant only while Usage is relevant
            // and equals On. While usage is Off, neither value applies.
            Rule.IfRelevantAndEquals(Usage, EUsage.On)
                .SetRelevant(PositiveValues, NegativeValues);
        }

        #endregion

        #region Fields

        /// <summary>
        /// This collection is owned by the facade and is shared by reference with its value
        /// facades.
        /// </summary>
        private readonly ObservableCollection<FlowVelocityLowCutProxy> m_Proxies;

        private readonly TransmitterValueCollectionFacade<FlowVelocityLowCutProxy, EUsage> m_Usage;
        private readonly TransmitterValueCollectionFacade<FlowVelocityLowCutProxy> m_PositiveValues;
        private readonly TransmitterValueCollectionFacade<FlowVelocityLowCutProxy> m_NegativeValues;

        #endregion
    }
}
