/*
 * Builds the view models for the current inputs, one CurrentInputViewModel per logic current
 * input, all with process input type Current. Only the first in the list is marked as the first
 * input. UpdateLinkages releases the existing view models and then builds a new collection.
 * Assigning the property and raising its change makes bindings switch to the new instance.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common;
    using Localization;
    using Contracts.Logic;
    using Contracts.DataSource;

    public class CurrentInputsViewModel : ViewModelBase
    {
        private readonly IList<ILogicCurrentInput> m_CurrentInputs;
        private readonly EProcessInputType m_ProcessInputType;

        public CurrentInputsViewModel(IList<ILogicCurrentInput> currentInputs)
            : base("")
        {
            m_CurrentInputs = currentInputs;
            m_ProcessInputType = EProcessInputType.Current;
            CreateCurrentInputViewModels();
        }

        public ObservableCollection<CurrentInputViewModel> Inputs { get; private set; }

        public void UpdateLinkages()
        {
            // The old view models are released first, so they stop reacting to model changes
            // before they are replaced.
            UnsubscribeEvents();
            CreateCurrentInputViewModels();
        }

        public void UnsubscribeEvents()
        {
            foreach (var input in Inputs)
            {
                input.UnsubscribeEvents();
            }
        }

        private void CreateCurrentInputViewModels()
        {
            var currentInputs = new ObservableCollection<CurrentInputViewModel>();
            foreach (ILogicCurrentInput input in m_CurrentInputs)
            {
                // The flag is true only while the collection is still empty. For three inputs it
                // is true, false, false.
                var currentInputViewModel = new CurrentInputViewModel(input, !currentInputs.Any(), m_ProcessInputType);
                currentInputs.Add(currentInputViewModel);
            }
            Inputs = currentInputs;
            // A new collection replaces the old one rather than being edited in place, so bindings
            // only see it through this notification.
            OnPropertyChanged(() => Inputs);
        }
    }
}
