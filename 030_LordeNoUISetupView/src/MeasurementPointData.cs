/*
 * Turns a logic measurement point into display strings for the setup view, keeping the source
 * point and its index alongside. Create picks a constructor by channel type. Every path first runs
 * the shared constructor, which fills the name, fluid, active flag and measure text. The
 * ultrasonic path then adds the pipe and transducer layout text, while the refractometer path
 * leaves Pipe and TransducerLayout null.
 */
namespace LordeNo.UI.SetupView
{
    public class MeasurementPointData
    {
        // Always create measurement point through this
        public static MeasurementPointData Create(Contracts.Logic.ILogicMeasurementPoint measurementPoint, int index)
        {
            // Any type other than Refractometer is cast to the ultrasonic interface, so a point of
            // another type that doesn't implement it makes the cast throw InvalidCastException.
            if (measurementPoint.Type != Contracts.DataSource.EPhysicalChannelType.Refractometer)
            {
                return new MeasurementPointData((Contracts.Logic.ILogicUltraSonicMeasurementPoint)measurementPoint, index);
            }
            else
            {
                return new MeasurementPointData((Contracts.Logic.ILogicRefractometerMeasurementPoint)measurementPoint, index);
            }
        }

        private MeasurementPointData(Contracts.Logic.ILogicUltraSonicMeasurementPoint measurementPoint, int index)
            : this(measurementPoint as Contracts.Logic.ILogicMeasurementPoint, index)
        {
            // A missing unit gives an empty unit label and one decimal place.
            Contracts.Common.IUnit pipeUnit = measurementPoint.PipeAndTransducers.Pipe.OuterDiameter.Unit;
            string un = (pipeUnit != null ? Localization.Localizator.GetGPPUnit(pipeUnit) : string.Empty);
            int decimals = (pipeUnit != null ? pipeUnit.DecimalPlaces : 1);
            // Diameter and wall thickness are rounded to the unit's decimal places. For example,
            // with one decimal, 114.34 and 6.02 become 114.3 and 6.
            double v = System.Math.Round(measurementPoint.PipeAndTransducers.Pipe.OuterDiameter.Value, decimals);
            double w = System.Math.Round(measurementPoint.PipeAndTransducers.Pipe.PipeWall.Thickness.Value, decimals);
            string mt = measurementPoint.PipeAndTransducers.Pipe.PipeWall.GetMaterialName(measurementPoint.PipeAndTransducers.Pipe.PipeWall.Material.SelectedMaterial);

            // The result reads like "114.3 x 6 mm, Steel": diameter x thickness, unit, material.
            string p = string.Format("{0} x {1} {2}, {3}", v, w, un, mt);
            string rid = Definitions.ColConversions.GetRIDFromPrimaryMeasureResult(measurementPoint.Measure.PrimaryMeasureResult.Value);
            string m = Localization.Localizator.GetDescriptionFromRID(rid);
            // The enum member name of the layout is used as the localization key.
            string tl = System.Enum.GetName(typeof(Contracts.DataSource.ETransducerLayout), measurementPoint.PipeAndTransducers.TransducerLayout.Value);
            string ltl = Localization.Localizator.GetText(Localization.ECategory.SetupView, tl);
            
            Pipe = p;
            Measure = m;
            TransducerLayout = ltl;
        }

        private MeasurementPointData(Contracts.Logic.ILogicRefractometerMeasurementPoint measurementPoint, int index)
            : this(measurementPoint as Contracts.Logic.ILogicMeasurementPoint, index)
        {
        }

        private MeasurementPointData(Contracts.Logic.ILogicMeasurementPoint measurementPoint, int index)
        {
            Index = index;
            MeasurementPoint = measurementPoint;
            // The localized tree-view prefix is joined to the point's own name with " : ".
            Name = string.Format("{0} : {1}", Localization.UI.UI.SetupViewTreeViewMeasurementPoint, measurementPoint.Name);

            Fluid = measurementPoint.MeasurementAndFluid.GetFluidName(measurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluid);
            // The flag is copied once here. Setting the property later changes only this object.
            IsActive = measurementPoint.IsActive.Value;

            string rid = Definitions.ColConversions.GetRIDFromPrimaryMeasureResult(measurementPoint.Measure.PrimaryMeasureResult.Value);
            Measure = Localization.Localizator.GetDescriptionFromRID(rid);
        }

        public Contracts.Logic.ILogicMeasurementPoint MeasurementPoint { get; private set; }
        public int Index { get; private set; }

        public string Name { get; private set; }

        public string Pipe { get; private set; }

        public string Fluid { get; private set; }
        public bool IsActive { get; set; }
        public string Measure { get; private set; }
        public string TransducerLayout { get; private set; }        
    }
}
