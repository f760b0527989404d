/*
 * Converts a generated calibration sample record into the contract model. It resolves one unit for
 * the reference and sample values from the matched fluid's available analytic results, and maps
 * each condition to a logger column paired with its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common.Models.Setup.AnalyticFieldCalibration
{
    internal class AnalyticCalibrationSample : IAnalyticCalibrationSample
    {
        public AnalyticCalibrationSample(   Generated.AnalyticCalibrationSample generated,
                                            IUserFluid foundFluid)
        {
            this.Number = generated.Number;
            this.Name = generated.Name;
            this.Start = generated.Start;

            // SelectedAnalytics is cast straight to EAnalyticResult. With no fluid, or no result
            // matching that enum value, the lookup below yields null.
            var resultEnum = (EAnalyticResult)generated.SelectedAnalytics;
            var analyticResults =
                (foundFluid != null)
                ? foundFluid.Analytics.AvailiableResults
                : Enumerable.Empty<IAnalyticResult>();

            var result = analyticResults.FirstOrDefault(ar => ar.Result == resultEnum);

            // Unit choice: no match gives the fallback GPPUnit named Unknown. A match whose GPP is
            // Undef uses the result's own DefaultUnit, and any other match uses that GPP's default
            // unit.
            var unit =
                (result != null)
                ? ((LordeNo.Definitions.Units.GetAnalyticsGPP(result.Result) == GPP.Undef)
                    ? result.DefaultUnit
                    : LordeNo.Definitions.Units.GetDefaultGPPUnit(LordeNo.Definitions.Units.GetAnalyticsGPP(result.Result)))
                : new GPPUnit("Unknown", "Unknown", 1d, 0d, 2);
            
            // Both values share the chosen unit, and passing DoubleZero as their default makes
            // HasDefault true for each.
            this.ReferenceValue = new QualifiedReadOnlyFluxusProperty<double>(
                "ReferenceValue",
                generated.ReferenceValue,
                unit,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);

            this.SampleValue = new QualifiedReadOnlyFluxusProperty<double>(
                "SampleValue",
                generated.SampleValue,
                unit,
                ArmFluxus.ArmFluxusDefaults.Values.User.DoubleZero);

            // ToArray runs the conversion once here, so Conditions is a fixed array rather than a
            // query over the generated object.
            this.Conditions = generated.Conditions.Select(c =>new Tuple<LordeNo.Contracts.Common.ELoggerCol, double>( LordeNo.Definitions.ColConversions.GetLoggerColFromRID( c.RID), c.Value)).ToArray();
        }

        public int Number { get; private set; }
        public string Name { get; private set; }
        public DateTime Start { get; private set; }
        public IQualifiedReadOnlyFluxusProperty<double> ReferenceValue { get; private set; }
        public IQualifiedReadOnlyFluxusProperty<double> SampleValue { get; private set; }
        public IEnumerable<Tuple<ELoggerCol, double>> Conditions { get; private set; }
    }
}
