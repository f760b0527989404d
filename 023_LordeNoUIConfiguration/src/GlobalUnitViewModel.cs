/*
 * Lets the user pick the global unit for one physical property and writes the choice into the unit
 * configuration. The list starts with the transmitter entry, followed by each unit of the property
 * that has a localized name. The selection is read back from the configuration on every access, so
 * no local copy is kept.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Configuration
{
    /// <summary>
    /// The unit chosen for one physical property, used where no channel unit applies. The list
    /// holds the transmitter entry and every unit of the property, as in ChannelUnitViewModel.
    /// </summary>
    public class GlobalUnitViewModel : ViewModelBase
    {
        private readonly IUnitConfig m_Config;

        public GlobalUnitViewModel(IUnitConfig config)
            : base(Localizator.GetGPP((GPP)config.GlobalPhysicalProperty))
        {
            m_Config = config;
            GPP = (GPP)config.GlobalPhysicalProperty;
            Name = Localizator.GetGPP(GPP);

            UnitsList = new ObservableCollection<UnitViewModel>();
            UnitsList.Add(new UnitViewModel(Localizator.GetText(ECategory.SMLS, "CommonTransmitter")));
            foreach (var unit in LordeNo.Definitions.Units.GetGPPUnits(GPP))
            {
                // Units for which the localizer returns "?" are not offered.
                if (Localizator.GetGPPUnit(unit) == "?")
                    continue;

                UnitsList.Add(new UnitViewModel(unit));
            }
        }

        public event EventHandler<EventArgs> ConfigurationChanged;

        public GPP GPP { get; private set; }

        public string Name { get; private set; }

        public ObservableCollection<UnitViewModel> UnitsList { get; private set; }

        /// <summary>
        /// The transmitter entry stands for "unit as selected in the setup" (no unit id).
        /// </summary>
        public UnitViewModel SelectedUnit
        {
            get
            {
                // When the configuration keeps the unit of the setup, the transmitter entry is
                // selected. Otherwise the entry with the stored id is selected, or null if no
                // entry in the list has that id.
                if (m_Config.UseUnitAsSelectedInXML)
                    return UnitsList.FirstOrDefault(u => u.IsDefaultUnit);

                return UnitsList.FirstOrDefault(u => u.Id == m_Config.SelectedUnitId);
            }
            set
            {
                if (value == null)
                    return;

                // Both fields are written while change notifications of the global units
                // configuration are suspended, so no notification is sent between the two writes.
                using (ConfigManager.SuspendChangeNotifications(CurrentConfig.GlobalConfig.UnitsConfig))
                {
                    m_Config.UseUnitAsSelectedInXML = value.IsDefaultUnit;
                    // -1 marks "no unit id", the same value as the Id of the transmitter entry.
                    m_Config.SelectedUnitId = value.IsDefaultUnit ? -1 : value.Id;
                }

                OnPropertyChanged(() => SelectedUnit);
                if (ConfigurationChanged != null)
                    ConfigurationChanged(this, EventArgs.Empty);
            }
        }
    }
}
