/*
 * Wraps an analytics-correction logic object as a setup tab. The constructor builds a usage view
 * model, then one child view model per soundspeed offset and one per result offset, in the order
 * the logic object enumerates them. Each collection is filled once and not changed afterwards, so
 * the view sees the new instances only through the property-changed notification raised after each
 * fill. UnsubscribeEvents releases the usage view model and every child, then the base.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class AnalyticsCorrectionTabViewModel : SetupViewModelBase
    {
        public AnalyticsCorrectionTabViewModel(ILogicAnalyticsCorrection analyticsCorrection) : 
            base(analyticsCorrection)
        {
            Usage = new TransmitterValueUsageViewModel(analyticsCorrection.Usage);

            CreateSoundspeedOffsetViewModels(analyticsCorrection.SoundspeedOffsets);
            CreateResultOffsetViewModels(analyticsCorrection.ResultOffsets);
        }

        public ObservableCollection<SoundspeedOffsetViewModel> SoundspeedOffsets { get; private set; }
        public ObservableCollection<ResultOffsetViewModel> ResultOffsets { get; private set; }
        public TransmitterValueUsageViewModel Usage { get; private set; }

        #region SetupViewModelBase
        /// <summary>
        /// Children are released before the base, so no child stays attached after the tab itself
        /// detaches.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            Usage.UnsubscribeEvents();
            foreach (SoundspeedOffsetViewModel soundspeedOffset in SoundspeedOffsets)
            {
                soundspeedOffset.UnsubscribeEvents();
            }
            foreach (ResultOffsetViewModel resultOffset in ResultOffsets)
            {
                resultOffset.UnsubscribeEvents();
            }
            base.UnsubscribeEvents();
        }
        #endregion

        private void CreateSoundspeedOffsetViewModels(IEnumerable<ILogicAnalyticsCorrectionValue> soundspeedOffsets)
        {
            SoundspeedOffsets = new ObservableCollection<SoundspeedOffsetViewModel>();
            foreach (ILogicAnalyticsCorrectionValue soundspeedOffset in soundspeedOffsets)
            {
                // The second argument is true only for the first offset, because the collection is
                // still empty at that point; with three offsets it is passed as true, false,
                // false.
                var newVm = new SoundspeedOffsetViewModel(soundspeedOffset,
                    !SoundspeedOffsets.Any(), soundspeedOffset.ChannelId);
                SoundspeedOffsets.Add( newVm );
            }
            OnPropertyChanged(() => SoundspeedOffsets);
        }

        private void CreateResultOffsetViewModels(IEnumerable<ILogicAnalyticsCorrectionValue> resultOffsets)
        {
            ResultOffsets = new ObservableCollection<ResultOffsetViewModel>();
            foreach (ILogicAnalyticsCorrectionValue resultOffset in resultOffsets)
            {
                // The same first-item rule applies as for the soundspeed offsets.
                var newVm = new ResultOffsetViewModel(resultOffset, !ResultOffsets.Any(),
                    resultOffset.ChannelId);
                ResultOffsets.Add( newVm );
            }
            OnPropertyChanged(() => ResultOffsets);
        }
    }
}
