/*
 * Builds the process-outputs diagram from binary, current, voltage and frequency outputs,
 * appending one fieldbus entity only when the fieldbus is equipped. All output view models share
 * the value provider and the usedChannels collection. The localized title is supplied to the base
 * container as a lambda.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class ProcessOutputsDiagramViewModel : EntityContainerDiagramViewModel
    {
        [System.Obsolete("For WPF Designer Use only")]
        public ProcessOutputsDiagramViewModel()
        {
        }

        public ProcessOutputsDiagramViewModel(ILogicProcessOutputs processOutputs, ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels)
            : base(GetEntities(processOutputs, fieldbus, deviceDescription, valueProvider, usedChannels), () => Localization.UI.UI.SetupViewTreeViewProcessOutputs)
        {

        }

        static IEnumerable<EntityDiagramViewModel> GetEntities(ILogicProcessOutputs outputs, ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider, IEnumerable<string> usedChannels)
        {

            IEnumerable<BinaryOutputEntityDiagramViewModel> bios = outputs.BinaryOutputs.BinaryOutputs
                .Select(bi => new BinaryOutputEntityDiagramViewModel(bi, valueProvider, usedChannels));

            IEnumerable<CurrentOutputDiagramViewModel> cios = outputs.CurrentOutputs.CurrentOutputs
                .Select(ci => new CurrentOutputDiagramViewModel(ci, valueProvider, outputs.CurrentOutputs.IsCurrentLoopsAsActiveEnabled, usedChannels));

            // Voltage and frequency outputs share one view model type, so both sequences are typed
            // CurrVoltFreqDiagramViewModel.
            IEnumerable<CurrVoltFreqDiagramViewModel> vos = outputs.VoltageOutputs.VoltageOutputs
                .Select(vi => new CurrVoltFreqDiagramViewModel(vi, valueProvider, usedChannels));

            IEnumerable<CurrVoltFreqDiagramViewModel> tos = outputs.FrequencyOutputs.FrequencyOutputs
                .Select(ti => new CurrVoltFreqDiagramViewModel(ti, valueProvider, usedChannels));

            IEnumerable<FieldbusAsOutputEntityViewModel> fio = fieldbus.IsFieldBusEquipped
                ? new[] { new FieldbusAsOutputEntityViewModel(fieldbus, deviceDescription, valueProvider) }
                : Enumerable.Empty<FieldbusAsOutputEntityViewModel>();

            // OfType lifts the first sequence to the base type so the differently typed sequences
            // can be concatenated; entities appear in the order of these Concat calls.
            return bios.OfType<EntityDiagramViewModel>().Concat(cios).Concat(vos).Concat(tos).Concat(fio);
        }

        static string Title()
        {
            return "Outputs Designer";
        }
    }
}
