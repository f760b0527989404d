/*
 * Captures the transducer mounting data of a signal snapshot as named, read-only properties.
 * Serial number, mounting distance and sound path count are always present. Each of the four
 * nullable measurements becomes an Optional whose relevance flag is true only when a value was
 * supplied. The wrappers are the snapshot property classes from the same namespace.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Definitions;
using System.ComponentModel;

namespace LordeNo.DataSource.Common.Models.Data.Snaps
{
    internal class SignalSnapTransducerProperties : ISignalSnapTransducerProperties
    {
        public SignalSnapTransducerProperties( string serialNumber,
                                               double distanceMm,
                                               int soundPaths,
                                               double? misPosMm,
                                               double? geomMisposMm,
                                               double? keilTemp,
                                               double? koppelTemp)
        {
            // Serial number and sound path count carry no unit, so their text is just the name key
            // and the value.
            this.SerialNumber = new SignalSnapProperty<string>( serialNumber,
                                                                "TransducerUsedSerialNumber");
            this.Distance = new QualifiedSignalSnapProperty<double>( distanceMm,
                                                                     "TransducerMountingDistance",
                                                                     Units.Length.Millimeters2Prec);
            this.SoundPaths = new SignalSnapProperty<int>( soundPaths,
                                                           "TransducerMountingSoundPaths");
            // A missing measurement still produces a wrapped property: the ?? stores 0.0 and
            // isRelevant is false. For example, misPosMm = null gives 0 marked irrelevant, while
            // misPosMm = 1.25 gives 1.25 marked relevant. Consumers must therefore check
            // relevance, because 0 can also be a real reading.
            this.MisPositioning = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( misPosMm ?? default(double),
                                                         "TransducerMisPositioning",
                                                         Units.Length.Millimeters2Prec),
                isRelevant: ( misPosMm != null) );
            this.GeomMisPositioning = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( geomMisposMm ?? default(double),
                                                         "TransducerGeomMisPositioning",
                                                         Units.Length.Millimeters2Prec),
                isRelevant: ( geomMisposMm != null) );
            // Both temperatures attach the Celsius unit object and follow the same rule of turning
            // a null input into an irrelevant 0. The name keys are what ToString prints, so
            // renaming them changes the displayed text.
            this.KeilTemperature = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( keilTemp ?? default(double),
                                                         "TransducerTemperauture",
                                                         Units.Temperature.Celsius2Prec),
                isRelevant: ( keilTemp != null) );
            this.WiKoppelTemperature = new Optional<IQualifiedSignalSnapProperty<double>>(
                new QualifiedSignalSnapProperty<double>( koppelTemp ?? default(double),
                                                         "WaveInjectorTemp",
                                                         Units.Temperature.Celsius2Prec),
                isRelevant: ( koppelTemp != null) );
        }
        
        /// <summary>
        /// Expandable converters let a property-grid view drill into each wrapper's name, value and
        /// unit.
        /// </summary>
        [TypeConverter( typeof(ExpandableObjectConverter))]
        public ISignalSnapProperty<string> SerialNumber { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public IQualifiedSignalSnapProperty<double> Distance { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public ISignalSnapProperty<int> SoundPaths { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> MisPositioning { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> GeomMisPositioning { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> KeilTemperature { get; private set; }

        [TypeConverter( typeof(ExpandableObjectConverter))]
        public Optional<IQualifiedSignalSnapProperty<double>> WiKoppelTemperature { get; private set; }
    }
}
