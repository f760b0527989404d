/*
 * Lets a user pick a display unit for each of eight named channels (A, B, C, D, Y, Z, S, T). Each
 * channel is backed by the first config whose Channel string matches, if there is one. The
 * per-channel properties read and write that config through GetSelectedUnit and SetSelectedUnit.
 * Each write runs while change notifications on the global units config are suspended, then raises
 * property changes for the channel and for SelectedUnitAll, and can also raise
 * ConfigurationChanged. The DeviceUnit properties show the unit that the active data set's logic
 * setup picks for each channel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.UI.Common;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Localization;

namespace LordeNo.UI.Configuration
{
    public class ChannelUnitViewModel : SelectionViewModelBase
    {
        /// <summary>
        /// Placeholder returned by SelectedUnitAll, instead of any entry of UnitsList, when there
        /// are no configs or the channels disagree.
        /// </summary>
        private readonly UnitViewModel m_NoUnit;
        /// <summary>
        /// A copy of the configs passed to the constructor. Per-channel lookups take the first
        /// config with a matching Channel, so later configs with the same channel are only reached
        /// by the SelectedUnitAll setter.
        /// </summary>
        private readonly List<IChannelUnitConfig> m_Configs;
        private ObservableCollection<UnitViewModel> m_UnitsList;

        public string DeviceUnitA
        {
            get { return GetDeviceUnitName("A"); }
        }

        public string DeviceUnitB
        {
            get { return GetDeviceUnitName("B"); }
        }

        public string DeviceUnitC
        {
            get { return GetDeviceUnitName("C"); }
        }

        public string DeviceUnitD
        {
            get { return GetDeviceUnitName("D"); }
        }

        public string DeviceUnitY
        {
            get { return GetDeviceUnitName("Y"); }
        }

        public string DeviceUnitZ
        {
            get { return GetDeviceUnitName("Z"); }
        }

        public string DeviceUnitS
        {
            get { return GetDeviceUnitName("S"); }
        }

        public string DeviceUnitT
        {
            get { return GetDeviceUnitName("T"); }
        }

        public GPP GPP { get; private set; }

        public UnitViewModel SelectedUnitA
        {
            get { return GetSelectedUnit("A"); }
            set { SetSelectedUnit("A", value, true); }
        }

        public UnitViewModel SelectedUnitB
        {
            get { return GetSelectedUnit("B"); }
            set { SetSelectedUnit("B", value, true); }
        }

        public UnitViewModel SelectedUnitC
        {
            get { return GetSelectedUnit("C"); }
            set { SetSelectedUnit("C", value, true); }
        }

        public UnitViewModel SelectedUnitD
        {
            get { return GetSelectedUnit("D"); }
            set { SetSelectedUnit("D", value, true); }
        }

        public UnitViewModel SelectedUnitY
        {
            get { return GetSelectedUnit("Y"); }
            set { SetSelectedUnit("Y", value, true); }
        }

        public UnitViewModel SelectedUnitZ
        {
            get { return GetSelectedUnit("Z"); }
            set { SetSelectedUnit("Z", value, true); }
        }

        public UnitViewModel SelectedUnitS
        {
            get { return GetSelectedUnit("S"); }
            set { SetSelectedUnit("S", value, true); }
        }

        public UnitViewModel SelectedUnitT
        {
            get { return GetSelectedUnit("T"); }
            set { SetSelectedUnit("T", value, true); }
        }

        public UnitViewModel SelectedUnitAll
        {
            get
            {
                if (m_Configs.Count == 0)
                {
                    return m_NoUnit;
                }

                // Counts the configs whose SelectedUnitId equals the first one's. For example, ids
                // 4, 4, 7 give a count of 2 against 3 configs, so the placeholder is returned.
                // UseUnitAsSelectedInXML is not compared here.
                if (m_Configs.Count != m_Configs.Count(oneElem => oneElem.SelectedUnitId == m_Configs[0].SelectedUnitId))
                {
                    // not all matching
                    return m_NoUnit;
                }

                // All ids agree, so the first config's channel stands for the shared selection.
                return GetSelectedUnit(m_Configs[0].Channel);
            }
            set
            {
                // The outer suspension covers every per-channel write. Passing false keeps
                // SetSelectedUnit from raising ConfigurationChanged, so it fires once below rather
                // than once per channel.
                using (ConfigManager.SuspendChangeNotifications(ConfigManager.CurrentConfiguration.GlobalConfig.UnitsConfig))
                {
                    foreach (var config in m_Configs)
                    {
                        SetSelectedUnit(config.Channel, value, false);
                    }
                }

                OnConfigurationChanged();
            }
        }

        public ObservableCollection<UnitViewModel> UnitsList
        {
            get { return m_UnitsList; }
            private set
            {
                m_UnitsList = value;
                OnPropertyChanged(() => UnitsList);
            }
        }

        public event EventHandler<EventArgs> ConfigurationChanged;

        public ChannelUnitViewModel(GPP gpp, IEnumerable<IChannelUnitConfig> configs)
            : base("")
        {
            m_NoUnit = new UnitViewModel("");

            GPP = gpp;
            m_Configs = new List<IChannelUnitConfig>(configs);
            UnitsList = new ObservableCollection<UnitViewModel>();

            // userinterface transmitter unit
            UnitsList.Add(new UnitViewModel(Localizator.GetText(ECategory.SMLS, "CommonTransmitter")));

            // fill units
            var units = LordeNo.Definitions.Units.GetGPPUnits(gpp);
            foreach (var unit in units)
            {
                var name = Localizator.GetGPPUnit(unit);
                // Units whose localized name is "?" never reach UnitsList, so a config that points
                // at one of them reads back as null from GetSelectedUnit.
                if (name == "?")
                    continue;

                UnitsList.Add(new UnitViewModel(unit));
            }
        }

        protected void OnConfigurationChanged()
        {
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null when no config has this channel. When the config's flag is set, the entry
        /// marked IsDefaultUnit wins regardless of SelectedUnitId. Otherwise the entry with the
        /// matching Id is returned, or null if there is none.
        /// </summary>
        private UnitViewModel GetSelectedUnit(string channel)
        {
            var config = m_Configs.FirstOrDefault(oneElem => oneElem.Channel == channel);
            if (config == null)
            {
                return null;
            }

            if (config.UseUnitAsSelectedInXML == true)
            {
                return UnitsList.FirstOrDefault(oneElem => oneElem.IsDefaultUnit);
            }

            return UnitsList.FirstOrDefault(oneElem => oneElem.Id == config.SelectedUnitId);
        }

        /// <summary>
        /// A default entry is stored as flag true with id -1, and any other entry as flag false
        /// with its own Id. channelUnitViewModel must not be null, because IsDefaultUnit is read
        /// from it.
        /// </summary>
        private void SetSelectedUnit(string channel, UnitViewModel channelUnitViewModel, bool triggerConfigChanged)
        {
            var config = m_Configs.FirstOrDefault(oneElem => oneElem.Channel == channel);
            if (config == null)
            {
                return;
            }

            using (ConfigManager.SuspendChangeNotifications(ConfigManager.CurrentConfiguration.GlobalConfig.UnitsConfig))
            {
                if (channelUnitViewModel.IsDefaultUnit)
                {
                    config.UseUnitAsSelectedInXML = true;
                    config.SelectedUnitId = -1;
                }
                else
                {
                    config.UseUnitAsSelectedInXML = false;
                    config.SelectedUnitId = channelUnitViewModel.Id;
                }
            }

            // The name is built from the channel, so channel "B" raises "SelectedUnitB".
            // SelectedUnitAll is raised too, because a change to any one channel can change
            // whether all channels agree.
            OnPropertyChanged("SelectedUnit" + channel);
            OnPropertyChanged(() => SelectedUnitAll);

            if (triggerConfigChanged)
            {
                OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Returns "-" when no config has this channel (this is checked before the data set), ""
        /// when there is no active data set, "--" when the selector yields no unit or an undefined
        /// GPP, and otherwise the unit's localized name.
        /// </summary>
        private string GetDeviceUnitName(string channelId)
        {
            var config = m_Configs.FirstOrDefault(oneElem => oneElem.Channel == channelId);
            if (config == null)
            {
                return "-";
            }

            if (!HasActiveDataSet)
            {
                return "";
            }

            var logic = ActiveDataSet.DataSet.LogicSetup;
            // The config's GlobalPhysicalProperty is cast to GPP and passed to the selector
            // together with the channel id.
            var unit = logic.UnitSelector.GetUnit((GPP)config.GlobalPhysicalProperty, channelId);
            if (unit == null || unit.GPP == GPP.Undef)
            {
                return "--";
            }

            return Localizator.GetGPPUnit(unit);
        }
    }
}
