/*
 * Holds the list of disturbance rows for the report and mirrors it into CurrentConfig.ReportView.
 * Initialize builds rows from the stored disturbances and then sets the channel choices shared by
 * all rows from the active physical channel names; Reset clears those shared choices. Each item
 * edit or collection change rewrites the whole disturbance configuration and then raises
 * DisturbancesChanged with no chart to update, lazily for item edits and at once for collection
 * changes.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class DisturbancesViewModel : MoveableCollectionBase<DisturbanceData>
    {
        public string ReportParamsDisturbances { get { return Localizator.GetText(ECategory.ReportParameters, "ReportParametersDisturbances"); } }
        public string ReportParamsDisturbancesChannels { get { return Localizator.GetText(ECategory.ReportParameters, "ReportParametersDisturbancesChannels"); } }
        public string ReportParamsDisturbancesDisturbance { get { return Localizator.GetText(ECategory.ReportParameters, "ReportParametersDisturbancesDisturbance"); } }
        public string ReportParamsDisturbancesDistance { get { return Localizator.GetText(ECategory.ReportParameters, "ReportParametersDisturbancesDistance"); } }
        public string ReportParamsDisturbancesPosition { get { return Localizator.GetText(ECategory.ReportParameters, "ReportParametersDisturbancesPosition"); } }

        /// <summary>
        /// Unit label in parentheses for the distance column heading; empty when no data set is
        /// active or no length unit is found.
        /// </summary>
        public string ReportParamsDisturbancesDistanceUnit
        {
            get
            {
                if (!HasActiveDataSet)
                {
                    return String.Empty;
                }
                var distanceUnit = ActiveDataSet.DataSet.GetLordeNoUnit(GPP.Length);
                if (distanceUnit != null)
                {
                    return string.Format("({0})", Localizator.GetGPPUnit(distanceUnit));
                }

                return string.Empty;
            }
        }

        #region Events
        public event EventHandler<RequireUpdateEventArgs> DisturbancesChanged;
        #endregion

        #region CollectionBase
        /// <summary>
        /// Static: clears the channel choices shared by every DisturbanceData, leaving an empty
        /// list rather than null.
        /// </summary>
        public static void Reset()
        {           
            DisturbanceData.SetChannelsForSelection(null);
        }

        public void Initialize()
        {
            ClearCollection();
            foreach (IDisturbance disturbance in CurrentConfig.ReportView.Disturbances)
            {
                DisturbanceData disturbanceViewModel = new DisturbanceData(disturbance);
                Collection.Add(disturbanceViewModel);
            }
            // An active data set must be present here, since its logic setup is read without a
            // check.
            DisturbanceData.SetChannelsForSelection(ActiveDataSet.DataSet.LogicSetup.AllActivePhysicalChannelNames);
        }

        public void Clear()
        {
            // Clear rewrites the configuration but raises no DisturbancesChanged event.
            ClearCollection();
            WriteToConfiguration();
        }
      
        protected override void ItemChanged(DisturbanceData item, string property)
        {
            this.WriteToConfiguration();
            this.Changed(true);
        }

        protected override void CollectionChanged()
        {
            this.WriteToConfiguration();
            this.Changed(false);
        }

        private void WriteToConfiguration()
        {
            var reportConfigurationSettings = CurrentConfig.ReportView;
            // Every stored disturbance is removed and rebuilt from the rows, in row order.
            reportConfigurationSettings.ClearDisturbances();
            foreach (DisturbanceData disturbanceData in Collection)
            {
                IDisturbance disturbance = reportConfigurationSettings.AddNewDisturbance();
                disturbance.Description = disturbanceData.Disturbance;
                // The position is stored as a flag: true only when the row's text equals its first
                // position choice.
                disturbance.IsInFrontOfMeasuringPoint = string.Equals(disturbanceData.Position, disturbanceData.PositionValues[0]);
                disturbance.Channels = disturbanceData.Channels;
                // The stored value in the default unit, not the displayed converted one.
                disturbance.DistanceToMeasuringPoint = disturbanceData.DistanceInDefaultUnit;
            }
        }

        private void Changed(Boolean lazy)
        {
            if (DisturbancesChanged == null)
            {
                return;
            }
            // None means no chart depends on disturbances; lazy is passed through unchanged.
            DisturbancesChanged(this, new RequireUpdateEventArgs(EReportUpdateCharts.None, lazy));
        }
        #endregion
    }       
}
