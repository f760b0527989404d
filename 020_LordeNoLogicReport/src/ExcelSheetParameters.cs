/*
 * Builds the parameters sheet in a fixed order: the sheet is added, the selection's matching is
 * started, then the header, the source header and a table headline run across the columns that the
 * channel count needs. One row per parameter follows, in the order of the calls. The row counter
 * is passed by reference through every writer, so each block is written below the one before it.
 * The property, channel and unit widths handed to the base constructor are the ones the table
 * header call below reads back.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using ReportResources = LordeNo.Localization.Report.Report;
using SetupResources = LordeNo.Localization.Setup.Setup;

namespace LordeNo.Logic.Report
{
    /// <summary>
    /// Parameters sheet: the programmed parameters of every active channel in one table, a column block per
    /// channel, laid out with the parameters tab widths.
    /// </summary>
    internal class ExcelSheetParameters : ExcelSheetWithData
    {
        /// <summary>
        /// The parameters tab widths go to the base class in the order property, channel, unit.
        /// </summary>
        public ExcelSheetParameters(string sheet, NPOIWorkbook npoi, IEditStateValueProvider valueProvider)
            : base(sheet, npoi, valueProvider, Excel.ParametersTabTablePropertyWidth, Excel.ParametersTabTableChannelWidth, Excel.ParametersTabTableUnitWidth)
        {
        }

        protected override void GenerateSheet()
        {
            // The sheet has to exist before anything is written, because every Write helper finds
            // it by its name.
            AddAsDefaultSheet();
            DeviceData.Selection.StartMatching();

            // The maximum width is a column count, so subtracting one gives the zero-based last
            // column. For example, a width of 10 gives (Col)9, which is J. Widths above 26 produce
            // values past Z, and the column loops and merges still accept them.
            var endCol = (Col)(Excel.GetParametersTabMaxWidth(LogicSetup.AllActiveChannelsNames.Count()) - 1);
            var row = 0;
            WriteHeader(ref row, endCol);
            WriteSourceHeader(ref row, endCol);

            var col = Col.A;
            // The channel width is above zero, so there is one head for every active channel. The
            // physical and path difference widths are 0 and the flag is false, so no path
            // difference heads are added.
            WriteTableHeader(ref row, col, ReportResources.ReportParameters, m_PropWidth, m_UnitWidth, m_ChanWidth, 0, 0, false);
            // The rows below appear in the order of these calls. Each call receives the row by
            // reference, and the lambda picks the value shown in each channel's column.
            WriteMeasureParameter(ref row, col, ReportResources.ReportParametersGeneralMeasuringPointName, measure => measure.MeasuringPointName);
            WriteMeasureParameter(ref row, col, ReportResources.ReportCompareMeasuringPointId, measure => measure.MeasuringPointId);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.PipeOuterDiameter, mp => mp.PipeAndTransducers.Pipe.OuterDiameter);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelPipeWallThickness, mp => mp.PipeAndTransducers.Pipe.PipeWall.Thickness);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelPipeWallMaterial, mp => mp.PipeAndTransducers.Pipe.PipeWall.Material.SelectedMaterialName);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.PipeRoughness, mp => mp.PipeAndTransducers.Pipe.EffectiveRoughness);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelFluidMedium, mp => mp.MeasurementAndFluid.SelectedFluid.SelectedFluidName);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelFluidMediumSOS, mp => mp.MeasurementAndFluid.SelectedFluid.Soundspeed);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelFluidTemperature_Short, mp => mp.MeasurementAndFluid.WorkingPoint.Temperature);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelFluidPressure, mp => mp.MeasurementAndFluid.WorkingPoint.Pressure);
            WriteMeasureParameter(ref row, col, SetupResources.ChannelPrimaryMeasureResultUnits, measure => measure.CurrentMeasureResultUnitId);
            WriteMeasureParameter(ref row, col, SetupResources.CommonDampingTime, measure => measure.DampingTime);
            WriteLowerFlowLimits(ref row, col);
            WriteUltrasonicChannelParameter(ref row, col, SetupResources.ChannelCorrectionCalibrationSlope, mp => mp.FurtherSettings.FieldCalibration.VelocityCalibrations.VelocityCalibration.Slope);
            WriteDtCalibration(ref row, col);
            WriteSoundspeedCalibration(ref row, col);
        }
    }
}
