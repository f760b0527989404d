/*
 * Builds the view model behind one measurement point's diagram from a logic measurement point,
 * wrapping it in child view models for remote actions, event triggers, input linkages,
 * calculation, damping and fluid. When the point has a calculation channel, that channel's alarms
 * and remote actions are used instead of the point's own. The constructor subscribes to the
 * measuring point name so that Name refreshes, and Unsubscribe must be called later to detach that
 * handler and every child. In designer mode several properties return fixed placeholder values
 * instead of reading the point.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;
using LordeNo.UI.Common;
using SciChart.Charting.Common.Extensions;

namespace LordeNo.UI.SetupView
{
    public class MeasurementPointDiagramViewModel : NotifyBase
    {
        /// <summary>
        /// Null only when the parameterless designer constructor was used.
        /// </summary>
        private readonly ILogicMeasurementPoint m_MeasurementPoint;
        private Point m_BottomRightOfContainer;
        
        /// <summary>
        /// Builds each child through its own parameterless constructor, so the diagram has content
        /// without any logic data.
        /// </summary>
        [Obsolete("For WPF Designer Use only")]
        public MeasurementPointDiagramViewModel()
        {
            m_MeasurementPoint = null;
            RemoteActions = new RemoteActionsDiagramViewModel();
            EventTriggers = new EventTriggersDiagramViewModel();
            InputLinkages = new InputLinkagesDiagramViewModel();
            Calculation = new CalculationEntityViewModel();
            Damping = new DampingEntityViewModel();
            Fluid = new FluidEntityViewModel();
        }
        
        /// <summary>
        /// Protected, so only derived view models create instances; the subscription made here
        /// stays active until Unsubscribe runs.
        /// </summary>
        protected MeasurementPointDiagramViewModel(ILogicMeasurementPoint measurementPoint, ILogicProcessInputs logicInputs, IEditStateValueProvider valueProvider)
        {
            m_MeasurementPoint = measurementPoint;
            m_MeasurementPoint.MeasurementAndFluid.Measure.MeasuringPointName.ValueChanged += MeasuringPointNameOnValueChanged;
            // The same alarms collection feeds both RemoteActions and EventTriggers, so both
            // children see one alarm source.
            var alarms = m_MeasurementPoint.CalculationChannel != null ? m_MeasurementPoint.CalculationChannel.Alarms : m_MeasurementPoint.Alarms;
            var remoteActions = m_MeasurementPoint.CalculationChannel != null ? m_MeasurementPoint.CalculationChannel.RemoteActions : m_MeasurementPoint.RemoteActions;
            RemoteActions = new RemoteActionsDiagramViewModel(remoteActions, logicInputs, alarms, valueProvider);
            EventTriggers = new EventTriggersDiagramViewModel(alarms, valueProvider);
            InputLinkages = new InputLinkagesDiagramViewModel(m_MeasurementPoint.InputLinkages, logicInputs);
            Calculation = new CalculationEntityViewModel(m_MeasurementPoint.CalculationChannel, valueProvider);
            Damping = new DampingEntityViewModel(measurementPoint.Measure, valueProvider);
            Fluid = new FluidEntityViewModel(measurementPoint.MeasurementAndFluid, valueProvider);
        }

        /// <summary>
        /// Name embeds the measuring point name, so a change there must raise a change for Name.
        /// </summary>
        private void MeasuringPointNameOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => Name);
        }

        /// <summary>
        /// Looked up on every read rather than cached, so it follows reordering of the task's
        /// measurement points.
        /// </summary>
        public int Index
        {
            get { return m_MeasurementPoint.MeasurementTask.MeasurementPoints.IndexOf(m_MeasurementPoint); }
        }

        /// <summary>
        /// Raises a change on every set, even when the new point equals the old one.
        /// </summary>
        public Point BottomRightOfContainer
        {
            get { return m_BottomRightOfContainer; }
            set
            {
                m_BottomRightOfContainer = value;
                OnPropertyChanged(() => BottomRightOfContainer);
            }
        }

        public RemoteActionsDiagramViewModel RemoteActions { get; private set; }
        
        public EventTriggersDiagramViewModel EventTriggers { get; private set; }

        public InputLinkagesDiagramViewModel InputLinkages { get; private set; }

        public CalculationEntityViewModel Calculation { get; private set; }

        public DampingEntityViewModel Damping { get; private set; }

        public FluidEntityViewModel Fluid { get; private set; }

        /// <summary>
        /// Returns a new array on each read; in designer mode it is four placeholder channels.
        /// </summary>
        public string[] PhysicalChannels
        {
            get { return Designer.Active ? new[] { "A", "B", "C", "D" } : m_MeasurementPoint.UsedPhysicalChannels.ToArray(); }
        }

        /// <summary>
        /// Reads PhysicalChannels again, so each call builds a fresh array only to count it.
        /// </summary>
        public int PhysicalChannelCount
        {
            get { return PhysicalChannels.Length; }
        }

        /// <summary>
        /// Always a single entry: the point's Name, not the display Name property below.
        /// </summary>
        public string[] Results
        {
            get { return Designer.Active ? new[] { "ABCD" } : new[] { m_MeasurementPoint.Name }; }
        }

        /// <summary>
        /// For example, a localized label L, point name MP1 and measuring point name Inlet give "L
        /// : MP1 (Inlet)"; an empty or null measuring point name gives just "L : MP1".
        /// </summary>
        public string Name
        {
            get
            {
                if (Designer.Active) return "Measurement Point Name";
                var name = string.Format("{0} : {1}", LordeNo.Localization.UI.UI.SetupViewTreeViewMeasurementPoint, m_MeasurementPoint.Name);
                var measuringPointName = m_MeasurementPoint.MeasurementAndFluid.Measure.MeasuringPointName.Value;
                if (!string.IsNullOrEmpty(measuringPointName))
                {
                    name += string.Format(" ({0})", measuringPointName);
                }

                return name;
            }
        }

        /// <summary>
        /// Virtual so derived view models can detach their own extra children after calling this
        /// one.
        /// </summary>
        public virtual void Unsubscribe()
        {
            m_MeasurementPoint.MeasurementAndFluid.Measure.MeasuringPointName.ValueChanged -= MeasuringPointNameOnValueChanged;
            RemoteActions.Unsubscribe();
            EventTriggers.Unsubscribe();
            InputLinkages.Unsubscribe();
            Calculation.Unsubscribe();
            Damping.Unsubscribe();
            Fluid.Unsubscribe();
        }
    }
}
