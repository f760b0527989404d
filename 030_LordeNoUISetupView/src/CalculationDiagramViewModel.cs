/*
 * Presents one calculation channel as a diagram node. The main constructor builds child view
 * models for remote actions, event triggers, the calculation entity and damping from the channel.
 * It also collects the distinct source channel ids that feed the channel. It subscribes to the
 * calculation function's ValueChanged, so Unsubscribe has to be called before the node is dropped;
 * that detaches this handler and the handlers of all four children. The parameterless constructor
 * fills in placeholder content, and Results and Name return fixed text while Designer.Active is
 * true.
 */
using System;
using System.Linq;
using System.Windows;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using SciChart.Charting.Common.Extensions;

namespace LordeNo.UI.SetupView
{
    public class CalculationDiagramViewModel : NotifyBase
    {
        /// <summary>
        /// Both fields stay null after the designer constructor, so Index, Unsubscribe and the
        /// non-designer branches of Results and Name need the main constructor.
        /// </summary>
        private readonly ILogicCalculationChannel m_Cal;
        private readonly ILogicMeasurementTask m_MeasurementTask;
        private Point m_BottomRightOfContainer;

        [Obsolete("For WPF Designer Use only")]
        public CalculationDiagramViewModel()
        {
            RemoteActions = new RemoteActionsDiagramViewModel();
            EventTriggers = new EventTriggersDiagramViewModel();
            Calculation = new CalculationEntityViewModel();
            Damping = new DampingEntityViewModel();
            ActiveSources = new[] { "A", "B" };
        }

        public CalculationDiagramViewModel(ILogicCalculationChannel cal, ILogicMeasurementTask measurementTask, ILogicProcessInputs inputs, IEditStateValueProvider valueProvider)
        {
            m_Cal = cal;
            m_MeasurementTask = measurementTask;
            m_Cal.Calculation.CalculationFunction.ValueChanged += CalculationFunctionOnValueChanged;
            RemoteActions = new RemoteActionsDiagramViewModel(cal.RemoteActions, inputs, cal.Alarms, valueProvider);
            EventTriggers = new EventTriggersDiagramViewModel(cal.Alarms, valueProvider);
            // Ids that are empty or "-" are skipped and repeats are collapsed: ids A, "-", A, B
            // give two entries, A and B, and an ActiveSourceCount of 2.
            ActiveSources = m_Cal.Calculation.SourceChannels.Where(s => !string.IsNullOrEmpty(s.ChannelId.Value) && s.ChannelId.Value != "-").Select(s => s.ChannelId.Value).Distinct().ToArray();
            Calculation = new CalculationEntityViewModel(cal, valueProvider);
            Damping = new DampingEntityViewModel(cal.Measure, valueProvider);
        }

        /// <summary>
        /// A change of calculation function is reported as a Name change, so bindings read
        /// LocalizedName again.
        /// </summary>
        private void CalculationFunctionOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => Name);
        }

        public void Unsubscribe()
        {
            m_Cal.Calculation.CalculationFunction.ValueChanged -= CalculationFunctionOnValueChanged;
            RemoteActions.Unsubscribe();
            EventTriggers.Unsubscribe();
            Calculation.Unsubscribe();
            Damping.Unsubscribe();
        }

        public RemoteActionsDiagramViewModel RemoteActions { get; private set; }
        public EventTriggersDiagramViewModel EventTriggers { get; private set; }
        public CalculationEntityViewModel Calculation { get; private set; }
        public DampingEntityViewModel Damping { get; private set;  }

        /// <summary>
        /// Computed on each read from the channel's current position in the task's list, so it
        /// follows reordering but raises no change notification of its own.
        /// </summary>
        public int Index
        {
            get { return m_MeasurementTask.CalculationChannels.IndexOf(m_Cal); }
        }

        public Point BottomRightOfContainer
        {
            get { return m_BottomRightOfContainer; }
            set
            {
                m_BottomRightOfContainer = value;
                OnPropertyChanged(() => BottomRightOfContainer);
            }
        }

        public string[] Results
        {
            get { return Designer.Active ? new[] { "Y" } : new[] { m_Cal.ChannelId }; }
        }

        public string Name
        {
            get
            {
                if (Designer.Active)
                {
                    return "Calculation Name";
                }
                return m_Cal.LocalizedName;
            }
        }

        public string[] ActiveSources { get; private set; }

        public int ActiveSourceCount
        {
            get
            {
                return ActiveSources.Length;
            }
        }
    }
}
