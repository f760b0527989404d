/*
 * Presents the velocity calibration settings. These are the single velocity calibration's usage,
 * offset and slope, the usage switches for weighting factors and pipe calibrations, and one table
 * row per weighting factor and per pipe calibration. The row collections are built once in the
 * constructor; the first row is flagged and each row is named by its channel id. The view model
 * attaches no handlers of its own, so UnsubscribeEvents only forwards the call to every child and
 * then the base class.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

#endregion

namespace LordeNo.UI.SetupView
{
    public class VelocityCalibrationTabViewModel : SetupViewModelBase
    {
        public VelocityCalibrationTabViewModel(ILogicVelocityCalibrations velocityCalibrations) : base(velocityCalibrations)
        {
            var velocityCalibration = velocityCalibrations.VelocityCalibration;
            VelocityCalibrationUsage = new TransmitterValueUsageViewModel(velocityCalibration.Usage);
            VelocityCalibrationOffset = new TransmitterValueGppViewModel(velocityCalibration.Offset);
            VelocityCalibrationSlope = new TransmitterValueGppViewModel(velocityCalibration.Slope);
            WeightingFactorUsage = new TransmitterValueUsageViewModel(velocityCalibrations.WeightingFactorUsage);
            PipeCalibrationUsage = new TransmitterValueUsageViewModel(velocityCalibrations.LwtPipeCalibrationUsage);
            CreateWeightingFactorViewModels(velocityCalibrations.WeightingFactors);
            CreateLwtPipeCalibrationViewModels(velocityCalibrations.PipeCalibrations);
        }

        /// <summary>
        /// Both collections are assigned in the constructor and not replaced afterwards. An empty
        /// source gives an empty collection, never null, which the loops in UnsubscribeEvents rely
        /// on.
        /// </summary>
        public ObservableCollection<WeightingFactorViewModel> WeightingFactors { get; private set; }
        public ObservableCollection<LwtPipeCalibrationViewModel> PipeCalibrations { get; private set; }
        public TransmitterValueUsageViewModel VelocityCalibrationUsage { get; private set; }
        public TransmitterValueGppViewModel VelocityCalibrationSlope { get; private set; }
        public TransmitterValueGppViewModel VelocityCalibrationOffset { get; private set; }
        public TransmitterValueUsageViewModel WeightingFactorUsage { get; private set; }
        public TransmitterValueUsageViewModel PipeCalibrationUsage { get; private set; }
        /// <summary>
        /// The header texts come from the Setup localization strings, not from the logic objects as
        /// in the performance tab.
        /// </summary>
        public string VelocityCalibrationHeader { get { return Setup.VelocityCalibrationUsage; } }
        public string WeightingFactorHeader { get { return Setup.WeightingFactorUsage; } }
        public string PipeCalibrationHeader { get { return Setup.LwtPipeCalibrationUsage; } }

        public override void UnsubscribeEvents()
        {
            VelocityCalibrationUsage.UnsubscribeEvents();
            VelocityCalibrationSlope.UnsubscribeEvents();
            VelocityCalibrationOffset.UnsubscribeEvents();
            WeightingFactorUsage.UnsubscribeEvents();
            PipeCalibrationUsage.UnsubscribeEvents();
            foreach (var weightingFactor in WeightingFactors)
            {
                weightingFactor.UnsubscribeEvents();
            }
            foreach (var calibration in PipeCalibrations)
            {
                calibration.UnsubscribeEvents();
            }
            base.UnsubscribeEvents();
        }

        private void CreateWeightingFactorViewModels(IEnumerable<ILogicWeightingFactor> weightingFactors)
        {
            WeightingFactors = new ObservableCollection<WeightingFactorViewModel>();
            WeightingFactorViewModel weightingFactorViewModel;
            foreach (var weightingFactor in weightingFactors)
            {
                weightingFactorViewModel = new WeightingFactorViewModel(
                    weightingFactor, 
                    !WeightingFactors.Any(), 
                    weightingFactor.ChannelId);
                WeightingFactors.Add(weightingFactorViewModel);
            }
            // The notification is raised after filling because the auto-property setter raises no
            // change notification itself.
            OnPropertyChanged(() => WeightingFactors);
        }

        private void CreateLwtPipeCalibrationViewModels(IEnumerable<ILogicPipeCalibration> pipeCalibrations)
        {
            PipeCalibrations = new ObservableCollection<LwtPipeCalibrationViewModel>();
            LwtPipeCalibrationViewModel pipeCalibrationViewModel;
            foreach (var pipeCalibration in pipeCalibrations)
            {
                pipeCalibrationViewModel = new LwtPipeCalibrationViewModel(
                    pipeCalibration,
                    !PipeCalibrations.Any(),
                    pipeCalibration.ChannelId);
                PipeCalibrations.Add(pipeCalibrationViewModel);
            }
            OnPropertyChanged(() => PipeCalibrations);
        }
    }
}
