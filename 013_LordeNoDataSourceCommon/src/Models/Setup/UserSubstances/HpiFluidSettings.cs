/*
 * Exposes a fluid's stored HPI values as read-only qualified properties whose relevance depends on
 * the fluid and its analytics. A null settings record is replaced by a default-constructed one, so
 * its default field values are shown. Density at base conditions and flow calibration factor are
 * relevant only when the fluid is not HPI-all-fluids. The working point is relevant only when its
 * stored result id matches an available analytic.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using JetBrains.Annotations;
using LordeNo.DataSource.Common.Annotations;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Definitions;
using Enumerable = System.Linq.Enumerable;

namespace LordeNo.DataSource.Common.Models.Setup.UserSubstances
{
    internal class HpiFluidSettings : ModelBase, IHpiFluidSettings
    {
        public HpiFluidSettings(
            [CanBeNull] FluidHpiSettings hpiSettings, 
            IUserAnalytics userAnalytics,
            bool isHpiAllFluid,
            DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            var hpi = hpiSettings ?? new FluidHpiSettings();

            DensityAtBC = new QualifiedReadOnlyFluxusProperty<double>(
                "DensityAtBaseConditions",
                hpi.DensityAtBC,
                Units.Density.KiloGramsPerMeterCubed2Prec).OnlyRelevantIf(! isHpiAllFluid);

            FlowCalibrationFactor = new QualifiedReadOnlyFluxusProperty<double>(
                "FlowCalibrationFactor",
                hpi.FlowCalibrationFactor,
                new GPPUnit("Factor", "", 1, 0, 2)).OnlyRelevantIf(! isHpiAllFluid);


            // The stored id is compared with the result enum cast to `uint`, and the first match
            // wins. If nothing matches, the GPP becomes `Undef`.
            var analytic = Enumerable.FirstOrDefault(
                userAnalytics.AvailiableResults,
                ar => (uint) ar.Result == hpi.AnalyticsWorkingPointIs);

            GPP workingPointGpp = analytic == null ? GPP.Undef : Units.GetAnalyticsGPP(analytic.Result);
            // A user-valued analytic carries its own unit, built from its user name and precision,
            // so that unit is used. Every other GPP, including `Undef`, takes the default unit
            // from `Units`.
            IUnit workingPointUnit = workingPointGpp == GPP.UserValue && analytic != null ? 
                analytic.DefaultUnit : 
                Units.GetDefaultGPPUnit(workingPointGpp);

            AnalyticWorkingPoint = new QualifiedReadOnlyFluxusProperty<double>(
                "AnalyticWorkingPoint",
                hpi.AnalyticsWorkingPoint,
                workingPointUnit).OnlyRelevantIf(analytic != null);
        }

        public Optional<IQualifiedReadOnlyFluxusProperty<double>> DensityAtBC { get; private set; }
        public Optional<IQualifiedReadOnlyFluxusProperty<double>> FlowCalibrationFactor { get; private set; }
        public Optional<IQualifiedReadOnlyFluxusProperty<double>> AnalyticWorkingPoint { get; private set; }
        
    }
}
