/*
 * Groups the diagram view models of one measurement task: its ultrasonic measurement points and
 * its calculation channels, each wrapped in its own view model. Both lists are filled once in the
 * constructor. When the task reports that its points changed, only property-change notifications
 * are raised; the lists are not rebuilt. Unsubscribe detaches from the task and then from every
 * child view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class MeasurementTaskDiagramViewModel : NotifyBase
    {
        private readonly ILogicMeasurementTask m_MeasTask;
        private readonly List<MeasurementPointDiagramViewModel> m_MeasurementPoints = new List<MeasurementPointDiagramViewModel>();
        private readonly List<CalculationDiagramViewModel> m_Calculations = new List<CalculationDiagramViewModel>();

        public MeasurementTaskDiagramViewModel(ILogicMeasurementTask measTask, ILogicProcessInputs logicInputs, IEditStateValueProvider valueProvider)
        {
            m_MeasTask = measTask;
            m_MeasTask.MeasurementPointsChanged += MeasurementTaskOnMeasurementPointsChanged;
            // Only the task's ultrasonic points are read here; each is wrapped as an ultrasonic
            // point view model and stored under the base point type.
            m_MeasurementPoints.AddRange(measTask.UltraSonicMeasurementPoints.Select(mp => new UltrasonicMeasurementPointDiagramViewModel(mp, logicInputs, valueProvider)));
            m_Calculations.AddRange(measTask.CalculationChannels.Select(cal => new CalculationDiagramViewModel(cal, measTask, logicInputs, valueProvider)));


        }

        /// <summary>
        /// Fills placeholder data with two points and one calculation and attaches no measurement
        /// task.
        /// </summary>
        [Obsolete("For WPF Designer Use only")]
        public MeasurementTaskDiagramViewModel()
        {
            m_MeasurementPoints.AddRange(new[] { new MeasurementPointDiagramViewModel(), new MeasurementPointDiagramViewModel() });
            m_Calculations.AddRange(new[] { new CalculationDiagramViewModel() });
        }

        /// <summary>
        /// Notifies bindings to re-read both lists. The lists still hold the entries created in the
        /// constructor.
        /// </summary>
        private void MeasurementTaskOnMeasurementPointsChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => MeasurementPoints);
            OnPropertyChanged(() => Calculations);
        }

        public IEnumerable<MeasurementPointDiagramViewModel> MeasurementPoints => m_MeasurementPoints;

        public IEnumerable<CalculationDiagramViewModel> Calculations => m_Calculations;

        /// <summary>
        /// The handler on the task is detached first; then each child removes its own handlers.
        /// </summary>
        public void Unsubscribe()
        {
            m_MeasTask.MeasurementPointsChanged -= MeasurementTaskOnMeasurementPointsChanged;
            foreach (var measurementPointViewModel in MeasurementPoints)
            {
                measurementPointViewModel.Unsubscribe();
            }
            foreach (var calculation in Calculations)
            {
                calculation.Unsubscribe();
            }
        }
    }
}
