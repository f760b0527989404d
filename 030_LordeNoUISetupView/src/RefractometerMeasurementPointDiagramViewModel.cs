/*
 * A diagram view model for refractometer measurement points that adds nothing to its base class.
 * The obsolete parameterless constructor is meant only for the WPF designer. The other constructor
 * passes every argument through to the base.
 */
#region

using System;
using LordeNo.Contracts.Logic;

#endregion

namespace LordeNo.UI.SetupView
{
    public class RefractometerMeasurementPointDiagramViewModel : MeasurementPointDiagramViewModel
    {
        [Obsolete("For WPF Designer Use only")]
        public RefractometerMeasurementPointDiagramViewModel()
        {
        }

        public RefractometerMeasurementPointDiagramViewModel(ILogicRefractometerMeasurementPoint measurementPoint,
            ILogicProcessInputs logicInputs, IEditStateValueProvider valueProvider)
            : base(measurementPoint, logicInputs, valueProvider)
        {
        }
    }
}
