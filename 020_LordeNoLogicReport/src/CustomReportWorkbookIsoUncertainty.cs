/*
 * Builds the ISO uncertainty report workbook from a fixed template resource. It maps measurement
 * inputs and report settings to named cells and defines three uncertainty diagrams and three
 * sheets. All three sequences are iterator methods, so nothing is read from the inputs until the
 * base class's stored enumerables are walked. Replacements and diagrams are stored without
 * materialising, so every enumeration runs the iterators again and re-evaluates errors, warnings
 * and the lining flag. Cell values themselves are read later still, when each replacement's
 * GetValue is invoked.
 */
using System;
using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Report;
using System.Linq;
using static LordeNo.Definitions.Units;
using LordeNo.Localization;
using LordeNo.Logic.Report.Properties;

namespace LordeNo.Logic.Report
{
    internal class CustomReportWorkbookIsoUncertainty : CustomReportWorkbook
    {
        /// <summary>
        /// The base constructor receives the embedded template bytes together with the three
        /// generated sequences. Only the sheets are materialised at this point.
        /// </summary>
        public CustomReportWorkbookIsoUncertainty(IsoUncertaintyInputValues inputValues, IReportViewConfig reportConfig, ICustomChartProvider reportDiagram)
            : base(Resources.ISO12242_uncertainty_analysis_MultiPath_02, GetReplacements(inputValues, reportConfig), GetDiagrams(reportDiagram), GetCustomSheets())
        {
        }

