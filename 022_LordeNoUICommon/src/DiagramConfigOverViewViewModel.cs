/*
 * Holds the state of an overview chart: a diagram with static interaction and a hidden X axis.
 * Entries are added one series at a time, and signal snap links are built from logic snaps.
 * AddSeries reuses the first axis the base class finds for a series; if there is none, it creates
 * a hidden, auto-ranging axis. It then links the entry and the axis to each other.
 * UpdateSignalSnapLinks adds a hidden axis with ID "0" and wraps the view model that matches each
 * logic snap in a link.
 */
using LordeNo.Contracts.Logic;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LordeNo.UI.Common
{
    public class DiagramConfigOverViewViewModel : DiagramConfigWithEntriesViewModel
    {
        public ObservableCollection<SignalSnapLinkViewModel> SignalSnapLinks { get; private set; }

        public DiagramConfigOverViewViewModel()
            : base(ChartInteractionMode.Static)
        {
            SignalSnapLinks = new ObservableCollection<SignalSnapLinkViewModel>();
            ShowXAxis = false;
        }

        /// <summary>
        /// Adds a SeriesOfMeasurement which is requested to be shown in the Overview Chart,
        /// a new AxisConfig is created and assigned
        /// </summary>
        /// <param name="overViewSeries">SeriesOfMesaurementViewModel which looks pretty the same as "normal" SeriesOfMeasurements
        ///                                                      but its meant for OverViewChart</param>
        public void AddSeries(SeriesOfMeasurementViewModel overViewSeries)
        {
            var axes = FindAxesForSeries(overViewSeries);

            AxisConfigurationViewModel axisConfig = axes.Any() ? axes.First() : null;

            string newId;
            
            if (axisConfig == null)
            {
                // The new ID is the axis count before adding, so with two axes already present the
                // new axis gets ID "2".
                newId = AxisConfigs.Count.ToString();
                axisConfig = new AxisConfigurationViewModel(newId);
                axisConfig.IsHiddenAxis = true;
                axisConfig.AutoRange = true;
                AxisConfigs.Add(axisConfig);
            }

            var newEntry = new DiagramEntryViewModel(overViewSeries, true );
            newEntry.SetAxisConfig(axisConfig);
            // The link runs both ways: the entry points at the axis through SetAxisConfig, and the
            // axis lists the entry before the entry joins Entries.
            axisConfig.LinkedEntries.Add(newEntry);
            Entries.Add(newEntry);
        }

        /// <summary>
        /// Aufruf nur wenn OverView
        /// </summary>
        public void UpdateSignalSnapLinks(IEnumerable<SignalSnapViewModel> snapViewModels, IEnumerable<ILogicSignalSnap> logicSnaps)
        {
            var axisConfig = new AxisConfigurationViewModel("0");
            axisConfig.SetRange(0, 1);
            axisConfig.IsHiddenAxis = true;
            axisConfig.AutoRange = true;
            AxisConfigs.Add(axisConfig);

            foreach (var snapModel in logicSnaps)
            {
                //Find total matching ViewModel
                var snapViewModel = snapViewModels.FirstOrDefault(s => s.SignalSnapModel == snapModel);

                var newLink = new SignalSnapLinkViewModel(snapViewModel);
                SignalSnapLinks.Add(newLink);
            }
        }
    }    
}
