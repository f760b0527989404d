/*
 * Presents a collection of proxies as one double-valued transmitter value: it reads from the first
 * proxy's value and writes to all of them. A delegate maps each proxy to its TransmitterValue. The
 * unit is taken from the first proxy at construction and is then tracked through the UnitChanged
 * events of the proxy values. The constructor subscribes the values present at that time, and the
 * SubscribeValue and UnsubscribeValue overrides keep the subscriptions in step with whatever the
 * base class subscribes. A unit change refreshes the cached value and re-raises UnitChanged from
 * the facade.
 */
namespace LordeNo.Logic
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Collections.Generic;

    using GardeVik.Tools.TraceLog;

    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;

    public class TransmitterValueCollectionFacade<P> : TransmitterValueCollectionFacade<P, double>, ITransmitterValue
        where P : class, ITransmitterItemContainer
    {
        /// <summary>
        /// Requires a non-empty proxy collection, because First throws InvalidOperationException
        /// otherwise. Only the first proxy's unit seeds m_Unit.
        /// </summary>
        public TransmitterValueCollectionFacade(ITransmitterItemContainer container, ObservableCollection<P> proxies, Func<P, TransmitterValue> getTransmitterValue)
            : base(container, proxies, getTransmitterValue)
        {
            m_GetTransmitterValue = getTransmitterValue;
            TransmitterValue tmpTransmitterValue = getTransmitterValue(proxies.First());
            m_Unit = tmpTransmitterValue.Unit;
            SubscribeDouble();
        }

        #region Logging declarations

        protected static readonly Source s_Log = new Source("Logic.TransmitterValueCollectionFacade");

        #endregion

        #region Attributes

        private readonly Func<P, TransmitterValue> m_GetTransmitterValue;

        #endregion // Attributes

        #region UID-32; Properties

        /// <summary>
        /// Reads the first proxy's value. GetTransmitterValues is deferred, so Any and First each
        /// run the delegate again over the current proxies.
        /// </summary>
        public double ValueInDefaultUnit
        {
            get
            {
                var transmitterValues = GetTransmitterValues();
                // When no proxy values are left, this logs the facade name, the proxy count and
                // the cached unit, and returns 0.0 instead of letting First throw.
                if (!transmitterValues.Any())
                {
                    s_Log.LogError("----------------------------------------------------------------------------------------------");
                    s_Log.LogError("Congratulations! You just succeeded to reproduce Heisenbug #6433.");
                    s_Log.LogError(string.Format("Transmitter facade: {0}", LocalizedName));
                    s_Log.LogError(string.Format("Number of proxies: {0}", Proxies.Count()));
                    foreach (P proxie in Proxies)
                    {
                        s_Log.LogError(string.Format("Proxy: {0}", proxie.LocalizedName));
                    }
                    s_Log.LogError(string.Format("GPP: {0}, Unit: {1}", m_Unit.GPP.ToString(), m_Unit.UnlocalizedName));
                    return 0.0;
                }
                return transmitterValues.First().ValueInDefaultUnit;
            }
            // Writes the same default-unit value into every proxy's value in turn. With no
            // proxies, nothing happens.
            set
            {
                var transmitterValues = GetTransmitterValues();
                foreach (TransmitterValue transmitterValue in transmitterValues)
                {
                    transmitterValue.ValueInDefaultUnit = value;
                }
            }
        }

        /// <summary>
        /// Passes the cached unit through UnitDecorator on every read, so a replaced decorator
        /// takes effect at once without changing m_Unit.
        /// </summary>
        public IUnit Unit
        {
            get
            {
                return this.UnitDecorator(m_Unit);
            }
        }
        private IUnit m_Unit;

        /// <summary>
        /// Identity by default. Callers may replace it to wrap the unit that Unit returns.
        /// </summary>
        public Func<IUnit, IUnit> UnitDecorator = u => u;

        public event EventHandler UnitChanged;
        /// <summary>
        /// A single handler shared by all proxy values. It ignores senders that are not
        /// TransmitterValue and changes that leave the cached unit unchanged. Otherwise it
        /// refreshes the cached value before storing the new unit, then raises the facade's own
        /// UnitChanged with the facade as sender.
        /// </summary>
        private void OnUnitChanged(object sender, EventArgs args)
        {
            TransmitterValue value = sender as TransmitterValue;
            if (value == null)
            {
                return;
            }
            if (m_Unit == value.Unit)
            {
                return;
            }
            this.UpdateCachedValue();
            m_Unit = value.Unit;
            UnitChanged.FireEvent(this);
        }

        #endregion

        #region UID-32; Subscribe

        /// <summary>
        /// Adds the unit handler after the base subscription. UnsubscribeValue removes it before
        /// the base unsubscription, the reverse order.
        /// </summary>
        protected override void SubscribeValue(TransmitterValue<double> value)
        {
            base.SubscribeValue(value);
            this.SubscribeValueDouble(value as TransmitterValue);
        }

        protected override void UnsubscribeValue(TransmitterValue<double> value)
        {
            this.UnsubscribeValueDouble(value as TransmitterValue);
            base.UnsubscribeValue(value);
        }

        private void SubscribeValueDouble(TransmitterValue value)
        {
            value.UnitChanged += OnUnitChanged;
        }

        private void UnsubscribeValueDouble(TransmitterValue value)
        {
            value.UnitChanged -= OnUnitChanged;
        }

        /// <summary>
        /// Runs from the constructor so that values existing at that time also report unit changes.
        /// </summary>
        private void SubscribeDouble()
        {
            var transmitterValues = GetTransmitterValues();
            foreach (TransmitterValue transmitterValue in transmitterValues)
            {
                SubscribeValueDouble(transmitterValue);
            }
        }

        #endregion // UID-32; Subscribe

        #region UID-32; Helpers

        /// <summary>
        /// Deferred query: the delegate is invoked again every time the result is enumerated,
        /// against the proxies present at that moment.
        /// </summary>
        private IEnumerable<TransmitterValue> GetTransmitterValues()
        {
            return Proxies.Select(p => m_GetTransmitterValue(p));
        }

        #endregion
    }
}
