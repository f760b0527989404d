/*
 * Wraps one logger channel for the UI, identified only by its channel id, and links it to its
 * measurement point, calculation channel, channel info and primary measurement series. The
 * data-set constructor chains to the id-only one first, so the property list and ChannelData exist
 * before the channel's setup is looked up and copied into ChannelData. The primary series is
 * picked later by SetPrimarySeries from a series list the caller supplies. Equality and hashing
 * use ChannelId alone, so two instances with the same id count as the same channel in collections.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace LordeNo.UI.Common
{
    public class ChannelViewModel : ViewModelBase, IEquatable<ChannelViewModel>, IDisposable
    {
        private SeriesOfMeasurementViewModel m_PrimarySeries = null;

        private DataSetViewModel m_DataSet = null;

        /// <summary>
        /// The LogicSetup lookups run after the chained constructor, so ChannelData is already
        /// created when SetChannelInfoProperties fills it.
        /// </summary>
        public ChannelViewModel(DataSetViewModel dataSet, string channelId, EChannelType channelType) : this(channelId, channelType)
        {
            m_DataSet = dataSet;

            ILogicSetup setup = m_DataSet.DataSet.LogicSetup;


            MeasurementPoint = setup.GetMeasurementPointForChannel(channelId);
            LogicCalculationChannel = setup.GetLogicCalculationChannel(channelId);

            SetChannelInfoProperties();
        }

        /// <summary>
        /// Without a data set, m_DataSet stays null and the measurement point and calculation
        /// channel are never assigned. SetPrimarySeries then returns without changing anything.
        /// </summary>
        public ChannelViewModel(string channelId, EChannelType channelType) : base("")
        {
            ChannelId = channelId;
            ChannelType = channelType;

            Properties = new ObservableCollection<MeasurementPropertyViewModel>();

            ChannelData = new ChannelData(channelId, channelType, ViewModelBase.Logic.EditStateValueProvider);
        }


        /// <summary>
        /// Assigning PrimarySeries through its setter raises a change notification if a series was
        /// set.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                Properties.Clear();
               
                PrimarySeries = null;
                MeasurementPoint = null;
                LogicCalculationChannel = null;

                m_DataSet = null;
            }
        }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }


        public ILogicMeasurementPoint MeasurementPoint { get; private set; }
        public ILogicCalculationChannel LogicCalculationChannel { get; private set; }

        public string ChannelId { get; private set; }
        public EChannelType ChannelType { get; private set; }

        public ChannelData ChannelData { get; private set; }

        public ObservableCollection<MeasurementPropertyViewModel> Properties { get; private set; }

        public SeriesOfMeasurementViewModel PrimarySeries
        {
            get { return m_PrimarySeries; }
            set
            {
                // Assigning the current value again returns early, so no notification is raised.
                if (m_PrimarySeries == value)
                    return;

                m_PrimarySeries = value;

                OnPropertyChanged(() => PrimarySeries);
            }
        }

        public bool IsCalculationChannel { get { return ChannelType == EChannelType.Calculation; } }


        public void AddMeasurementProperty(MeasurementPropertyViewModel newValue)
        {
            // Duplicates are skipped, as judged by the property view model's own equality.
            if (!Properties.Contains(newValue))
                Properties.Add(newValue);            
        }

        public void SetChannelInfoProperties()
        {
            // Only physical and calculation channels carry channel info; other types keep ChannelData
            // unchanged.
            if (ChannelType != EChannelType.Physical && ChannelType != EChannelType.Calculation)
                return;

            ChannelData.Set(m_DataSet, MeasurementPoint, LogicCalculationChannel);
        }

        /// <summary>
        /// Uses the same channel-type filter as SetChannelInfoProperties.
        /// </summary>
        public void UpdateIsLoggedProperty()
        {
            if (ChannelType != EChannelType.Physical && ChannelType != EChannelType.Calculation)
                return;

            ChannelData.UpdateIsLogged(m_DataSet);
        }

        public void SetPrimarySeries(ObservableCollection<SeriesOfMeasurementViewModel> series)
        {
            if (m_DataSet == null)
                return;

            ILogicSetup setup =  m_DataSet.DataSet.LogicSetup;

            if (setup == null)
                return;

            // The setup is asked again on each call, so a changed primary measure is picked up the
            // next time this runs.
            ELoggerCol primaryCol = setup.GetPrimaryMeasure(ChannelId);

            // ELoggerCol.NoCol means there is no primary measure, so any earlier series is dropped.
            if (primaryCol == ELoggerCol.NoCol)
            {
                PrimarySeries = null;
                return;
            }

            // Takes the first series whose channel id equals this one and whose property is the
            // primary column. If none matches, PrimarySeries becomes null.
            PrimarySeries = series.FirstOrDefault((oneElem) => (oneElem.Channel.ChannelId == ChannelId) && (oneElem.Property.MeasurementProperty == primaryCol));
        }

        public override string ToString()
        {
            return ChannelId;
        }

        public override int GetHashCode()
        {
            // Hashes only ChannelId, which keeps it consistent with Equals.
            return ChannelId.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ChannelViewModel);
        }
        public bool Equals(ChannelViewModel other)
        {
            if (other == null)
                return false;

            // Ordinal string comparison of the ids. Every other field, such as ChannelType, is
            // ignored.
            return other.ChannelId.Equals(ChannelId);
        }
    }
}
