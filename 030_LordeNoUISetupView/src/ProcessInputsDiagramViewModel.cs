/*
 * Builds the process-inputs diagram from one view model per binary, current, voltage and
 * temperature input, plus a single fieldbus entity when the device is fieldbus equipped. Every
 * input view model gets the same value provider and linkage collection. The fieldbus entity gets
 * the fieldbus settings and device description instead. The combined deferred sequence and a
 * localized title go to the base container.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.SetupView
{
    public class ProcessInputsDiagramViewModel : EntityContainerDiagramViewModel
    {
        [System.Obsolete("For WPF Designer Use only")]
        public ProcessInputsDiagramViewModel()
        {
        }

        public ProcessInputsDiagramViewModel(ILogicProcessInputs processInputs, ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider, IEnumerable<ILogicInputLinkage> linkages)
            : base(GetEntities(processInputs, fieldbus, deviceDescription, valueProvider, linkages), () => Localization.UI.UI.SetupViewTreeViewProcessInputs)
        {

        }

        static IEnumerable<EntityDiagramViewModel> GetEntities(ILogicProcessInputs inputs, ILogicFieldbusSettings fieldbus, ILogicDeviceDescription deviceDescription, IEditStateValueProvider valueProvider, IEnumerable<ILogicInputLinkage> linkages)
        {
            IEnumerable<BinaryInputEntityDiagramViewModel> bins = inputs.BinaryInputs.BinaryInputs
                .Select(bi => new BinaryInputEntityDiagramViewModel(bi, valueProvider, linkages));

            IEnumerable<CurrentVoltageInputEntityDiagramViewModel> cins = inputs.CurrentInputs.CurrentInputs
                .Select(ci => new CurrentVoltageInputEntityDiagramViewModel(ci, valueProvider, linkages));

            IEnumerable<CurrentVoltageInputEntityDiagramViewModel> vins = inputs.VoltageInputs.VoltageInputs
                .Select(vi => new CurrentVoltageInputEntityDiagramViewModel(vi, valueProvider, linkages));

            IEnumerable<TemperatureInputEntityDiagramViewModel> tins = inputs.TemperatureInputs.TemperatureInputs
                .Select(ti => new TemperatureInputEntityDiagramViewModel(ti, valueProvider, linkages));

            // Yields an empty sequence rather than null when no fieldbus is fitted, so the
            // concatenation below still works and the diagram simply has no fieldbus entry.
            IEnumerable<FieldBusAsInputEntityViewModel> fio = fieldbus.IsFieldBusEquipped
                ? new[] { new FieldBusAsInputEntityViewModel(fieldbus, deviceDescription, valueProvider) }
                : Enumerable.Empty<FieldBusAsInputEntityViewModel>();

            // Because the query is deferred, each enumeration constructs new view models; the
            // order is binary, current, voltage, temperature, then fieldbus.
            return bins.OfType<EntityDiagramViewModel>().Concat(cins).Concat(vins).Concat(tins).Concat(fio);
        }

        static string Title()
        {
            return "Inputs Designer";
        }
    }
}
