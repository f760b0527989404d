/*
 * Builds the input-trigger diagram from the device's binary, current, voltage and temperature
 * inputs and keeps it in step with their activation state. The constructor hands the base
 * container a deferred sequence of per-input view models and a localized title. It then hooks the
 * IsActive change event of every entry in AllProcessInputs, and each change re-raises
 * notifications for Entities and AnyInputTriggers so bindings re-read both. Unsubscribe detaches
 * those same handlers; until it runs, the inputs keep referencing this view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
    public class InputTriggersDiagramViewModel : EntityContainerDiagramViewModel
    {
        readonly ILogicProcessInputs m_Inputs;

        [Obsolete("For WPF Designer Use only")]
        public InputTriggersDiagramViewModel()
        {

        }

        public InputTriggersDiagramViewModel(ILogicProcessInputs inputs, IEditStateValueProvider valueProvider)
            : base(GetEntities(inputs, valueProvider), () => Localization.UI.UI.CommonInputTriggers)
        {
            m_Inputs = inputs;
            foreach (var input in inputs.AllProcessInputs)
            {
                input.IsActive.ValueChanged += IsActiveOnValueChanged;
            }
        }

        void IsActiveOnValueChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => Entities);
            OnPropertyChanged(() => AnyInputTriggers);
        }

        public bool AnyInputTriggers
        {
            get
            {
                // True when at least one entity reports active; with no entities it is false.
                return Entities.Any(e => e.IsActive);
            }
        }

        static IEnumerable<EntityDiagramViewModel> GetEntities(ILogicProcessInputs inputs, IEditStateValueProvider valueProvider)
        {
            IEnumerable<BinaryInputTriggerEntityDiagramViewModel> bins = inputs.BinaryInputs.BinaryInputs
                .Select(bi => new BinaryInputTriggerEntityDiagramViewModel(bi, valueProvider));

            IEnumerable<InputTriggerEntityDiagramViewModel> cins = inputs.CurrentInputs.CurrentInputs
                .Select(ci => new InputTriggerEntityDiagramViewModel(ci, valueProvider));

            IEnumerable<InputTriggerEntityDiagramViewModel> vins = inputs.VoltageInputs.VoltageInputs
                .Select(vi => new InputTriggerEntityDiagramViewModel(vi, valueProvider));

            IEnumerable<InputTriggerEntityDiagramViewModel> tins = inputs.TemperatureInputs.TemperatureInputs
                .Select(ti => new InputTriggerEntityDiagramViewModel(ti, valueProvider));
            // OfType lifts the binary sequence to the base type so the other sequences can be
            // appended; the order is binary, current, voltage, then temperature.
            return bins.OfType<EntityDiagramViewModel>().Concat(cins).Concat(vins).Concat(tins);
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();

            foreach (var input in m_Inputs.AllProcessInputs)
            {
                input.IsActive.ValueChanged -= IsActiveOnValueChanged;
            }
        }
    }
}
