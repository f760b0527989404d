/*
 * Holds one OtherTransducerViewModel per logic transducer and rebuilds them all on Update. Unlike
 * the materials list, each rebuild assigns a new collection to Transducers and raises a change for
 * it, so bindings move to the new instance.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Contracts.Logic;
    using UI.Common;

    public class OtherTransducersViewModel : ViewModelBase
    {
        readonly ILogicMeasurementTasks m_Tasks;
        readonly IEnumerable<ILogicOtherTransducer> m_OtherTransducers;

        public OtherTransducersViewModel(IEnumerable<ILogicOtherTransducer> otherTransducers, ILogicMeasurementTasks tasks)
            : base(string.Empty)
        {
            m_Tasks = tasks;
            m_OtherTransducers = otherTransducers;

            CreateOtherTransducerViewModels();
        }

        /// <summary>
        /// Replaced as a whole on each rebuild, so a reference taken earlier still holds the old,
        /// detached items.
        /// </summary>
        public ObservableCollection<OtherTransducerViewModel> Transducers { get; private set; }

        public void Update()
        {
            // Old items are detached before the new ones are made, so they stop listening to their
            // transducers.
            UnsubscribeEvents();

            CreateOtherTransducerViewModels();
        }

        public void UnsubscribeEvents()
        {
            foreach (OtherTransducerViewModel otherTransducer in Transducers)
            {
                otherTransducer.UnsubscribeEvents();
            }
        }

        void CreateOtherTransducerViewModels()
        {
            var transducers = new ObservableCollection<OtherTransducerViewModel>();

            foreach (ILogicOtherTransducer otherTransducer in m_OtherTransducers)
            {
                // isFirst is true only for the first item, because the new collection is still
                // empty at that point.
                var otherTransducerViewModel = new OtherTransducerViewModel(otherTransducer, !transducers.Any(), m_Tasks);
                transducers.Add(otherTransducerViewModel);
            }

            Transducers = transducers;

            OnPropertyChanged(() => Transducers);
        }
    }
}
