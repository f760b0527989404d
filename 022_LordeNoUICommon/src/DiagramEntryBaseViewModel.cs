using System;

using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Provides common handling and proeprties for diagram entries
    /// </summary>
    public abstract class DiagramEntryBaseViewModel : SelectionViewModelBase
    {
        /// <summary>
        /// Provides logging for the diagram entry
        /// </summary>
        protected static readonly Source s_Log = new Source("UI.Common.DiagramEntryBaseViewModel");

        #region Members

        /// <summary>
        /// The data source for this diagram entry
        /// </summary>
        private SeriesOfMeasurementViewModel m_Series;

        /// <summary>
        /// Tells whether the diagram is visible in the diagram or not
        /// </summary>
        private bool m_Visible;

        /// <summary>
        /// Tells whether the quality is taken into account
        /// </summary>
        private bool m_UseQuality;

        #endregion //Members

        #region ctor

        /// <summary>
        /// The series must not be null here; the constructor subscribes to it without a check,
        /// while the Series setter accepts null.
        /// </summary>
        protected DiagramEntryBaseViewModel(SeriesOfMeasurementViewModel series, bool isVisible, bool quality)
            : base("")
        {
            //Keep the reference
            m_Series = series;
            // This subscription is held until Unsubscribe is called or Series is replaced, so the
            // entry keeps receiving data for its series.
            m_Series.NewDataArrived += this.Series_NewDataArrived;

            //Keep the visibility
            m_Visible = isVisible;

            //Keep the quality
            m_UseQuality = quality;
        }

        #endregion //ctor

        #region Events

        /// <summary>
        /// Raised when visibility changed
        /// </summary>
        public event EventHandler<EventArgs> VisibilityChanged;

        /// <summary>
        /// Raised when the quality changed
        /// </summary>
        public event EventHandler<EventArgs> QualityChanged;

        #endregion //Events

        #region Properties

        /// <summary>
        /// The corresponding data source
        /// </summary>
        public SeriesOfMeasurementViewModel Series
        {
            get
            {
                return m_Series;
            }
            protected set
            {
                if (value == m_Series)
                {
                    return;
                }

                // Detaches from the previous series first so it no longer forwards data to this
                // entry.
                this.Unsubscribe();

                if (value != null)
                {
                    value.NewDataArrived += this.Series_NewDataArrived;
                }

                // Assigned after subscribing so Unsubscribe always acts on the series that
                // currently holds the handler.
                m_Series = value;

                this.OnPropertyChanged(() => this.Series);
            }
        }

        /// <summary>
        /// Tells whether the diagram is visible in the diagram or not
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                if (value == m_Visible)
                {
                    return;
                }

                // The field changes before listeners are told, so handlers of VisibilityChanged
                // read the new value.
                m_Visible = value;
                this.OnPropertyChanged(() => this.IsVisible);

                if (this.VisibilityChanged != null)
                {
                    this.VisibilityChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Tells whether the quality is taken into account
        /// </summary>
        public bool UseQuality
        {
            get
            {
                return m_UseQuality;
            }
            set
            {
                if (value == m_UseQuality)
                {
                    return;
                }

                m_UseQuality = value;
                this.OnPropertyChanged(() => this.UseQuality);

                if (this.QualityChanged != null)
                {
                    this.QualityChanged(this, new EventArgs());
                }
            }
        }

        public virtual double YMin
        {
            get
            {
                // Needs a series with a data series; a null Series throws here.
                return (double)this.Series.DataSeries.YMin;
            }
        }

        public virtual double YMax
        {
            get
            {
                return (double)this.Series.DataSeries.YMax;
            }
        }

        #endregion //Properties

        #region OnXXX

        /// <summary>
        /// Is called when new data for the series has been arrived
        /// </summary>
        protected virtual void OnNewSeriesDataArrived(DateTime[] times, float[] values)
        {
        }

        #endregion //OnXXX

        #region Unsubscribe

        /// <summary>
        /// Unsubscribes the event
        /// </summary>
        public void Unsubscribe()
        {
            // The Series setter may leave the series null, so there is nothing to detach then.
            if (m_Series == null)
            {
                return;
            }

            m_Series.NewDataArrived -= this.Series_NewDataArrived;
        }

        #endregion //Unsubscribe

        #region SetXXX

        /// <summary>
        /// Unlike the UseQuality setter, this always raises PropertyChanged and never raises
        /// QualityChanged.
        /// </summary>
        public void SetQuality(bool quality)
        {
            m_UseQuality = quality;
            this.OnPropertyChanged(() => this.UseQuality);
        }

        #endregion //SetXXX

        #region Event Handlers

        /// <summary>
        /// A new data set has arrived in the database series
        /// </summary>
        private void Series_NewDataArrived(object sender, NewDataArrivedEventArgs e)
        {
            // Forwards only the times and values, so derived entries see no other part of the
            // event arguments.
            this.OnNewSeriesDataArrived(e.Times, e.Values);
        }

        #endregion //Event Handlers
    }
}
