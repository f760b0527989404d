/*
 * Builds a complete Configuration filled with factory defaults. Build creates an empty
 * Configuration, sets some view flags itself and then passes the same object to one Fill step per
 * area: global, report, diagnostics, data view, units, colors, quality ranges, Modbus, V25 and
 * Arm. The Fill steps write through the configuration's interfaces and append list entries with
 * AddNew… calls. The steps for units, colors and qualities clear their lists first, so each list
 * holds only the generated entries. Small Add… helpers take one entry's values as arguments, which
 * keeps the long tables of channels, logger columns and limits readable. The class keeps no state
 * of its own; everything goes into the returned object.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Configuration.Contracts;
using LordeNo.Configuration.FactoryDefaults;
using LordeNo.Contracts.Common;
using System.IO.Ports;
using System.Windows.Media;
using System.Linq;

namespace LordeNo.Configuration.Manager
{
    internal class FactoryConfigurationBuilder
    {
		//==================================================
        public
		FactoryConfigurationBuilder()
		{
		}

        //==================================================
        public
		static
        Configuration
        Build()
        {
            // Each call creates a new Configuration, so a caller may change the returned defaults
            // without affecting a later Build.
            Configuration config = new Configuration(null);
            config.MeasurementView.Damping = 0;
            // The values below (and those marked so in the Fill steps) are the ones the migration
            // (ConfigurationChanges) gives a file of an older version, so a first start gets what
            // a migrated file gets.
            config.MeasurementView.ChannelConfig = "ABCDYZS";
            // This diagram export size matches the 1280 × 320 that FillGlobalConfig sets for
            // ImageExportConfig.
            config.MeasurementView.MeasurementExportConfig.DiagramWidth = 1280;
            config.MeasurementView.MeasurementExportConfig.DiagramHeight = 320;
            config.DataSourceConfig.IsFileSourceSelected = true;
            config.DataSourceConfig.IsDeviceConfigurationExpanded = true;
            config.DataSourceConfig.IsModbusQuantitiesExpanded = true;
            // Both connection kinds come from the FactoryDefaults constants rather than literals,
            // so changing those constants changes this default too.
            config.DataSourceConfig.ConnectionKindLevel1 = FactoryDefaults.FactoryDefaults.CONNECTIONKIND_LEVEL1;
            config.DataSourceConfig.ConnectionKindLevel2 = FactoryDefaults.FactoryDefaults.CONNECTIONKIND_LEVEL2;
            config.DiagnosticsView.SelectedTab = 0;
            config.SignalView.IsSnapShotsExpanded = true;
            config.SignalView.IsParametersExpanded = true;
            config.SetupView.IsDifferencesExpanded = true;
            config.LogicAnalyserView.IsInspectionExpanded = true;
            config.LogicAnalyserView.ShowVolumeFlow = true;
            config.LogicAnalyserView.ShowSoundSpeed = true;
            config.LogicAnalyserView.ShowAmplitude = true;
            config.LogicAnalyserView.AutoDeactivateGraphs = true;
            config.LogicAnalyserView.LogicAnalyserChartSize = 0.5;

            FillGlobalConfig(config);
            FillReportConfig(config);
            FillDiagnosticsConfig(config);
            FillDataViewConfig(config);
            FillFactoryUnits(config);
            FillFactoryColors(config);
            FillFactoryQualityRanges(config);
            FillFactoryModbusConfig(config);
            FillFactoryV25Config(config);
            FillFactoryArmConfig(config);
            //------------------------
            return config;
        }

        //==================================================
        private
        static
        void
        FillGlobalConfig(
            Configuration config)
        {
            IGlobalConfig globalConfig = config.GlobalConfig;
            // Opens on the TabFluxDevice tab; the enum is cast to int because the setting stores a
            // tab index.
            globalConfig.SelectedConfigurationViewTab = (int)EConfigurationViewTabPages.TabFluxDevice;
            globalConfig.IsTimeRangeExpanded = false;
            // All four rendering performance options start switched on.
            globalConfig.PerformanceConfig.UseHighRenderPerformance = true;
            globalConfig.PerformanceConfig.DrawMinorTicksAndLines = true;
            globalConfig.PerformanceConfig.UseAntialiasing = true;
            globalConfig.PerformanceConfig.ShowMeasurementSeriesGaps = true;
            // As migrated.
            globalConfig.OverViewOverallSize = 0.15;
            globalConfig.LocalizationConfig.AutoDetectLanguage = true;
            globalConfig.LocalizationConfig.SelectedLanguage = "en";
            globalConfig.UpdateConfig.CheckForUpdate = true;
            globalConfig.ImageExportConfig.Width = 1280;
            globalConfig.ImageExportConfig.Height = 320;
            // No placement saved: IsValid stays false, so the host leaves the window where it is.
            IWindowPlacementConfig placement = globalConfig.WindowPlacementConfig;
            placement.Length = 0;
            placement.Flags = 0;
            placement.ShowCmd = 0;
            placement.MinPosX = 0;
            placement.MinPosY = 0;
            placement.MaxPosX = 0;
            placement.MaxPoxY = 0;
            placement.NormalPosLeft = 0;
            placement.NormalPosTop = 0;
            placement.NormalPosRight = 0;
            placement.NormalPosBottom = 0;
            //------------------------
        }

        //==================================================
        private
        static
        void
        FillDataViewConfig(
            Configuration config)
        {
            IDataViewConfig dataViewConfig = config.DataView;

            dataViewConfig.IsConfigurationExpanded = true;
            // As migrated.
            dataViewConfig.IsExportDataExpanded = true;
            // The delimiter is stored as the word "TAB", not as a tab character.
            dataViewConfig.ColumnDelimiter = "TAB";
            // Adds the channels A, B, C, D, Y, Z and S in that order, all shown; these are the
            // same letters as the "ABCDYZS" strings used for the measurement view, the compare
            // report and the compare trend.
            AddDataViewChannelConfig(dataViewConfig, "A", true);
            AddDataViewChannelConfig(dataViewConfig, "B", true);
            AddDataViewChannelConfig(dataViewConfig, "C", true);
            AddDataViewChannelConfig(dataViewConfig, "D", true);
            AddDataViewChannelConfig(dataViewConfig, "Y", true);
            AddDataViewChannelConfig(dataViewConfig, "Z", true);
            AddDataViewChannelConfig(dataViewConfig, "S", true);
        }
		
        //==================================================
        private
        static
        void
        AddDataViewChannelConfig(
            IDataViewConfig dataViewConfig,
            string channelID,
            bool showChannel)
        {
            // AddNewChannelConfig hands back the entry to fill. Nothing here checks for an
            // existing entry with the same channel, so each call adds one more.
            IDataViewChannelConfig dataViewChannelConfig = dataViewConfig.AddNewChannelConfig();
            dataViewChannelConfig.Channel = channelID;
            dataViewChannelConfig.ShowChannel = showChannel;
        }

        //==================================================
        private
        static
        void
        FillReportConfig(
            Configuration config)
        {
            IReportViewConfig reportView = config.ReportView;

			// Opens on the summary tab, cast to int because the setting stores a tab index.
			reportView.SelectedTab = (int)EReportViewTabPages.TabSummary;
			reportView.IsConfigurationExpanded = true;
			reportView.IncludeSummaryChart1 = true;
			// The two summary charts take logger column numbers written as raw unsigned values
			// rather than as ELoggerCol members.
			reportView.SummaryChart1LoggerCol = 4u;
			reportView.IncludeSummaryChart2 = true;
			reportView.SummaryChart2LoggerCol = 22u;
			reportView.ExportData = true;
			reportView.AutoOpenReport = true;
			reportView.EmbedOriginalData = true;
			// As migrated; the first configuration tab, and no computed sound speed (0, as Clear
			// in the report view leaves it).
			reportView.SelectedConfigTab = 0;
			reportView.HeaderInfos.ComputedSOS = 0;
			reportView.ShowFirstSnapOnSummaryPage = true;
			// The uncertainty report covers flow velocities from 0.1 to 5 metres per second, as
			// the property names state.
			reportView.UncertaintyReportConfig.FlowVelocityMinMetersPerSecond = 0.1;
			reportView.UncertaintyReportConfig.FlowVelocityMaxMetersPerSecond = 5;
			ICompareReportConfig compareReport = reportView.CompareReportConfig;
			compareReport.ShowMeasurementTaskDifferences = true;
			compareReport.ShowProcessInputDifferences = true;
			compareReport.ShowProcessOutputDifferences = true;
			compareReport.ShowLibrariesDifferences = true;
			compareReport.ShowDeviceSettingsDifferences = true;
			compareReport.DiagnosticActiveChannels = "ABCDYZS";
			// The first diagram shows the primary measurement result, the others sound speed and SCNR.
			foreach (ELoggerCol colId in new[] { ELoggerCol.NoCol, ELoggerCol.SoundSpeed, ELoggerCol.SCNR })
			{
				// Adds three diagrams in the order NoCol, SoundSpeed, SCNR. Only the NoCol diagram
				// gets ShowPrimaryMeasurementResultNotColId true, and its ColId holds NoCol cast
				// to uint; the other two get false and their own column. Each diagram gets 10 rows
				// with both table and diagram visible.
				IDiagnosticReportDiagram diagram = compareReport.AddNewDiagnosticDiagram();
				diagram.ShowPrimaryMeasurementResultNotColId = colId == ELoggerCol.NoCol;
				diagram.ColId = (uint)colId;
				diagram.Rows = 10;
				diagram.ShowTable = true;
				diagram.ShowDiagram = true;
			}
		}

        //==================================================
        private
        static
        void
        FillDiagnosticsConfig(
            Configuration config)
        {
            IDiagnosticsViewTableConfig diagTableConfig = config.DiagnosticsView.DiagnosticsViewTableConfig;
            // Every column of the diagnostics table is switched on.
            diagTableConfig.IsConfigurationExpanded = true;
            diagTableConfig.ChannelVisible = true;
            diagTableConfig.QuantityVisible = true;
            diagTableConfig.QualityVisible = true;
            diagTableConfig.MeanVisible = true;
            diagTableConfig.StdDevVisible = true;
            diagTableConfig.UnitsVisible = true;
            diagTableConfig.PointsVisible = true;
            diagTableConfig.ValidVisible = true;
            diagTableConfig.MinVisible = true;
            diagTableConfig.MaxVisible = true;
            diagTableConfig.MaxMinVisible = true;
            diagTableConfig.MinAtVisible = true;
            diagTableConfig.MaxAtVisible = true;
            // As migrated: eight compare-trend diagrams; amplitude, gain, SCNR and SNR show their
            // quality. The migration leaves the height at NaN (not set); here each diagram gets an
            // equal share, as "Reset heights" gives them.
            diagTableConfig.IsExportDataExpanded = true;
            IDiagnosticsViewCompareTrendConfig compareTrend = config.DiagnosticsView.DiagnosticsViewCompareTrendConfig;
            compareTrend.IsInspectionExpanded = true;
            // Uses the same channel letters as MeasurementView.ChannelConfig and the compare
            // report.
            compareTrend.ActiveChannels = "ABCDYZS";
            // Lists the eight columns in the order their diagrams are added. colIds.Length also
            // sets each diagram's share below, so the list and the shares stay consistent.
            ELoggerCol[] colIds = { ELoggerCol.FlowVelocity, ELoggerCol.SoundSpeed, ELoggerCol.Amplitude, ELoggerCol.Gain,
                ELoggerCol.SCNR, ELoggerCol.SNR, ELoggerCol.VariAmp, ELoggerCol.VariTime };
            foreach (ELoggerCol colId in colIds)
            {
                ICompareTrendDiagramConfig diagram = compareTrend.AddNewDiagram();
                diagram.Show = true;
                diagram.Quality = colId == ELoggerCol.Amplitude || colId == ELoggerCol.Gain || colId == ELoggerCol.SCNR || colId == ELoggerCol.SNR;
                diagram.ColId = (uint)colId;
                // With eight columns each share is 1.0 / 8 = 0.125, and the eight shares add up to
                // 1.0. Adding or removing a column in colIds keeps the sum at 1.0.
                diagram.DiagramSize = 1.0 / colIds.Length;
                diagram.MinDiagramSize = 150;
            }
        }
		
        //==================================================
        private
        static
        void
        FillFactoryUnits(
            Configuration config)
        {
            // GlobalUnits
            config.GlobalConfig.UnitsConfig.ClearUnits();
            // Adds one global unit entry per property in Definitions.Units.UnitsGlobal. Each entry
            // has SelectedUnitId -1 and UseUnitAsSelectedInXML true, and the property is stored as
            // its uint value.
            foreach (GPP gpp in Definitions.Units.UnitsGlobal)
            {
                IUnitConfig unitConfig = config.GlobalConfig.UnitsConfig.AddNewUnit();
                unitConfig.GlobalPhysicalProperty = (uint)gpp;
                unitConfig.UseUnitAsSelectedInXML = true;
                unitConfig.SelectedUnitId = -1;
            }

            // ChannelUnits
            config.GlobalConfig.UnitsConfig.ClearChannelUnits();
            foreach (GPP gpp in Definitions.Units.UnitsBoundToChannel)
            {
                // Forms a cross product: each channel-bound property gets one entry for every
                // device channel and every path-difference channel. With P properties, D device
                // channels and Q path-difference channels this adds P × (D + Q) entries; for
                // example, 2 × (4 + 3) = 14.
                foreach (string channelId in Definitions.Channels.DeviceChannels.Concat(Definitions.Channels.PathDiffChannels))
                {
                    IChannelUnitConfig channelUnitConfig = config.GlobalConfig.UnitsConfig.AddNewChannelUnit();
                    channelUnitConfig.GlobalPhysicalProperty = (uint)gpp;
                    channelUnitConfig.Channel = channelId;
                    channelUnitConfig.UseUnitAsSelectedInXML = true;
                    channelUnitConfig.SelectedUnitId = -1;
                }
            }
        }

        //==================================================
        private
        static
        void
        FillFactoryColors(
            Configuration config)
        {
            // Clearing first leaves only the generated entries, even if the new Configuration
            // started with some colors.
            config.GlobalConfig.GlobalColorScheme.ClearColors();

            // Device columns are paired with device channels at stroke 1, and path-difference
            // columns with path-difference channels at stroke 2. Every line is black, so only the
            // stroke width tells the two groups apart.
            foreach (ELoggerCol propertyLoggerColId in Definitions.LoggerCols.DeviceLoggerColumns)
            {
                foreach (string channel in Definitions.Channels.DeviceChannels)
                {
                    uint lineStroke = 1;
                    Color lineColor = Colors.Black;

                    AddColorToColorScheme(config, propertyLoggerColId, channel, lineStroke, lineColor);
                }
            }

            foreach (ELoggerCol propertyLoggerColId in Definitions.LoggerCols.PathDifferenceLoggerColumns)
            {
                foreach (string channel in Definitions.Channels.PathDiffChannels)
                {
                    uint lineStroke = 2;
                    Color lineColor = Colors.Black;

                    AddColorToColorScheme(config, propertyLoggerColId, channel, lineStroke, lineColor);
                }
            }
        }
		
        //==================================================
        private
        static
        void
		AddColorToColorScheme(
            Configuration config,
			ELoggerCol propertyLoggerColId,
			string channel,
			uint lineStroke,
			Color lineColor)
		{
            // Each call appends one color entry keyed by logger column and channel; nothing here
            // merges a second entry for the same pair.
            IColorConfig colorConfig = config.GlobalConfig.GlobalColorScheme.AddNewColor();
			colorConfig.PropertyLoggerColId = (uint)propertyLoggerColId;
			colorConfig.Channel = channel;
			// Stroke arrives as uint and is stored as int; the values 1 and 2 used here convert
			// unchanged.
			colorConfig.LineStroke = (int)lineStroke;
			colorConfig.LineColor = lineColor;
		}
		
        //==================================================
        private
		static
        void
		FillFactoryQualityRanges(
            Configuration config)
		{
            // Each device channel gets four qualities and each path-difference channel gets
            // twelve, appended in the order below. For every quality, the chart ranges together
            // span from negative to positive infinity, while the bar ranges stop at finite ends
            // such as 120, 100 or 40.
            IQualitiesConfig qualitiesConfig = config.GlobalConfig.QualitiesConfig;

			// Clear Qualities
			qualitiesConfig.ClearQualities();

			// Device Qualities
			foreach (string channel in Definitions.Channels.DeviceChannels)
			{
				// Error mrad
                IQuality errorMrad = AddQuality(qualitiesConfig, 0,
					ELoggerCol.ErrorMrad, channel, false);
				// The arguments are green, yellow and red, each as a lower and an upper limit.
				// Here the bar is green 90–98, yellow 98–113 and red 113–120, while the chart
				// makes everything below 98 green and everything from 113 red. Neighbouring ranges
				// share their boundary value, and for this column higher values fall in worse
				// ranges.
				AddBarQualityRanges(errorMrad.BarQuality, 90.0, 98.0, 98.0, 113.0, 113.0, 120.0);
				AddChartQualityRanges(errorMrad.ChartQuality, double.NegativeInfinity, 98.0, 98.0, 113.0, 113.0, double.PositiveInfinity);

				// Gain db
                IQuality gainDb = AddQuality(qualitiesConfig, 0,
					ELoggerCol.GainDb, channel, false);
				// For this column it is the other way round: higher is green. The bar is green
				// 15–40, yellow 0–15 and red -10–0.
				AddBarQualityRanges(gainDb.BarQuality, 15.0, 40.0, 0.0, 15.0, -10.0, 0.0);
				AddChartQualityRanges(gainDb.ChartQuality, 15.0, double.PositiveInfinity, 0.0, 15.0, double.NegativeInfinity, 0.0);

				// PowerGraded
                IQuality powerGraded = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PowerGraded, channel, false);
				AddBarQualityRanges(powerGraded.BarQuality, 30.0, 40.0, 20.0, 30.0, 10.0, 20.0);
				AddChartQualityRanges(powerGraded.ChartQuality, 30.0, double.PositiveInfinity, 20.0, 30.0, double.NegativeInfinity, 20.0);

				// PowerRms
                IQuality powerRms = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PowerRms, channel, false);
				AddBarQualityRanges(powerRms.BarQuality, 33.0, 100.0, 23.0, 33.0, 0.0, 23.0);
				AddChartQualityRanges(powerRms.ChartQuality, 33.0, double.PositiveInfinity, 23.0, 33.0, double.NegativeInfinity, 23.0);
			}

			// PathDiff Qualities
			foreach (string channel in Definitions.Channels.PathDiffChannels)
			{
				// Error mrad
                IQuality errorMrad = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PathDiffErrorMrad, channel, false);
				AddBarQualityRanges(errorMrad.BarQuality, 90.0, 98.0, 98.0, 113.0, 113.0, 120.0);
				AddChartQualityRanges(errorMrad.ChartQuality, double.NegativeInfinity, 98.0, 98.0, 113.0, 113.0, double.PositiveInfinity);

				// PowerRms
                IQuality powerRms = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PathDiffPowerRms, channel, false);
				AddBarQualityRanges(powerRms.BarQuality, 33.0, 100.0, 23.0, 33.0, 0.0, 23.0);
				AddChartQualityRanges(powerRms.ChartQuality, 33.0, double.PositiveInfinity, 23.0, 33.0, double.NegativeInfinity, 23.0);

				// Difference
                IQuality difference = AddQuality(qualitiesConfig, 0,
					ELoggerCol.Difference, channel, true);
				// Qualities created with the last argument true get a bar over 0–20 only. Their
				// chart gets a second set of three ranges mirrored onto the negative side (green
				// -5–0, yellow -15 to -5, red below -15), so their chart list holds six ranges.
				AddBarQualityRanges(difference.BarQuality, 0.0, 5.0, 5.0, 15.0, 15.0, 20.0);
				AddChartQualityRanges(difference.ChartQuality, 0.0, 5.0, 5.0, 15.0, 15.0, double.PositiveInfinity);
				AddChartQualityRanges(difference.ChartQuality, -5.0, 0.0, -15.0, -5.0, double.NegativeInfinity, -15.0);

				// Gain db
                IQuality gainDb = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PathDiffGainDb, channel, false);
				AddBarQualityRanges(gainDb.BarQuality, 15.0, 40.0, 0.0, 15.0, -10.0, 0.0);
				AddChartQualityRanges(gainDb.ChartQuality, 15.0, double.PositiveInfinity, 0.0, 15.0, double.NegativeInfinity, 0.0);

				// Differenz Gain Db
                IQuality differenceGainDb = AddQuality(qualitiesConfig, 0,
					ELoggerCol.DifferenceGainDb, channel, true);
				AddBarQualityRanges(differenceGainDb.BarQuality, 0.0, 5.0, 5.0, 15.0, 15.0, 20.0);
				AddChartQualityRanges(differenceGainDb.ChartQuality, 0.0, 5.0, 5.0, 15.0, 15.0, double.PositiveInfinity);
				AddChartQualityRanges(differenceGainDb.ChartQuality, -5.0, 0.0, -15.0, -5.0, double.NegativeInfinity, -15.0);

				// PowerGraded
                IQuality powerGraded = AddQuality(qualitiesConfig, 0,
					ELoggerCol.PathDiffPowerGraded, channel, false);
				AddBarQualityRanges(powerGraded.BarQuality, 30.0, 40.0, 20.0, 30.0, 10.0, 20.0);
				AddChartQualityRanges(powerGraded.ChartQuality, 30.0, double.PositiveInfinity, 20.0, 30.0, double.NegativeInfinity, 20.0);

				// Difference Power Graded
                IQuality differencePowerGraded = AddQuality(qualitiesConfig, 0,
					ELoggerCol.DifferencePowerGraded, channel, true);
				AddBarQualityRanges(differencePowerGraded.BarQuality, 0.0, 5.0, 5.0, 15.0, 15.0, 20.0);
				AddChartQualityRanges(differencePowerGraded.ChartQuality, 0.0, 5.0, 5.0, 15.0, 15.0, double.PositiveInfinity);
				AddChartQualityRanges(differencePowerGraded.ChartQuality, -5.0, 0.0, -15.0, -5.0, double.NegativeInfinity, -15.0);

				// Differential Distance
                IQuality differentialDistance = AddQuality(qualitiesConfig, 0,
					ELoggerCol.DifferentialDistance, channel, true);
				AddBarQualityRanges(differentialDistance.BarQuality, 0.0, 3.0, 3.0, 10.0, 10.0, 20.0);
				AddChartQualityRanges(differentialDistance.ChartQuality, 0.0, 3.0, 3.0, 10.0, 10.0, double.PositiveInfinity);
				AddChartQualityRanges(differentialDistance.ChartQuality, -3.0, 0.0, -10.0, -3.0, double.NegativeInfinity, -10.0);

				// Offset Offset
                IQuality offsetOffset = AddQuality(qualitiesConfig, 0,
					ELoggerCol.OffsetOffset, channel, true);
				AddBarQualityRanges(offsetOffset.BarQuality, 0.0, 3.0, 3.0, 10.0, 10.0, 20.0);
				AddChartQualityRanges(offsetOffset.ChartQuality, 0.0, 3.0, 3.0, 10.0, 10.0, double.PositiveInfinity);
				AddChartQualityRanges(offsetOffset.ChartQuality, -3.0, 0.0, -10.0, -3.0, double.NegativeInfinity, -10.0);

				// Gain
                IQuality gain = AddQuality(qualitiesConfig, 0,
					ELoggerCol.Gain, channel, true);
				AddBarQualityRanges(gain.BarQuality, 0.0, 2.0, 2.0, 10.0, 10.0, 20.0);
				AddChartQualityRanges(gain.ChartQuality, 0.0, 2.0, 2.0, 10.0, 10.0, double.PositiveInfinity);
				AddChartQualityRanges(gain.ChartQuality, -2.0, 0.0, -10.0, -2.0, double.NegativeInfinity, -10.0);

                // Gain (quality id 1)
                IQuality modbusGain = AddQuality(qualitiesConfig, 1,
                    ELoggerCol.Gain, channel, true);
                // Same column and channel as the quality above, told apart only by Id 1, with
                // wider limits: green up to 5, yellow up to 30, and a bar ending at 50.
                AddBarQualityRanges(modbusGain.BarQuality, 0.0, 5.0, 5.0, 30.0, 30.0, 50.0);
                AddChartQualityRanges(modbusGain.ChartQuality, 0.0, 5.0, 5.0, 30.0, 30.0, double.PositiveInfinity);
                AddChartQualityRanges(modbusGain.ChartQuality, -5.0, 0.0, -30.0, -5.0, double.NegativeInfinity, -30.0);

                // Offset
                IQuality offset = AddQuality(qualitiesConfig, 0,
                    ELoggerCol.Offset, channel, true);
                AddBarQualityRanges(offset.BarQuality, 0.0, 2.0, 2.0, 10.0, 10.0, 20.0);
                AddChartQualityRanges(offset.ChartQuality, 0.0, 2.0, 2.0, 10.0, 10.0, double.PositiveInfinity);
                AddChartQualityRanges(offset.ChartQuality, -2.0, 0.0, -10.0, -2.0, double.NegativeInfinity, -10.0);
            }
		}
		
        //==================================================
        private
        static
		IQuality
        AddQuality(
            IQualitiesConfig qualitiesConfig,
			int id,
			ELoggerCol colId,
			string channel,
			bool isAbsoluteValueBar)
		{
            // Appends a new quality and fills its key fields (Id, logger column as uint, channel)
            // and the absolute-value flag. It is returned so the caller can add its ranges.
            IQuality qualitie = qualitiesConfig.AddNewQualitie();
			qualitie.Id = id;
			qualitie.PropertyLoggerColId = (uint)colId;
			qualitie.Channel = channel;
			qualitie.IsAbsoluteValueBar = isAbsoluteValueBar;
			return qualitie;
		}
		
        //==================================================
        private
        static
		void
		AddChartQualityRanges(
            IChartQuality chartQuality,
			double lowerGreen, 
            double upperGreen,
			double lowerYellow, 
            double upperYellow,
			double lowerRed, 
            double upperRed)
		{
			// Ranges are appended in the order green, yellow, red. A second call on the same chart
			// quality appends three more, which gives the six-entry lists of the absolute-value
			// qualities.
			FillQualityRange(chartQuality.AddNewChartRange(), EQualityRangeType.Green, lowerGreen, upperGreen);
			FillQualityRange(chartQuality.AddNewChartRange(), EQualityRangeType.Yellow, lowerYellow, upperYellow);
			FillQualityRange(chartQuality.AddNewChartRange(), EQualityRangeType.Red, lowerRed, upperRed);
		}
		
        //==================================================
        private
        static
		void
		AddBarQualityRanges(
            IBarQuality barQuality,
			double lowerGreen, 
            double upperGreen,
			double lowerYellow, 
            double upperYellow,
			double lowerRed, 
            double upperRed)
		{
			// Uses the same order as the chart ranges, but each quality gets only one call, so
			// every bar holds exactly three ranges.
			FillQualityRange(barQuality.AddNewBarRange(), EQualityRangeType.Green, lowerGreen, upperGreen);
			FillQualityRange(barQuality.AddNewBarRange(), EQualityRangeType.Yellow, lowerYellow, upperYellow);
			FillQualityRange(barQuality.AddNewBarRange(), EQualityRangeType.Red, lowerRed, upperRed);
		}

        //==================================================
        private
        static
		void
		FillQualityRange(
            IQualityRange range,
            EQualityRangeType type,
            double lowerLimit,
            double upperLimit)
		{
			range.Type = type;
			range.LowerLimit = lowerLimit;
			range.UpperLimit = upperLimit;
		}

        //==================================================
        private
        static
        void
        FillFactoryV25Config(
            Configuration config)
        {
            IV25_COM_Config v25_comConfig = config.DataSourceConfig.V25_COM_Config;
            // The COM and Bluetooth connections get identical serial settings: COM1, 9600 baud,
            // one stop bit and even parity.
            v25_comConfig.CurrentConfig.COMConfig.Port = "COM1";
            v25_comConfig.CurrentConfig.COMConfig.Baudrate = 9600;
            v25_comConfig.CurrentConfig.COMConfig.StopBits = StopBits.One;
            v25_comConfig.CurrentConfig.COMConfig.Parity = Parity.Even;

            IV25_Bluetooth_Config v25_bluetoothConfig = config.DataSourceConfig.V25_Bluetooth_Config;
            v25_bluetoothConfig.CurrentConfig.COMConfig.Port = "COM1";
            v25_bluetoothConfig.CurrentConfig.COMConfig.Baudrate = 9600;
            v25_bluetoothConfig.CurrentConfig.COMConfig.StopBits = StopBits.One;
            v25_bluetoothConfig.CurrentConfig.COMConfig.Parity = Parity.Even;

            IV25_TCP_Config v25_tcpConfig = config.DataSourceConfig.V25_TCP_Config;
            // The TCP connection points to the loopback address on port 10001.
            v25_tcpConfig.CurrentConfig.TCPConfig.IP = "127.0.0.1";
            v25_tcpConfig.CurrentConfig.TCPConfig.Port = 10001;
        }

        //==================================================
        private
        static
        void
        FillFactoryModbusConfig(
            Configuration config)
        {
            IModbus_COM_Config modbus_comConfig = config.DataSourceConfig.ModbusConfig.Modbus_COM_Config;
            // Both Modbus connections use slave id 1 and a 5000 ms scan rate. COM uses COM3, and
            // TCP uses port 502, the standard Modbus TCP port.
            modbus_comConfig.CurrentConfig.SlaveID = 1;
            modbus_comConfig.CurrentConfig.ScanRateMilliseconds = 5000;
            modbus_comConfig.CurrentConfig.COMConfig.Port = "COM3";
            modbus_comConfig.CurrentConfig.COMConfig.Baudrate = 9600;
            modbus_comConfig.CurrentConfig.COMConfig.StopBits = StopBits.One;
            modbus_comConfig.CurrentConfig.COMConfig.Parity = Parity.Even;
            // The timing values are stored even though UseCustomTimingSettings is false. Switching
            // it on later therefore starts from a 1500 ms timeout, 3 retries and 500 ms between
            // retries.
            modbus_comConfig.CurrentConfig.ModbusTiming.UseCustomTimingSettings = false;
            modbus_comConfig.CurrentConfig.ModbusTiming.ReadTimeoutMilliseconds = 1500;
            modbus_comConfig.CurrentConfig.ModbusTiming.RetryCount = 3;
            modbus_comConfig.CurrentConfig.ModbusTiming.WaitToRetryMilliseconds = 500;
            // COM and TCP each get their own column list from a separate AddModbusColumns call.
            AddModbusColumns(modbus_comConfig.CurrentConfig.ModbusColumns);

            IModbus_TCP_Config modbus_tcpConfig = config.DataSourceConfig.ModbusConfig.Modbus_TCP_Config;
            modbus_tcpConfig.CurrentConfig.SlaveID = 1;
            modbus_tcpConfig.CurrentConfig.ScanRateMilliseconds = 5000;
            modbus_tcpConfig.CurrentConfig.TCPConfig.IP = "127.0.0.1";
            modbus_tcpConfig.CurrentConfig.TCPConfig.Port = 502;
            modbus_tcpConfig.CurrentConfig.ModbusTiming.UseCustomTimingSettings = false;
            modbus_tcpConfig.CurrentConfig.ModbusTiming.ReadTimeoutMilliseconds = 1500;
            modbus_tcpConfig.CurrentConfig.ModbusTiming.RetryCount = 3;
            modbus_tcpConfig.CurrentConfig.ModbusTiming.WaitToRetryMilliseconds = 500;
            AddModbusColumns(modbus_tcpConfig.CurrentConfig.ModbusColumns);
        }

        //==================================================
        private
        static
        void
        AddModbusColumns(
            IModbusColumnsConfig modbusColumns)
        {
            // Adds three columns, all on channel A, in the order sound speed, flow velocity,
            // volume flow. The enum values are cast to uint because each column stores a raw
            // logger column number.
            uint[] loggerCols = new uint[] {
                (uint)ELoggerCol.SoundSpeed,
                (uint)ELoggerCol.FlowVelocity,
                (uint)ELoggerCol.VolumeFlow};
            foreach (uint loggerCol in loggerCols)
            {
                IModbusColumnConfig modbusColumnConfig = modbusColumns.AddNewModbusColumn();
                modbusColumnConfig.Channel = "A";
                modbusColumnConfig.LoggerCol = loggerCol;
            }
        }

        //==================================================
        private
        static
        void
        FillFactoryArmConfig(
            Configuration config)
        {
            IArm_USB_Config arm_usbConfig = config.DataSourceConfig.Arm_USB_Config;

            // The USB scan rate is set on the config itself, while the TCP variant below sets it
            // on CurrentConfig; both use 1000 ms.
            arm_usbConfig.ScanRateMilliseconds = 1000;
            arm_usbConfig.SerialNumber = string.Empty;

            IArm_TCP_Config arm_tcpConfig = config.DataSourceConfig.Arm_TCP_Config;

            arm_tcpConfig.CurrentConfig.ScanRateMilliseconds = 1000;
            // The TCP connection points to the loopback address on port 50001.
            arm_tcpConfig.CurrentConfig.TCPConfig.IP = "127.0.0.1";
            arm_tcpConfig.CurrentConfig.TCPConfig.Port = 50001;
        }
    }
}
