/*
 * Turns one set of calculation results into the distances needed to place the transducers, each a
 * read-only qualified property in meters with a zero default. TransducerDistance is always
 * present. The four wave-injector values are wrapped in Optional and marked available according to
 * the injector type and whether a transducer box is used. All values are taken from the results
 * once, in the constructor.
 */
using static LordeNo.DataSource.Common.ArmFluxChecker;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class OptimalTransducerPosition : IOptimalTransducerPosition
    {
        #region ctor
        /// <summary>
        /// Both flags are only read here, and the results object must be non-null because its
        /// members are read directly.
        /// </summary>
        internal OptimalTransducerPosition(StreckenCalcResults calculationResults, EWaveInjectorType waveInjectorType, bool hasTransducerBox)
        {
            TransducerDistance = new QualifiedReadOnlyFluxusProperty<double>("TransducerDistance",
                calculationResults.SensorAbstandOPT, Length.MetersNoPrec, ArmFluxusDefaults.Values.User.DoubleZero);

            // Any injector type other than WaveInjectorNoWI makes the plate and clamp distances available.
            var hasWaveInjector = waveInjectorType != EWaveInjectorType.WaveInjectorNoWI;

            // Plate and clamp distances depend on the injector alone, not on the box.
            WaveInjectorPlateDistance = new Optional<IQualifiedReadOnlyFluxusProperty<double>>(
                new QualifiedReadOnlyFluxusProperty<double>("WaveInjectorPlateDistance",
                    calculationResults.WIJPlattenAbstand, Length.MetersNoPrec, ArmFluxusDefaults.Values.User.DoubleZero),
                    hasWaveInjector);
             WaveInjectorClampDistance = new Optional<IQualifiedReadOnlyFluxusProperty<double>>(
                new QualifiedReadOnlyFluxusProperty<double>("WaveInjectorClampDistance",
                    calculationResults.WIJSchellenAbstand, Length.MetersNoPrec, ArmFluxusDefaults.Values.User.DoubleZero),
                    hasWaveInjector);
             // Available only with a wave injector and no transducer box, and paired with
             // WaveInjectorBoxPositionScale so that, with an injector, exactly one of the two is
             // available. Example: injector present and box present gives false here and true
             // below.
             WaveInjectorTransducerPosition = new Optional<IQualifiedReadOnlyFluxusProperty<double>>(
                new QualifiedReadOnlyFluxusProperty<double>("WaveInjectorTransducerPosition",
                    calculationResults.WIJTransducerPos, Length.MetersNoPrec, ArmFluxusDefaults.Values.User.DoubleZero),
                    hasWaveInjector && !hasTransducerBox);
             WaveInjectorBoxPositionScale = new Optional<IQualifiedReadOnlyFluxusProperty<double>>(
                new QualifiedReadOnlyFluxusProperty<double>("WaveInjectorBoxPositionScale",
                    calculationResults.WIJBoxPosScaleValue, Length.MetersNoPrec, ArmFluxusDefaults.Values.User.DoubleZero),
                    hasWaveInjector && hasTransducerBox);
        }
        #endregion
        #region public properties
        public IQualifiedReadOnlyFluxusProperty<double> TransducerDistance { get; private set; }

        public Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorPlateDistance { get; private set; }

        public Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorClampDistance { get; private set; }

        public Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorTransducerPosition { get; private set; }

        public Optional<IQualifiedReadOnlyFluxusProperty<double>> WaveInjectorBoxPositionScale { get; private set; }
        #endregion
    }
}
