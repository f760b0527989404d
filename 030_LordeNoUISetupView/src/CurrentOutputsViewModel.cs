/*
 * Presents the current outputs. A flag sets whether current loops are active, and each logic
 * output gets one CurrentOutputViewModel. Each output view model is told whether it is the first
 * in the list and whether it is a HART module output. UnsubscribeEvents releases the flag and then
 * every output view model.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common;
    using Contracts.Logic;
    using Contracts.DataSource;
    using Localization;

    public class CurrentOutputsViewModel : ViewModelBase
    {
        public CurrentOutputsViewModel(ILogicCurrentOutputs currentOutputs,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
            : base("")
        {
            IsCurrentLoopsAsActive = new TransmitterValueBoolViewModel(currentOutputs.IsCurrentLoopsAsActiveEnabled);
            CreateOutputViewModels(currentOutputs.CurrentOutputs, measurementTasks, hpiMode);
        }

        public TransmitterValueBoolViewModel IsCurrentLoopsAsActive { get; private set; }
        public ObservableCollection<CurrentOutputViewModel> Outputs { get; private set; }
        /// <summary>
        /// The header text is read from localization on each get, so it follows the current
        /// language.
        /// </summary>
        public string GeneralHeader { get { return Localization.UI.UI.CommonGeneral; } }

        public void UnsubscribeEvents()
        {
            if (IsCurrentLoopsAsActive != null)
            {
                IsCurrentLoopsAsActive.UnsubscribeEvents();
            }
            foreach (var output in Outputs)
            {
                output.UnsubscribeEvents();
            }
        }

        private void CreateOutputViewModels(IEnumerable<ILogicCurrentOutput> logicOutputs,
            ILogicMeasurementTasks measurementTasks, EHpiMode hpiMode)
        {
            var currentOutputs = new ObservableCollection<CurrentOutputViewModel>();
            foreach (ILogicCurrentOutput output in logicOutputs)
            {
                bool isHartModuleOutput = output.IsHartModuleOutput;
                // The first-output flag is true only for the first item, because nothing has been
                // added yet. The HART flag comes from the logic output itself.
                var currentOutputViewModel = new CurrentOutputViewModel(output, !currentOutputs.Any(),
                    measurementTasks, hpiMode, isHartModuleOutput);
                currentOutputs.Add(currentOutputViewModel);
            }
            Outputs = currentOutputs;
            OnPropertyChanged(() => Outputs);
        }
    }
}
