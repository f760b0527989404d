/*
 * Edits the report header details, which live in CurrentConfig.ReportView.HeaderInfos, and keeps a
 * recently-used list of earlier header sets. Each field setter writes to the config, raises
 * PropertyChanged and then raises HeaderDetailsChanged, unless m_SupressDetailsChangedEvent is
 * set. Batch updates (LRU selection, Clear, SetMeterNames) set that flag so each field does not
 * fire its own event; LRU selection and Clear then raise one event at the end. The LRU entries are
 * stored in the config's LeastRecentlyUsedHeaderInfos and mirrored, newest first, into
 * LRUHeaderInfos by UpdateLRUList.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class HeaderInfosViewModel : SelectionViewModelBase
    {
        #region constructor

        public HeaderInfosViewModel()
            : base("")
        {
            // The collection must exist before UpdateLRUList runs, because that method clears and
            // refills this instance.
            LRUHeaderInfos = new ObservableCollection<HeaderInfoViewModel>();
            // Seeds the default-unit sound speed from the config, so the getter can convert it
            // once a data set with a sound-speed unit is active.
            m_ComputedSoundSpeedInDefaultUnit = CurrentConfig.ReportView.HeaderInfos.ComputedSOS;
            IsLRUOpen = false;
            UpdateLRUList();
        }

        #endregion

        #region fields

        /// <summary>
        /// Upper bound on stored LRU entries; AddCurrentHeaderDetailsToLRU trims down to it.
        /// </summary>
        private const int MaxLRUs = 20;

        private ObservableCollection<HeaderInfoViewModel> m_LRUHeaderInfos;
        private bool m_IsLRUOpen;

        /// <summary>
        /// Stays null after every selection, because the SelectedLRU setter resets it once the
        /// entry's values are copied.
        /// </summary>
        private HeaderInfoViewModel m_SelectedLRU;

        /// <summary>
        /// Supress OnHeaderDetailsChanged event.
        /// </summary>
        private bool m_SupressDetailsChangedEvent;

        /// <summary>
        /// double storage to prevent rounding errors
        /// </summary>
        private double m_ComputedSoundSpeedInDefaultUnit;

        #endregion

        #region events

        /// <summary>
        /// Raised with RequireUpdateEventArgs(EReportUpdateCharts.None, true) whenever a header
        /// field changes outside a suppressed batch.
        /// </summary>
        public event EventHandler<RequireUpdateEventArgs> HeaderDetailsChanged;

        #endregion

        #region properties

        public string StationName
        {
            get { return CurrentConfig.ReportView.HeaderInfos.StationName; }
            set
            {
                CurrentConfig.ReportView.HeaderInfos.StationName = value;
                OnPropertyChanged(() => StationName);
                OnHeaderDetailsChanged();
            }
        }

        public string Company
        {
            get { return CurrentConfig.ReportView.HeaderInfos.Company; }
            set
            {
                CurrentConfig.ReportView.HeaderInfos.Company = value;
                OnPropertyChanged(() => Company);
                OnHeaderDetailsChanged();
            }
        }

        public string MeterName
        {
            get { return CurrentConfig.ReportView.HeaderInfos.MeterName; }
            set
            {
                CurrentConfig.ReportView.HeaderInfos.MeterName = value;
                OnPropertyChanged(() => MeterName);
                OnHeaderDetailsChanged();
            }
        }

        public string LocationTag
        {
            get { return CurrentConfig.ReportView.HeaderInfos.LocationTag; }
            set
            {
                CurrentConfig.ReportView.HeaderInfos.LocationTag = value;
                OnPropertyChanged(() => LocationTag);
                OnHeaderDetailsChanged();
            }
        }

        //computed sound speed
        public string ComputedSoundSpeedFormat
        {
            get
            { 
                var unit = GetSoundSpeedUnit();
                if (unit == null)
                    return "F0";
                // For example, a unit with 1 decimal place yields "F1"; with no unit, "F0" is
                // used.
                return string.Format("F{0}",unit.DecimalPlaces);
            }
        }
        public double ComputedSoundSpeed
        {
            get
            {
                var unit = GetSoundSpeedUnit();
                if (unit == null)
                    return 0;
                // Converts the stored default-unit number into the active sound-speed unit on each
                // read, so the number shown always matches the current unit.
                return unit.FromDefaultValue(m_ComputedSoundSpeedInDefaultUnit, false);
            }
            set
            {
                var unit = GetSoundSpeedUnit();
                // With no unit, the assigned value is dropped: nothing is stored and no
                // notification or event is raised.
                if (unit == null)
                    return;
                // Stores the value in the default unit both in the field and in the config, so a
                // later unit change re-converts it from the stored number.
                m_ComputedSoundSpeedInDefaultUnit = unit.ToDefaultValue(value, false);
                CurrentConfig.ReportView.HeaderInfos.ComputedSOS = m_ComputedSoundSpeedInDefaultUnit;
                OnPropertyChanged(() => ComputedSoundSpeed);
                OnHeaderDetailsChanged();
            }
        }
        public string ComputedSoundSpeedUnit
        {
            get
            {
                // Returns an empty string when there is no active data set or no unit, so the
                // label next to the value stays blank.
                if (!HasActiveDataSet)
                    return string.Empty;
                var unit = GetSoundSpeedUnit();
                if(unit == null)
                    return string.Empty;
                return Localizator.GetGPPUnit(unit);
            }
        }

        public string Technician
        {
            get { return CurrentConfig.ReportView.HeaderInfos.Technician; }
            set
            {
                CurrentConfig.ReportView.HeaderInfos.Technician = value;
                OnPropertyChanged(() => Technician);
                OnHeaderDetailsChanged();
            }
        }

        public ObservableCollection<HeaderInfoViewModel> LRUHeaderInfos
        {
            get
            {
                return m_LRUHeaderInfos;
            }
            private set
            {
                // Assigning the same instance raises no notification.
                if (m_LRUHeaderInfos == value)
                    return;
                m_LRUHeaderInfos = value;
                OnPropertyChanged(() => LRUHeaderInfos);
            }
        }

        public bool IsLRUOpen
        {
            get
            {
                return m_IsLRUOpen;
            }
            set
            {
                if (m_IsLRUOpen == value)
                    return;
                m_IsLRUOpen = value;
                OnPropertyChanged(() => IsLRUOpen);
            }
        }

        public HeaderInfoViewModel SelectedLRU
        {
            get
            {
                return m_SelectedLRU;
            }
            set
            {
                // A null assignment is ignored and leaves the current fields and the list
                // unchanged.
                if (value == null)
                    return;

                // Suppresses the per-field HeaderDetailsChanged events while the six values are
                // copied; one event is raised at the end instead.
                m_SupressDetailsChangedEvent = true;
                StationName = value.StationName;
                Company = value.Company;
                MeterName = value.MeterName;
                LocationTag = value.LocationTag;
                // The entry's ComputedSOS is already converted into the active unit, and this
                // setter converts it back with the same unit, so the stored default-unit value
                // round-trips.
                ComputedSoundSpeed = value.ComputedSOS;
                Technician = value.Technician;
                m_SupressDetailsChangedEvent = false;

                // The selection is not kept; the getter returns null again, and the list is
                // rebuilt from the config.
                m_SelectedLRU = null;

                UpdateLRUList();
                OnPropertyChanged(() => SelectedLRU);
                // Closes the dropdown, then raises the single HeaderDetailsChanged event for the
                // whole copy.
                IsLRUOpen = false;
                OnHeaderDetailsChanged();
            }
        }

        /// <summary>
        /// True, if LRU list is filled
        /// </summary>
        public bool IsLRUFilled
        {
            get
            {
                // Reflects the mirrored collection; UpdateLRUList raises the change notification
                // for this property after each rebuild.
                if (m_LRUHeaderInfos.Count == 0)
                    return false;
                return true;
            }
        }
        public bool KeepHeaderDetails
        {
            get
            {
                return CurrentConfig.ReportView.KeepHeaderDetails;
            }
            set
            {
                // An unchanged value returns early and raises no PropertyChanged. While this flag
                // is true, Clear and SetMeterNames leave the header fields untouched.
                if (value == CurrentConfig.ReportView.KeepHeaderDetails)
                    return;
                CurrentConfig.ReportView.KeepHeaderDetails = value;
                OnPropertyChanged(() => KeepHeaderDetails);
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Initializes the HeaderInfo, after data set is loaded and opened
        /// </summary>
        public void Initialize()
        {
            // All config writes in this block run inside a SuspendChangeNotifications scope that
            // ends when the using block is disposed. The method reads ActiveDataSet without a
            // HasActiveDataSet check, so it expects a loaded data set.
            using (ConfigManager.SuspendChangeNotifications(false))
            {
                string meterName = string.Empty;
                string locationTag = string.Empty;
                ILogicSetup logicSetup = ActiveDataSet.DataSet.LogicSetup;
                // An active calculation channel takes priority: the meter name and location tag
                // come from the first one's measuring point.
                if (logicSetup.AllActiveCalculationChannelsNames.Any())
                {
                    // maximum should be one 
                    ILogicCalculationChannel logicChannel = logicSetup.GetLogicCalculationChannel(logicSetup.AllActiveCalculationChannelsNames.First());
                    if (logicChannel != null)
                    {
                        // MeasuringPointName becomes the meter name, and MeasuringPointId becomes
                        // the location tag.
                        meterName = logicChannel.Measure.MeasuringPointName.Value;
                        locationTag = logicChannel.Measure.MeasuringPointId.Value;
                    }
                }
                else if (logicSetup.AllActivePhysicalChannelNames.Count() == 1)
                {
                    // no calculation channel active, but one physical channel
                    ILogicMeasurementPoint logicChannel = logicSetup.GetMeasurementPointForChannel(logicSetup.AllActivePhysicalChannelNames.First());
                    if (logicChannel != null)
                    {
                        meterName = logicChannel.Measure.MeasuringPointName.Value;
                        locationTag = logicChannel.Measure.MeasuringPointId.Value;
                    }
                }

                // If neither branch applies (for example, two physical channels and no calculation
                // channel), empty strings are passed here, which clear both fields unless the
                // details are being kept.
                SetMeterNames(meterName, locationTag);
            }

            // Runs after the notification scope ends, so the list is rebuilt from the config as it
            // stands after the update.
            UpdateLRUList();
        }

        /// <summary>
        /// Clears the HeaderInfo and the known filled details
        /// </summary>
        /// <remarks>
        /// Does nothing if the header details are to be kept
        /// </remarks>
        public void Clear()
        {
            // Keeping header details makes Clear a no-op, including for the sound speed.
            if (CurrentConfig.ReportView.KeepHeaderDetails)
                return;

            using (ConfigManager.SuspendChangeNotifications(false))
            {
                m_SupressDetailsChangedEvent = true;
                StationName = string.Empty;
                Company = string.Empty;
                MeterName = string.Empty;
                LocationTag = string.Empty;
                // With no active data set, this assignment is dropped by the setter, so the stored
                // sound speed keeps its value.
                ComputedSoundSpeed = 0;
                Technician = string.Empty;
                m_SupressDetailsChangedEvent = false;
                // Raised after the flag is reset, so listeners get exactly one
                // HeaderDetailsChanged event for the whole clear.
                OnHeaderDetailsChanged();
            }
        }

        public void AddCurrentHeaderDetailsToLRU()
        {
            // skip empty data
            if (string.IsNullOrEmpty(StationName) && string.IsNullOrEmpty(Company) && string.IsNullOrEmpty(MeterName) && string.IsNullOrEmpty(LocationTag) && m_ComputedSoundSpeedInDefaultUnit == 0 && string.IsNullOrEmpty(Technician))
                return;

            // This collection holds the persisted entries; LRUHeaderInfos is only rebuilt from it.
            ILeastRecentlyUsedHeaderDetails lru = CurrentConfig.ReportView.LeastRecentlyUsedHeaderInfos;

            using (ConfigManager.SuspendChangeNotifications(false))
            {
                // check if the headerInfo is already in the current LRU
                IHeaderDetails alreadyAdded = lru.HeaderInfos.FirstOrDefault(oneElem => 
                    oneElem.StationName == StationName &&
                    oneElem.Company == Company &&
                    oneElem.MeterName == MeterName &&
                    oneElem.LocationTag == LocationTag &&
                    oneElem.ComputedSOS == m_ComputedSoundSpeedInDefaultUnit &&
                    oneElem.Technician == Technician);
                // An identical entry is removed before the new one is added, so repeating a header
                // moves it to the newest place instead of duplicating it. The sound speed is
                // compared exactly, in the default unit.
                if (alreadyAdded != null)
                {
                    lru.DeleteHeaderInfo(alreadyAdded);
                }

                // add the header
                IHeaderDetails newHeaderDetails = lru.AddNewHeaderInfo();
                newHeaderDetails.StationName = StationName;
                newHeaderDetails.Company = Company;
                newHeaderDetails.MeterName = MeterName;
                newHeaderDetails.LocationTag = LocationTag;
                newHeaderDetails.ComputedSOS = m_ComputedSoundSpeedInDefaultUnit;
                newHeaderDetails.Technician = Technician;

                // check if the lru has to much entries
                if (lru.HeaderInfos.Count > MaxLRUs)
                {
                    // Removes the entry at index 0, which UpdateLRUList shows last. Only one entry
                    // is removed per call; for example, 21 entries become 20.
                    lru.DeleteHeaderInfo(lru.HeaderInfos[0]);
                }
            }

            UpdateLRUList();
        }

        private void UpdateLRUList()
        {
            ILeastRecentlyUsedHeaderDetails lru = CurrentConfig.ReportView.LeastRecentlyUsedHeaderInfos;

            m_LRUHeaderInfos.Clear();
            // Walks the config list backwards, so the last stored entry comes first; for example,
            // stored [A, B, C] are shown as [C, B, A].
            for (int i = lru.HeaderInfos.Count - 1 ; i>= 0; i--)
            {
                // Each row is a new HeaderInfoViewModel copy; the collection instance itself is
                // reused, so LRUHeaderInfos raises no change notification.
                HeaderInfoViewModel headerInfo = new HeaderInfoViewModel(lru.HeaderInfos[i]);
                m_LRUHeaderInfos.Add(headerInfo);
            }

            OnPropertyChanged(() => IsLRUFilled);
        }

        private void SetMeterNames(string meterName, string locationTag)
        {
            // if we keep the changes in the header details, dont change the meter names
            if (KeepHeaderDetails)
                return;

            // If both values are already current, it returns without touching the config.
            if (meterName == MeterName && locationTag == LocationTag)
                return;

            // Meter name and location tag changes from Initialize raise PropertyChanged but no
            // HeaderDetailsChanged, because events are suppressed here.
            m_SupressDetailsChangedEvent = true;
            MeterName = meterName;
            LocationTag = locationTag;
            m_SupressDetailsChangedEvent = false;
        }

        private void OnHeaderDetailsChanged()
        {
            if (m_SupressDetailsChangedEvent)
                return;

            if (HeaderDetailsChanged != null)
            {
                HeaderDetailsChanged(this,  new RequireUpdateEventArgs(EReportUpdateCharts.None, true));
            }
        }

        private IUnit GetSoundSpeedUnit()
        {
            // Returns null without an active data set; callers fall back to 0, "F0" or an empty
            // string.
            if (!HasActiveDataSet)
                return null;
            return ActiveDataSet.DataSet.GetLordeNoUnit(GPP.SoundSpeed);
        }
        #endregion methods
    }
}
