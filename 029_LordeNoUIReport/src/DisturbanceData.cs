/*
 * One editable disturbance row for the report: a localized disturbance type, a before or after
 * position, a channel selection and a distance to the measuring point. The position and type
 * choice lists belong to each instance. The channel choices are a static list shared by all
 * instances and set through SetChannelsForSelection. The distance is stored in the data set's
 * default length unit and converted to and from the active data set's length unit on each get and
 * set. DistanceInDefaultUnit exposes the stored value unconverted so it can be written back to
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class DisturbanceData : SelectionViewModelBase
    {
        /// <summary>
        /// Static, so every instance's ChannelsValues returns the same list; setting ChannelsValues
        /// on one instance replaces it for all, though only that instance raises the change.
        /// </summary>
        private static ObservableCollection<string> s_ChannelsValues;     

        private string m_Channels;
        private string m_Position;
        private string m_Disturbance;
        /// <summary>
        /// Kept in the default length unit, not the displayed one.
        /// </summary>
        private double m_Distance;

        private ObservableCollection<string> m_PositionValues;
        private ObservableCollection<string> m_DisturbanceValues;
        
        public DisturbanceData() : base("")
        {
            m_PositionValues = new ObservableCollection<string>();
            m_PositionValues.Add(Localizator.GetText(ECategory.ReportViewSettings, "ReportViewSettingsDisturbancesPositionBefore"));
            m_PositionValues.Add(Localizator.GetText(ECategory.ReportViewSettings, "ReportViewSettingsDisturbancesPositionAfter"));
            // New rows start at index 0, the position read with the Before key, and at the first
            // disturbance type.
            m_Position = m_PositionValues[0];
            
            this.FillDisturbanceValues();
            m_Disturbance = m_DisturbanceValues[0];

            // The channel selection stays null when no channel list has been set yet or the list
            // is empty.
            if (s_ChannelsValues != null && s_ChannelsValues.Count > 0)
            {
                m_Channels = s_ChannelsValues[0];
            }
        }

        public DisturbanceData(IDisturbance disturbance) : base("")
        {
            m_PositionValues = new ObservableCollection<string>();
            m_PositionValues.Add(Localizator.GetText(ECategory.ReportViewSettings, "ReportViewSettingsDisturbancesPositionBefore"));
            m_PositionValues.Add(Localizator.GetText(ECategory.ReportViewSettings, "ReportViewSettingsDisturbancesPositionAfter"));

            this.FillDisturbanceValues();
            Disturbance = disturbance.Description;
            // A true flag maps to index 0 (the Before entry), false to index 1, so this relies on
            // the add order above.
            Position = disturbance.IsInFrontOfMeasuringPoint ? PositionValues[0] : PositionValues[1];
            Channels = disturbance.Channels;
            // Written straight to the field: the stored distance is already in the default unit,
            // so the setter's conversion, and its drop when no data set is active, are bypassed.
            m_Distance = disturbance.DistanceToMeasuringPoint;
        }

        /// <summary>
        /// Builds the shared channel choices: each given name in order, plus, when there are two or
        /// more, one extra entry joining all names with no separator, e.g. A and B give A, B, AB.
        /// Null or empty input gives an empty list, not null.
        /// </summary>
        public static void SetChannelsForSelection(IEnumerable<string> physicalChannels)
        {
            var totalChannelName = string.Empty;
            var channelList = new List<string>();
            if(physicalChannels != null)
            {
                foreach(var channel in physicalChannels)
                {
                    channelList.Add(channel);
                    totalChannelName += channel;
                }
            }

            if(channelList.Count > 1)
            {
                channelList.Add(totalChannelName);
            }

            s_ChannelsValues = new ObservableCollection<string>(channelList);
        }
        
        public string Channels
        {
            get
            {
                return m_Channels;
            }
            set
            {
                m_Channels = value;
                OnPropertyChanged(() => Channels);
            }
        }

        public ObservableCollection<string> ChannelsValues
        {
            get
            {
                return s_ChannelsValues;
            }
            set
            {
                s_ChannelsValues = value;
                OnPropertyChanged(() => ChannelsValues);
            }
        }
               
        public string Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
                OnPropertyChanged(() => Position);
            }
        }

        public ObservableCollection<string> PositionValues
        {
            get
            {
                return m_PositionValues;
            }
            set
            {
                m_PositionValues = value;
                OnPropertyChanged(() => PositionValues);
            }
        }

        public string Disturbance
        {
            get
            {
                return m_Disturbance;
            }
            set
            {
                m_Disturbance = value;
                OnPropertyChanged(() => Disturbance);
            }
        }

        public ObservableCollection<string> DisturbanceValues
        {
            get
            {
                return m_DisturbanceValues;
            }
            set
            {
                m_DisturbanceValues = value;
                OnPropertyChanged(() => DisturbanceValues);
            }
        }

        public double Distance
        {
            get
            {
                // Without an active data set, or without a length unit, the stored value is shown
                // unconverted.
                var distanceUnit = GetDistanceUnit();
                if (distanceUnit == null)
                {
                    return m_Distance;
                }
                return distanceUnit.FromDefaultValue(m_Distance, false);
            }
            set
            {
                // Without a unit the new value is dropped and no change is raised, so edits have
                // no effect until a length unit is available.
                var distanceUnit = GetDistanceUnit();
                if (distanceUnit == null)
                {
                    return;
                }
                // The displayed value is converted into the default unit before storing, so the
                // field never holds a display-unit value.
                m_Distance = distanceUnit.ToDefaultValue(value, false);
                OnPropertyChanged(() => Distance);
            }
        }

        public string DistanceFormat
        {
            get
            {
                var distanceUnit = GetDistanceUnit();

                if (distanceUnit == null)
                {
                    // With no unit the distance is formatted without decimals; otherwise with the
                    // unit's decimal places, e.g. 2 gives F2.
                    return "F0";
                }

                return String.Format("F{0}", distanceUnit.DecimalPlaces);
            }
        }

        internal double DistanceInDefaultUnit
        {
            get
            {
                return m_Distance;
            }
        }

        private void FillDisturbanceValues()
        {
            // Order matters: index 0 is the type given to new rows by the parameterless
            // constructor.
            m_DisturbanceValues = new ObservableCollection<string>
            {
                Localization.Setup.Setup.DisturbancesNone,
                Localization.Setup.Setup.Disturbances90Bend,
                Localization.Setup.Setup.Disturbances180Bend,
                Localization.Setup.Setup.DisturbancesDoubleBendInPlane,
                Localization.Setup.Setup.DisturbancesDoubleBendOutOfPlane,
                Localization.Setup.Setup.DisturbancesReduction,
                Localization.Setup.Setup.DisturbancesExpansion,
                Localization.Setup.Setup.DisturbancesTBranch,
                Localization.Setup.Setup.DisturbancesValve,
                Localization.Setup.Setup.DisturbancesPump,
                Localization.Setup.Setup.DisturbancesMagMeter,
                Localization.Setup.Setup.DisturbancesVenturi,
                Localization.Setup.Setup.DisturbancesOrifice,
                Localization.Setup.Setup.DisturbancesUSInline,
                Localization.Setup.Setup.DisturbancesCoriolis,
                Localization.Setup.Setup.DisturbancesTurbine,
                Localization.Setup.Setup.DisturbancesPosDisplacement,
                Localization.Setup.Setup.DisturbancesVortexMeter
            };
        }

        private IUnit GetDistanceUnit()
        {
            // Returns null when no data set is active; the distance members treat null as no
            // conversion or no edit.
            if (!HasActiveDataSet)
            {
                return null;
            }
            return ActiveDataSet.DataSet.GetLordeNoUnit(GPP.Length);
        }
    }
}
