/*
 * Presents one set of profile-correction settings that spans a group of
 * CalibrationProfileCorrectionProxy objects. The constructor copies the proxies into an
 * ObservableCollection, and Initialize wraps each proxy member in a
 * TransmitterValueCollectionFacade that reads that member from every proxy in the collection. The
 * members are usage, both Reynolds bounds, interpolation type, disturbance distance, laminar
 * factor and eight coefficients. All fourteen value facades are registered as child items and
 * exposed through read-only properties. AddProxy and RemoveProxy, called by
 * FieldCalibrationFacade, change the same collection the value facades were given, and AddRules
 * ties the interpolation settings to Usage and the coefficients to the interpolation type.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

#endregion

namespace LordeNo.Logic
{
    /// <summary>
    /// The profile correction facade containing all parameters of the profile correction container.
    /// </summary>
    public class CalibrationProfileCorrectionFacade : TransmitterItemContainerBase, ILogicProfileCorrection
    {
        #region Construction

        /// <summary>
        /// Creates a new instance of <see cref="CalibrationProfileCorrectionFacade"/>
        /// </summary>
        /// <param name="container">The optional parennt container. May be null</param>
        /// <param name="nameLocalizationInfo">The localization info of the name</param>
        /// <param name="proxies">The proxies</param>
        public CalibrationProfileCorrectionFacade(
            ITransmitterItemContainer container,
            LocalizationInfo nameLocalizationInfo,
            IEnumerable<CalibrationProfileCorrectionProxy> proxies)
            : base(container, nameLocalizationInfo, true)
        {
            // The proxies are copied into a collection owned by this facade, so later changes to
            // the caller's sequence do not reach it, while changes made through AddProxy and
            // RemoveProxy do. A null proxies argument makes the ObservableCollection constructor
            // throw ArgumentNullException.
            m_Proxies = new ObservableCollection<CalibrationProfileCorrectionProxy>(proxies);

            // Initialize must run after m_Proxies is assigned, because every value facade it
            // creates is handed m_Proxies; called any earlier, each facade would receive null.
            Initialize();
        }
        #endregion

        #region Properties

        /// <summary>
        /// The usage state
        /// </summary>
        public ITransmitterValue<EUsage> Usage
        {
            // Returns the value facade that Initialize created over the Usage member of every
            // proxy.
            get { return m_Usage; }
        }

        /// <summary>
        /// The bounds of laminar flow
        /// </summary>
        public ITransmitterValue ReynoldBoundsLaminar
        {
            get { return m_ReynoldBoundsLaminar; }
        }

        /// <summary>
        /// The bounds of turbulent flow
        /// </summary>
        public ITransmitterValue ReynoldBoundsTurbolence
        {
            // The property name and the field name differ in spelling, but both refer to the
            // facade over each proxy's ReynoldBoundsTurbolence.
            get { return m_ReynoldBoundsTurbolent; }
        }

        /// <summary>
        /// The transition zone calculation type
        /// </summary>
        public ITransmitterValue<EInterpolationType> TransitionZoneInterpolationType
        {
            get { return m_InterpolationType; }
        }

        /// <summary>
        /// The distance of disturbance source
        /// </summary>
        public ITransmitterValue DisturbSourceDistance
        {
            get { return m_DisturbSourceDistance; }
        }

        /// <summary>
        /// The factor k of laminar flow
        /// </summary>
        public ITransmitterValue FactorKLaminar
        {
            get { return m_FactorKLaminar; }
        }

        /// <summary>
        /// The coefficient c0 
        /// </summary>
        public ITransmitterValue CoefficientLt0
        {
            // CoefficientLt0 to CoefficientLt7 each return the facade over the same-numbered
            // coefficient of every proxy; the second rule in AddAllRules makes all eight relevant
            // together.
            get { return m_Coeff0; }
        }
        
        /// <summary>
        /// The coefficient c1 
        /// </summary>
        public ITransmitterValue CoefficientLt1
        {
            get { return m_Coeff1; }
        }

        /// <summary>
        /// The coefficient c2 
        /// </summary>
        public ITransmitterValue CoefficientLt2
        {
            get { return m_Coeff2; }
        }

        /// <summary>
        /// The coefficient c3 
        /// </summary>
        public ITransmitterValue CoefficientLt3
        {
            get { return m_Coeff3; }
        }

        /// <summary>
        /// The coefficient c4 
        /// </summary>
        public ITransmitterValue CoefficientLt4
        {
            get { return m_Coeff4; }
        }

        /// <summary>
        /// The coefficient c5 
        /// </summary>
        public ITransmitterValue CoefficientLt5
        {
            get { return m_Coeff5; }
        }

        /// <summary>
        /// The coefficient c6 
        /// </summary>
        public ITransmitterValue CoefficientLt6
        {
            get { return m_Coeff6; }
        }

        /// <summary>
        /// The coefficient c7 
        /// </summary>
        public ITransmitterValue CoefficientLt7
        {
            get { return m_Coeff7; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Overwrite the AddRules, because this container has to add some rules 
        /// </summary>
        public override void AddRules()
        {
            // This container's own rules are declared first, and the base class adds its rules
            // afterwards.
            AddAllRules();
            base.AddRules();
        }


        /// <summary>
        /// Free the managed resources
        /// </summary>
        public override void DestroyItems()
        {
            // The collection shared with all value facades is passed to
            // Helpers.ClearProxyCollection before the base class destroys the registered child
            // items.
            Helpers.ClearProxyCollection(m_Proxies);

            base.DestroyItems();
        }

        /// <summary>
        /// Called from FieldCalibrationFacade.AddProxy with the profile-correction part of a new
        /// field-calibration proxy. The same collection instance was given to every value facade,
        /// so the addition lands in the collection each of them holds. ObservableCollection accepts
        /// duplicates, so adding a proxy twice stores it twice.
        /// </summary>
        internal void AddProxy(CalibrationProfileCorrectionProxy proxy)
        {
            m_Proxies.Add(proxy);
        }

        internal void RemoveProxy(CalibrationProfileCorrectionProxy proxy)
        {
            // Called from FieldCalibrationFacade.RemoveProxy. Collection<T>.Remove takes out only
            // the first matching entry, and it returns false without throwing when the proxy is
            // absent; that result is ignored here.
            m_Proxies.Remove(proxy);
        }

        /// <summary>
        /// Builds one value facade per proxy member. Each one receives this container as parent,
        /// the shared m_Proxies collection and a selector that picks its member from a proxy. For
        /// example, with three proxies the Usage facade covers the three Usage values of those
        /// proxies.
        /// </summary>
        private void Initialize()
        {
            // Usage
            m_Usage = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy, EUsage>(
                this, m_Proxies, p => p.Usage);

            // BoundsLaminar
            m_ReynoldBoundsLaminar = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.ReynoldBoundsLaminar);

            // BoundsTurbolent
            m_ReynoldBoundsTurbolent = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.ReynoldBoundsTurbolence);

            // InterpolationType
            m_InterpolationType = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy, EInterpolationType>(
                this, m_Proxies, p => p.TransitionZoneInterpolationType);

            // DisturbSourceDistance
            m_DisturbSourceDistance = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.DisturbSourceDistance);

            // FactorKLaminar
            m_FactorKLaminar = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.FactorKLaminar);

            // Coeff0
            m_Coeff0 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt0);

            // Coeff1
            m_Coeff1 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt1);

            // Coeff2
            m_Coeff2 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt2);

            // Coeff3
            m_Coeff3 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt3);

            // Coeff4
            m_Coeff4 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt4);

            // Coeff5
            m_Coeff5 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt5);

            // Coeff6
            m_Coeff6 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt6);

            // Coeff7
            m_Coeff7 = new TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy>(
                this, m_Proxies, p => p.CoefficientLt7);

            // Registers all fourteen value facades as child items of this container, in the same
            // order as the properties above.
            AddItem(m_Usage);
            AddItem(m_ReynoldBoundsLaminar);
            AddItem(m_ReynoldBoundsTurbolent);
            AddItem(m_InterpolationType);
            AddItem(m_DisturbSourceDistance);
            AddItem(m_FactorKLaminar);
            AddItem(m_Coeff0);
            AddItem(m_Coeff1);
            AddItem(m_Coeff2);
            AddItem(m_Coeff3);
            AddItem(m_Coeff4);
            AddItem(m_Coeff5);
            AddItem(m_Coeff6);
            AddItem(m_Coeff7);           
        }

        private void AddAllRules()
        {
            // When Usage is relevant and equals EUsage.On, the transition-zone interpolation type
            // and both Reynolds bounds become relevant.
            Rule.IfRelevantAndEquals(Usage, EUsage.On)
                .SetRelevant(TransitionZoneInterpolationType, ReynoldBoundsLaminar, ReynoldBoundsTurbolence);

            // This condition also requires TransitionZoneInterpolationType to be relevant, which
            // the rule above grants when Usage is On. Within these two rules, the laminar factor
            // and all eight coefficients therefore depend on Usage being On and the interpolation
            // type being Extended. DisturbSourceDistance is named by neither rule.
            Rule.IfRelevantAndEquals(TransitionZoneInterpolationType, EInterpolationType.Extended)
                .SetRelevant(FactorKLaminar, CoefficientLt0, CoefficientLt1, CoefficientLt2, CoefficientLt3, CoefficientLt4, CoefficientLt5, CoefficientLt6, CoefficientLt7);
        }
        #endregion

        #region Fields

        /// <summary>
        /// Owned by this facade and shared by reference with every value facade built in
        /// Initialize.
        /// </summary>
        private readonly ObservableCollection<CalibrationProfileCorrectionProxy> m_Proxies;

        /// <summary>
        /// These fields are not readonly because Initialize assigns them, and C# allows readonly
        /// fields to be assigned only in a constructor or initializer.
        /// </summary>
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy, EInterpolationType> m_InterpolationType;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy, EUsage> m_Usage;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_ReynoldBoundsLaminar;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_ReynoldBoundsTurbolent;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_DisturbSourceDistance;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_FactorKLaminar;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff0;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff1;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff2;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff3;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff4;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff5;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff6;
        private TransmitterValueCollectionFacade<CalibrationProfileCorrectionProxy> m_Coeff7;

        #endregion
    }
}
