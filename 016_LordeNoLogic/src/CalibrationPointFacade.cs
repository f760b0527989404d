/*
 * Presents one calibration point as a facade over a set of CalibrationPointProxy objects, with
 * each of its seven values built as a collection facade that reads the same field from every
 * proxy. The point's position and predecessor are looked up through the parent
 * MultiPointCalibrationFacade, so they follow the parent's current order. When the parent has at
 * least two points and this one has a predecessor, a rule checks that its reference flow velocity
 * is above the predecessor's. Rule setup and teardown are paired through one stored rule field.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;

using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;

namespace LordeNo.Logic
{
    public class CalibrationPointFacade : TransmitterItemContainerBase, ILogicCalibrationPoint, IEditState
    {
        /// <summary>
        /// Parent container, used to work out this point's position and to find the neighbouring
        /// point for the ordering rule.
        /// </summary>
        private readonly MultiPointCalibrationFacade m_MultiPointCalibration;
        /// <summary>
        /// Own copy of the proxies passed in; the value facades built in Initialize and
        /// ReinitializeVolumeFlowValues all work on this collection.
        /// </summary>
        private readonly ObservableCollection<CalibrationPointProxy> m_Proxies;

        #region ILogic_CalibrationPoint
        /// <summary>
        /// Recomputed on every read by listing the parent's points and finding this instance, so it
        /// reflects the current order; it is -1 if this point is not in that list.
        /// </summary>
        public Int32 Index
        {
            get
            {
                var points = m_MultiPointCalibration.CalibrationPoints.ToList();
                return points.IndexOf(this);
            }
        }
       
        public ITransmitterValue ReferenceFlowVelocity
        {
            get { return m_ReferenceFlowVelocity; }
        }

        public ITransmitterValue DutyFlowVelocity
        {
            get { return m_DutyFlowVelocity; }
        }

        public ITransmitterValue ReferenceVolumeFlow
        {
            get { return m_ReferenceVolumeFlow; }
        }

        public ITransmitterValue DutyVolumeFlow
        {
            get { return m_DutyVolumeFlow; }
        }

        public ITransmitterValue DutyFactor
        {
            get { return m_DutyFactor; }
        }

        public ITransmitterValue DutyFlowOffset
        {
            get { return m_DutyFlowOffset; }
        }

        public ITransmitterValue DutyVolumeOffset
        {
            get { return m_DutyVolumeOffset; }
        }
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// The proxies are copied into a new collection before Initialize runs, because the value
        /// facades are built over m_Proxies.
        /// </summary>
        internal CalibrationPointFacade(MultiPointCalibrationFacade container, LocalizationInfo nameLocalizationInfo, IEnumerable<CalibrationPointProxy> proxies)
            : base(container, nameLocalizationInfo, true)
        {
            m_MultiPointCalibration = container;
            m_Proxies = new ObservableCollection<CalibrationPointProxy>(proxies);
            Initialize();
        }
        #endregion

        #region FacadeBase
        /// <summary>
        /// This point's own rule is rebuilt before the base rules are added.
        /// </summary>
        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        public override void RemoveRules()
        {
            RemoveAllRules();
            base.RemoveRules();
        }

        /// <summary>
        /// The proxy collection is emptied through the helper before the base class tears down its
        /// items.
        /// </summary>
        public override void DestroyItems()
        {
            Helpers.ClearProxyCollection(m_Proxies);
            base.DestroyItems();
        }
        #endregion

        #region Internas
        internal IEnumerable<CalibrationPointProxy> CalibrationPointProxies
        {
            get { return m_Proxies; }
        }

        /// <summary>
        /// Resets both volume flow values on every proxy to their value in the default unit; the
        /// velocity, factor and offset values are left unchanged.
        /// </summary>
        internal void ReinitializeVolumeFlowValues()
        {
            foreach (CalibrationPointProxy proxy in m_Proxies)
            {
                proxy.ReferenceVolumeFlow.ResetValueInDefaultUnit();
                proxy.DutyVolumeFlow.ResetValueInDefaultUnit();
            }
        }

        /// <summary>
        /// Rebuilds the predecessor rule, for example after points are added, removed or reordered;
        /// AddAllRules removes the old rule first, so repeated calls do not stack rules.
        /// </summary>
        internal void UpdateRules()
        {
            AddAllRules();
        }

        #region Private region for additional methods
        /// <summary>
        /// Each value facade selects one field from every proxy in m_Proxies; AddItem registers it
        /// as a child item of this point.
        /// </summary>
        private void Initialize()
        {
            m_ReferenceFlowVelocity = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.ReferenceFlowVelocity);
            m_DutyFlowVelocity = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.DutyFlowVelocity);
            m_ReferenceVolumeFlow = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.ReferenceVolumeFlow);
            m_DutyVolumeFlow = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.DutyVolumeFlow);
            m_DutyFactor = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.DutyFactor);
            m_DutyFlowOffset = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.DutyFlowOffset);
            m_DutyVolumeOffset = new TransmitterValueCollectionFacade<CalibrationPointProxy>(this, m_Proxies, p => p.DutyVolumeOffset);

            AddItem(m_ReferenceFlowVelocity);
            AddItem(m_DutyFlowVelocity);
            AddItem(m_ReferenceVolumeFlow);
            AddItem(m_DutyVolumeFlow);
            AddItem(m_DutyFactor);
            AddItem(m_DutyFlowOffset);
            AddItem(m_DutyVolumeOffset);
        }

        /// <summary>
        /// Finds the point whose Index is one less than this one; for example, the point at index 2
        /// gets the reference flow velocity of the point at index 1, and the point at index 0 gets
        /// null.
        /// </summary>
        private ITransmitterValue GetReferenceFlowVelocityPredecessor()
        {
            var predecessor = m_MultiPointCalibration.CalibrationPoints.FirstOrDefault(cp => cp.Index == (Index - 1));

            return predecessor != null ? predecessor.ReferenceFlowVelocity : null;
        }

        private void AddAllRules()
        {
            // The previous rule is removed first, so the field never holds a rule that is no
            // longer registered.
            RemoveAllRules();

            // With fewer than two points there is nothing to compare, so no rule is created.
            if (m_MultiPointCalibration.CalibrationPoints.Count() < 2)
            {
                return;
            }

            var predecessor = GetReferenceFlowVelocityPredecessor();

            if (predecessor != null)
            {
                // The condition holds when this point's reference flow velocity is less than or
                // equal to the predecessor's, e.g. 1.5 after 1.5 or 1.2 after 1.5. The error
                // tooltip is then attached to this point's reference flow velocity.
                m_ValueMustBeGreaterThanPredecessorRule = Rule.IfRelevantAndTrue<Double>((ITransmitterValue<Double>)m_ReferenceFlowVelocity, (ITransmitterValue<Double>)predecessor, (item, predec) => item.Value <= predec.Value)
                .SetError(() => UI.SetupViewToolTipErrorCalibrationPointReference,
                        m_ReferenceFlowVelocity);
            }
        }

        /// <summary>
        /// Setting the field to null after removal makes a second call a no-op.
        /// </summary>
        private void RemoveAllRules()
        {
            if (m_ValueMustBeGreaterThanPredecessorRule != null)
            {
                Rule.RemoveRule(m_ValueMustBeGreaterThanPredecessorRule);
                m_ValueMustBeGreaterThanPredecessorRule = null;
            }
        }
        #endregion
        #endregion

        #region Private Fields
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_ReferenceFlowVelocity;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_DutyFlowVelocity;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_ReferenceVolumeFlow;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_DutyVolumeFlow;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_DutyFactor;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_DutyFlowOffset;
        private TransmitterValueCollectionFacade<CalibrationPointProxy> m_DutyVolumeOffset;

        /// <summary>
        /// Holds the ordering rule only while it is registered; it stays null for the first point
        /// or when there are fewer than two points.
        /// </summary>
        private IRule m_ValueMustBeGreaterThanPredecessorRule;
        #endregion
    }
}
