/*
 * Builds read-only, display-ready descriptions of a signal snapshot's measurement settings and
 * pipe geometry. Each value is paired with a name key and, where needed, a unit object. The
 * measure class wraps the caller-dependent values in Optional with a relevance flag computed from
 * the ESignalSnapCaller, so every value is always stored but only some are marked relevant for a
 * given caller. The small property hierarchy at the end supplies the wrappers: a name-only base, a
 * generic value layer and a unit layer. Their ToString overrides chain into text made of the name,
 * the value and the unit, separated by spaces.
 */
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common.Models.Data.Snaps
{
    /// <summary>
    /// Fixed after construction, since every setter is private and only the constructor assigns
    /// them. No conversion is done here: each number is stored exactly as passed, and the unit
    /// object is simply attached to it.
    /// </summary>
    internal class SignalSnapMeasureProperties : ISignalSnapMeasureProperties
    {
        public SignalSnapMeasureProperties( ESignalSnapCaller caller,
                                            double ttExpectedUSec,
                                            double ttMeasuredUSec,
                                            double gain,
                                            double snr,
                                            double scnr,
                                            double scnrUp,
                                            double scnrDown,
                                            double windowStartUSec,
                                            double samplingRateUSec,
                                            bool hasFlowDirectionModeEnabled,
                                            bool hasPIGDetectionModeEnabled)
        {
            // Relevance traced per caller: Loop marks every optional value relevant except SCNR.
            // FlowLoop marks only TransitTimeExpected... no, only Gain, SNR and SCNR relevant.
            // TTDetLoop marks only TransitTimeMeasured relevant. Any other caller gets everything
            // except TransitTimeExpected and SCNR.
            this.TransitTimeExpected = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( ttExpectedUSec,
                                                         "ExpectedTransitTime",
                                                         Units.Time.MicroSeconds3Prec),
                isRelevant: ( caller == ESignalSnapCaller.Loop )  );
            this.TransitTimeMeasured = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( ttMeasuredUSec,
                                                         "MeasuredTransitTime", 
                                                         Units.Time.MicroSeconds3Prec),
                isRelevant: ( caller != ESignalSnapCaller.FlowLoop) );
            this.Gain = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( gain,
                                                         "Gain",
                                                         Units.Gain.Decibel2Prec),
                isRelevant: ( caller != ESignalSnapCaller.TTDetLoop ) );
            this.SNR = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( snr,
                                                         "SNR",
                                                         Units.NoiseRate.Decibel2Prec),
                isRelevant: ( caller != ESignalSnapCaller.TTDetLoop ) );
            // SCNRUp and SCNRDown share one condition, and SCNR uses the FlowLoop test. So at most
            // one of the two forms (the single SCNR or the up/down pair) is marked relevant, and
            // TTDetLoop gets neither.
            this.SCNRUp = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( scnrUp,
                                                         "SCNRUp",
                                                         Units.NoiseRate.Decibel2Prec),
                isRelevant: ( caller != ESignalSnapCaller.FlowLoop && caller != ESignalSnapCaller.TTDetLoop ) );
            this.SCNR = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( scnr,
                                                         "SCNR",
                                                         Units.NoiseRate.Decibel2Prec),
                isRelevant: ( caller == ESignalSnapCaller.FlowLoop ) );
            this.SCNRDown = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( scnrDown,
                                                         "SCNRDown",
                                                         Units.NoiseRate.Decibel2Prec),
                isRelevant: ( caller != ESignalSnapCaller.FlowLoop && caller != ESignalSnapCaller.TTDetLoop ) );
            // WindowStart, SamplingRate and the two mode flags are not wrapped in Optional, so
            // they are present and meaningful for every caller.
            this.WindowStart = new QualifiedSignalSnapProperty<double>( windowStartUSec,
                                                                        "WindowStart",
                                                                        Units.Time.MicroSeconds3Prec);
            this.SamplingRate = new QualifiedSignalSnapProperty<double>( samplingRateUSec,
                                                                         "SamplingRate",
                                                                         Units.Time.MicroSeconds3Prec);
            // The mode flags use the unit-less wrapper, so their ToString yields the name key
            // followed by True or False.
            this.HasFlowDirectionModeEnabled = new SignalSnapProperty<bool>( hasFlowDirectionModeEnabled,
                                                                             "HasFlowDirectionModeEnabled");
            this.HasPIGDetectionEnabled = new SignalSnapProperty<bool>( hasPIGDetectionModeEnabled,
                                                                        "HasPIGDetectionModeEnabled");
        }

        /// <summary>
        /// ExpandableObjectConverter lets a property-grid view expand the wrapper into its members
        /// instead of showing only its ToString text.
        /// </summary>
        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> TransitTimeExpected { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> TransitTimeMeasured { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> Gain { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> SNR { get; private set; }

        public Optional<IQualifiedSignalSnapProperty<double>> SCNRUp { get; private set; }
        
        public Optional<IQualifiedSignalSnapProperty<double>> SCNRDown { get; private set; }

        public Optional<IQualifiedSignalSnapProperty<double>> SCNR { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> WindowStart { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> SamplingRate { get; private set; }

        public ISignalSnapProperty<bool> HasFlowDirectionModeEnabled { get; private set; }

        public ISignalSnapProperty<bool> HasPIGDetectionEnabled { get; private set; }
    }

    /// <summary>
    /// Pipe geometry does not depend on the caller, so nothing here is wrapped in Optional.
    /// Diameter and wall thickness get a millimetre unit object, while the material is a plain
    /// string with no unit.
    /// </summary>
    internal class SignalSnapPipeProperties : ISignalSnapPipeProperties
    {
        public SignalSnapPipeProperties( string material, double outerDiameterMm, double wallThicknessMm)
        {
            WallMaterial = new SignalSnapProperty<string>(material,
                                                          "PipeWallMaterial");
            OuterDiameter = new QualifiedSignalSnapProperty<double>( outerDiameterMm,
                                                                     "PipeOuterDiameter",
                                                                     Units.Length.Millimeters2Prec);
            WallThickness = new QualifiedSignalSnapProperty<double>( wallThicknessMm,
                                                                     "PipeWallThickness",
                                                                     Units.Length.Millimeters2Prec);
        }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public ISignalSnapProperty<string> WallMaterial { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> OuterDiameter { get; private set; }
        
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> WallThickness { get; private set; }
    }

    /// <summary>
    /// Root of the snapshot property chain; it holds only the name key that derived ToString
    /// overrides start from.
    /// </summary>
    internal class SignalSnapProperty : ISignalSnapProperty
    {
        internal SignalSnapProperty(string unlocalizedName)
        {
           this.UnlocalizedName = unlocalizedName;
        }

        public string UnlocalizedName { get; private set; }

        /// <summary>
        /// Returns the key unchanged; the derived layers append their parts after it.
        /// </summary>
        public override string ToString()
        {
            // no need for translation here
            return this.UnlocalizedName;
        }
    }

    internal class SignalSnapProperty<TValue> : SignalSnapProperty, ISignalSnapProperty<TValue>
    {
        internal SignalSnapProperty(TValue value, string unlocalizedName)
            : base(unlocalizedName)
        {
            this.Value = value;
        }

        public TValue Value { get; private set; }
        /// <summary>
        /// Appends the value after a space. A null Value concatenates as an empty string, leaving a
        /// trailing space, and doubles are formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            string stringValue = base.ToString() + " " + this.Value;
            return stringValue;
        }
    }

    internal class QualifiedSignalSnapProperty<TValue> : SignalSnapProperty<TValue>, IQualifiedSignalSnapProperty<TValue>
    {
        public QualifiedSignalSnapProperty( TValue value,
                                            string unlocalizedName,
                                            IUnit unit)
            : base(value, unlocalizedName)
        {
            this.Unit = unit;
        }

        public IUnit Unit { get; private set; }

        /// <summary>
        /// Adds the unit's own ToString after the value. For example, name "Gain", value 12.5 and a
        /// decibel unit give "Gain 12.5 " followed by that unit's text.
        /// </summary>
        public override string ToString()
        {
            string stringValue = base.ToString() + " " + this.Unit;
            return stringValue;

        }
    }
}
