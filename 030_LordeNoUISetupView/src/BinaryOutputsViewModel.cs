/*
 * Builds the list of binary-output view models that a setup screen binds to, one per logic output,
 * in the order the outputs are enumerated. The constructor fills the list, and UnsubscribeEvents
 * passes the unsubscribe call on to every entry.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

#endregion

namespace LordeNo.UI.SetupView
{
    public class BinaryOutputsViewModel : ViewModelBase
    {
        public BinaryOutputsViewModel(IEnumerable<ILogicBinaryOutput> logicOutputs,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
            : base(string.Empty)
        {
            CreateBinaryOutputViewModels(logicOutputs, measurementTasks, hpiMode);
        }

        public ObservableCollection<BinaryOutputViewModel> Outputs { get; private set; }

        public void UnsubscribeEvents()
        {
            foreach (var outputViewModel in Outputs)
            {
                outputViewModel.UnsubscribeEvents();
            }
        }

        private void CreateBinaryOutputViewModels(IEnumerable<ILogicBinaryOutput> logicOutputs,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
        {
            var outputVMs = new ObservableCollection<BinaryOutputViewModel>();
            foreach (var output in logicOutputs)
            {
                // The flag is true only while the collection is still empty, so only the first
                // output gets true. For three outputs the flags are true, false, false.
                var outputViewModel = new BinaryOutputViewModel(output, (outputVMs.Any() ? false : true),
                    measurementTasks, hpiMode);
                outputVMs.Add(outputViewModel);
            }
            // The collection is filled locally and then assigned in one step, so bindings get a
            // single change notification.
            Outputs = outputVMs;
            OnPropertyChanged(() => Outputs);
        }
    }
}
