/*
 * Builds the editable HPI user overrides of a fluid as properties backed by getter and setter
 * lambdas over one settings record. The lambdas capture `hpi` and read or write its fields on each
 * access. When the fluid has no user settings, a fresh record is used instead, and it is not
 * assigned back to the fluid, so edits go to that instance only. Relevance follows the same rules
 * as `HpiFluidSettings`: the density and calibration properties and their switches only for fluids
 * that are not HPI-all-fluids, and the working-point pair only when the stored analytic id matches
 * an available result.
 */
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using JetBrains.Annotations;
using LordeNo.DataSource.Common.Annotations;
using LordeNo.DataSource.Common.Generated;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common.Models.Setup.UserSubstances
{
    internal class HpiUserSettings : ModelBase, IHpiUserSettings
    {
        public HpiUserSettings(
            [CanBeNull] FluidHpiUserSettings hpiSettings, 
            IUserAnalytics userAnalytics,
            bool isHpiAllFluid,
            DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            var hpi = hpiSettings ?? new FluidHpiUserSettings();
            var analytic = userAnalytics.AvailiableResults.FirstOrDefault(ar => (uint)ar.Result == hpi.AnalyticsWorkingPointIs);

            // Same unit choice as in `HpiFluidSettings`: a user-valued analytic supplies its own
            // unit, otherwise the GPP default is used.
            var workingPointGpp = analytic == null ? GPP.Undef : Units.GetAnalyticsGPP(analytic.Result);
            IUnit workingPointUnit = workingPointGpp == GPP.UserValue && analytic != null ?
                analytic.DefaultUnit :
                Units.GetDefaultGPPUnit(workingPointGpp);

            

            // The three switches default to false, and each one is paired with the value property
            // of the same topic further down.
            UserDensityAtBCActive = new FluxusProperty<bool>(
                "UserDensityAtBaseConditionsActive",
                v => SetValue(ref hpi.UserDensityAtBCActive, v),
                () => hpi.UserDensityAtBCActive,
                ArmFluxusDefaults.Values.User.BoolFalse).OnlyRelevantIf(! isHpiAllFluid);

            UserFlowCalibrationFactorActive = new FluxusProperty<bool>(
                "UserFlowCalibrationFactorActive",
                v => SetValue(ref hpi.UserFlowCalibrationFactorActive, v),
                () => hpi.UserFlowCalibrationFactorActive,
                ArmFluxusDefaults.Values.User.BoolFalse).OnlyRelevantIf(! isHpiAllFluid);

            UserAnalyticWorkingPointActive = new FluxusProperty<bool>(
                "UserAnalyticWorkingPointActive",
                v => SetValue(ref hpi.UserAnalyticsWorkingPointActive, v),
                () => hpi.UserAnalyticsWorkingPointActive,
                ArmFluxusDefaults.Values.User.BoolFalse).OnlyRelevantIf(analytic != null);

            // The stored fields are single precision, so each value is narrowed to `float` on
            // write. A value such as 998.123456789 comes back rounded to float precision.
            DensityAtBC = new QualifiedFluxusProperty<double>(
                "DensityAtBaseConditions",
                v => SetValue(ref hpi.DensityAtBC, (float) v),
                () => hpi.DensityAtBC,
                ArmFluxusDefaults.MinMax.FluidDensity.AsDouble,
                Units.Density.KiloGramsPerMeterCubed2Prec,
                ArmFluxusDefaults.Values.User.DoubleZero).OnlyRelevantIf(!isHpiAllFluid);

            // The default here is one, unlike the zero default of the density and working point.
            FlowCalibrationFactor = new QualifiedFluxusProperty<double>(
                "FlowCalibrationFactor",
                v => SetValue(ref hpi.FlowCalibrationFactor, (float) v),
                () => hpi.FlowCalibrationFactor,
                ArmFluxusDefaults.MinMax.FluidDensity.AsDouble,
                new GPPUnit("Factor", "", 1, 0, 2),
                ArmFluxusDefaults.Values.User.DoubleOne).OnlyRelevantIf(!isHpiAllFluid);



            // The working point takes no bounds, and its unit depends on the analytic found above.
            AnalyticWorkingPoint = new QualifiedFluxusProperty<double>(
                "AnalyticWorkingPoint",
                v => SetValue(ref hpi.AnalyticsWorkingPoint, (float) v),
                () => hpi.AnalyticsWorkingPoint,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                workingPointUnit,
                ArmFluxusDefaults.Values.User.DoubleZero).OnlyRelevantIf(analytic != null);
        }

        public Optional<IFluxusProperty<bool>> UserDensityAtBCActive { get; private set; }
        public Optional<IFluxusProperty<bool>> UserFlowCalibrationFactorActive { get; private set; }
        public Optional<IFluxusProperty<bool>> UserAnalyticWorkingPointActive { get; private set; }

        public Optional<IQualifiedFluxusProperty<double>> DensityAtBC { get; private set; }
        public Optional<IQualifiedFluxusProperty<double>> FlowCalibrationFactor { get; private set; }
        public Optional<IQualifiedFluxusProperty<double>> AnalyticWorkingPoint { get; private set; }
    }
}
