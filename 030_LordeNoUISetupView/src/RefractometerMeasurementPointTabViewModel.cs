/*
 * Uses the four base measurement-point tabs unchanged. It then keeps the first tab that implements
 * IViewModelWithTabControl as the sub-tab control, or null when no tab does.
 */
#region

using System.Linq;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class RefractometerMeasurementPointTabViewModel : MeasurementPointTabViewModel
    {
        /// <summary>
        ///     Constructor for binding to Editor
        /// </summary>
        public RefractometerMeasurementPointTabViewModel(ILogicSetup setup, ILogicMeasurementTask measurementTask,
            ILogicRefractometerMeasurementPoint measurementPoint, ILogicDefinitions definitions,
            ILogicProcessInputs processInputs, ILogicDeviceDescription deviceDescription)
            : base(setup, measurementTask, measurementPoint, definitions, processInputs, deviceDescription)
        {
            // This has to run after the base constructor, because the tab list is filled there.
            m_SubTabControl = TabViewModels.OfType<IViewModelWithTabControl>().FirstOrDefault();
        }
    }
}