        /// <summary>
        /// The yield statements make this run lazily. Any exception from inputValues or
        /// reportConfig surfaces during enumeration, not in the constructor.
        /// </summary>
        static IEnumerable<ICustomReportCellReplacement> GetReplacements(IsoUncertaintyInputValues inputValues, IReportViewConfig reportConfig)
        {
            // ToArray captures the errors once per enumeration, and the same array is later joined
            // inside the value lambda.
            var errors = inputValues.GetErrors().ToArray();
            if (errors.Any())
            {
                yield return CustomReportCellReplacement.CreateErrorReplacement("Summary", () => string.Join("\n", errors));
                // When there is any error, only the Summary cell is produced, written as an error
                // cell with messages separated by "\n". No input cells, warnings or wave mode
                // follow. For example, two errors give one replacement whose text is "e1\ne2".
                yield break;
            }

            var warnings = inputValues.GetWarnings().ToArray();
            // The WarningMessages cell gets a replacement only when warnings exist. Its lines are
            // joined with Environment.NewLine, unlike the "\n" used for errors.
            if (warnings.Any())
                yield return CustomReportCellReplacement.CreateStringReplacement("WarningMessages", () => string.Join(System.Environment.NewLine, warnings));

            // In the non-error path Summary is a plain string cell holding the measurement point
            // summary.
            yield return CustomReportCellReplacement.CreateStringReplacement("Summary", () => inputValues.MeasurementPointSummary);

            yield return CustomReportCellReplacement.CreateDoubleReplacement("OD", () => inputValues.OuterDiameterInMeters);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("th_wall", () => inputValues.WallThicknessInMeters);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("c_wall", () => inputValues.WallSoundspeedInMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("c_fluid", () => inputValues.FluidSoundspeedInMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("Viscosity_OP", () => inputValues.KinematicViscosityInSquareMmPerSeconds);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("TemperatureFluid_OP", () => inputValues.OpTemperatureInCelsius);
            // The velocity range comes from the report configuration rather than from the
            // measurement inputs.
            yield return CustomReportCellReplacement.CreateDoubleReplacement("V_min", () => reportConfig.UncertaintyReportConfig.FlowVelocityMinMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("V_max", () => reportConfig.UncertaintyReportConfig.FlowVelocityMaxMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("Kalpha_0", () => inputValues.PathGeometryFactorInMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("c_transd", () => inputValues.SoundspeedWedgeInMetersPerSecond);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("path_l_transd", () => inputValues.PathLengthWedgeInMeters);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("freq_transd", () => inputValues.TransducerFrequencyInHz);
            // The path and channel counts are written through the double factory, so they go into
            // numeric cells.
            yield return CustomReportCellReplacement.CreateDoubleReplacement("N_of_path", () => inputValues.NumberOfSoundpaths);
            yield return CustomReportCellReplacement.CreateDoubleReplacement("N_of_Chan", () => inputValues.NumberOfChannels);

            // th_lining and c_lining get a replacement only when lining is enabled. Otherwise no
            // replacement names these cells at all.
            if (inputValues.LiningEnabled)
            {
                yield return CustomReportCellReplacement.CreateDoubleReplacement("th_lining", () => inputValues.LiningThicknessInMeters);
                yield return CustomReportCellReplacement.CreateDoubleReplacement("c_lining", () => inputValues.LiningSoundspeedInMetersPerSecond);
            }

            yield return CustomReportCellReplacement.CreateStringReplacement("wallthickness_measurement", () => reportConfig.UncertaintyReportConfig.WallThicknessMeasurement);
            yield return CustomReportCellReplacement.CreateStringReplacement("OD_measurement", () => reportConfig.UncertaintyReportConfig.OuterDiameterMeasurement);
            yield return CustomReportCellReplacement.CreateStringReplacement("waveMode", () => GetWaveModeText(inputValues));
        }

        /// <summary>
        /// Precedence is wave injector first, then Lamb wave, then shear wave. An input flagged as
        /// both wave injector and Lamb wave yields "WI", and a Lamb wave input without calibration
        /// yields "Lamb Wave".
        /// </summary>
        static string GetWaveModeText(IsoUncertaintyInputValues inputValues)
        {
            if (inputValues.IsWaveInjector)
                return "WI";

            if (inputValues.IsLambwave)
            {
                if (!inputValues.IsLambwaveCalibrated)
                    return "Lamb Wave";

                return "Lamb Wave (site Calibration)";
            }
            return "Shear Wave";
        }

        /// <summary>
        /// Each diagram pairs four named velocity cells (x) with four named uncertainty cells (y)
        /// that share the same suffix. All three use the same chart provider and differ only in the
        /// target region and the y cells.
        /// </summary>
        static IEnumerable<ICustomReportDiagram> GetDiagrams(ICustomChartProvider dynamicReport)
        {
            yield return new UncertaintyDiagram(dynamicReport, "Diagram1",
                new[]
                {
                    new CustomReportDiagramEntry("V_1", "u_K2_1"),
                    new CustomReportDiagramEntry("V_2", "u_K2_2"),
                    new CustomReportDiagramEntry("V_3", "u_K2_3"),
                    new CustomReportDiagramEntry("V_4", "u_K2_4")
                });

            yield return new UncertaintyDiagram(dynamicReport, "Diagram2",
                new[]
                {
                    new CustomReportDiagramEntry("V_1", "u_rep_1"),
                    new CustomReportDiagramEntry("V_2", "u_rep_2"),
                    new CustomReportDiagramEntry("V_3", "u_rep_3"),
                    new CustomReportDiagramEntry("V_4", "u_rep_4")
                });

            yield return new UncertaintyDiagram(dynamicReport, "Diagram3",
                new[]
                {
                    new CustomReportDiagramEntry("V_1", "u_factory_K2_1"),
                    new CustomReportDiagramEntry("V_2", "u_factory_K2_2"),
                    new CustomReportDiagramEntry("V_3", "u_factory_K2_3"),
                    new CustomReportDiagramEntry("V_4", "u_factory_K2_4")
                });
        }

        /// <summary>
        /// Only the localized report sheet at index 0 is visible. The two sheets at indices 1 and 2
        /// are hidden.
        /// </summary>
        static IEnumerable<ICustomSheet> GetCustomSheets()
        {
            yield return new CustomSheet(LordeNo.Localization.Report.Report.ReportSheetUncertaintyISO, true, 0);
            yield return new CustomSheet("HelpSheet", false, 1);
            yield return new CustomSheet("TODOSheet", false, 2);
        }
    }
}
