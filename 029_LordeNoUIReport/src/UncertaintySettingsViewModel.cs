/*
 * Holds the uncertainty-report settings for the report UI, storing every choice in
 * ReportViewModel.Config.UncertaintyReportConfig rather than in fields of its own. Each property
 * getter reads that config and falls back to a computed default when the stored value is missing
 * or unknown. Each setter writes the config, raises PropertyChanged and then
 * UncertaintySettingsChanged. Initialize resets the measurement modes and velocity range through
 * those same setters. The measurement-point list and the default outer-diameter mode are derived
 * from the ultrasonic measurement points of the active data set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Report;
using LordeNo.UI.Common;
using Xceed.Wpf.Toolkit;

namespace LordeNo.UI.Report
{
    public class UncertaintySettingsViewModel : SelectionViewModelBase
    {
        #region Added Class

        /// <summary>
        /// Pairs the language-independent text stored in the config (Value) with a localized
        /// display text; because ToString calls the delegate each time, a list bound to these
        /// entries shows the translation current at render time.
        /// </summary>
        public class ValueAndLocalization
        {
            private readonly Func<string> m_GetLocFunc;

            public string Value { get; private set; }

            public ValueAndLocalization(string value, Func<string> getLocFunc)
            {
                m_GetLocFunc = getLocFunc;
                Value = value;
            }

            public override string ToString()
            {
                return m_GetLocFunc();
            }
        }

        #endregion

        private const double DefaultMinFlowVelocityMs = 0.5;
        private const double DefaultMaxFlowVelocityMs = 5;

        private const double OuterDiameterForCaliperMeasurements = 0.1;

        /// <summary>
        /// The two "not measured" entries are separate instances with the same Value, one per list,
        /// so lookups by Value find the right one in each array.
        /// </summary>
        private static readonly ValueAndLocalization s_NotMeasuredWallThickness =
            new ValueAndLocalization(
                "not measured",
                () => LordeNo.Localization.Report.Report.UncertaintyCommonNotMeasured);

        private static readonly ValueAndLocalization s_UsProbeOnePointWallThickness =
            new ValueAndLocalization(
                "US probe, 1 point",
                () => LordeNo.Localization.Report.Report.UncertaintyUsProbeOnePoint);

        private static readonly ValueAndLocalization s_UsProbeEightPointsWallThickness =
            new ValueAndLocalization(
                "US probe, 8 points",
                () => LordeNo.Localization.Report.Report.UncertaintyUsProbeEightPoints);

        private static readonly ValueAndLocalization s_NotMeasuredOuterDiameter =
            new ValueAndLocalization(
                "not measured",
                () => LordeNo.Localization.Report.Report.UncertaintyCommonNotMeasured);

        private static readonly ValueAndLocalization s_TapeMeasureOuterDiameter =
            new ValueAndLocalization(
                "Pocket measuring tape",
                () => LordeNo.Localization.Report.Report.UncertaintyPocketMeasuringTape);

        private static readonly ValueAndLocalization s_CircumferenceMeasureOuterDiameter =
            new ValueAndLocalization(
                "Circumference measuring tape",
                () => LordeNo.Localization.Report.Report.UncertaintyCircumferenceMeasure);

        private static readonly ValueAndLocalization s_CaliperThreePointsOuterDiameter =
            new ValueAndLocalization(
                "Caliper, 3 points",
                () => LordeNo.Localization.Report.Report.UncertaintyCaliperThreePoints);

        public UncertaintySettingsViewModel() : base(String.Empty)
        {
            WallThicknessMeasurementValues = new[]
            {
                s_NotMeasuredWallThickness,
                s_UsProbeOnePointWallThickness,
                s_UsProbeEightPointsWallThickness
            };

            OuterDiameterMeasurementValues = new[]
            {
                s_NotMeasuredOuterDiameter,
                s_TapeMeasureOuterDiameter,
                s_CircumferenceMeasureOuterDiameter,
                s_CaliperThreePointsOuterDiameter
            };
        }

        /// <summary>
        /// Picks caliper measurement when the selected point's pipe outer diameter, in its default
        /// unit, is below 0.1; for example 0.05 gives caliper and 0.2 gives tape. If no point
        /// matches the current name, for instance with no active data set, it returns tape.
        /// </summary>
        private ValueAndLocalization GetDefaultOuterDiameterMeasMode()
        {
            var selectedMeasPoint =
                GetAvailiableUltrasonicMeasurementPoints().FirstOrDefault(mp => mp.Name == MeasurementPoint);

            if ((selectedMeasPoint != null) &&
                (selectedMeasPoint.PipeAndTransducers.Pipe.OuterDiameter.ValueInDefaultUnit <
                 OuterDiameterForCaliperMeasurements))
            {
                return s_CaliperThreePointsOuterDiameter;
            }

            return s_TapeMeasureOuterDiameter;
        }

        /// <summary>
        /// Unlike the outer-diameter default, this default does not depend on the pipe.
        /// </summary>
        private ValueAndLocalization GetDefaultWallThicknessMeasMode()
        {
            return s_UsProbeEightPointsWallThickness;
        }

        public event EventHandler<RequireUpdateEventArgs> UncertaintySettingsChanged;

        /// <summary>
        /// Reads and writes the config directly, so the value survives in the report configuration;
        /// the setter notifies both bindings and report listeners.
        /// </summary>
        public bool Enabled
        {
            get { return ReportViewModel.Config.UncertaintyReportConfig.Enabled; }
            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.Enabled = value;
                OnPropertyChanged(() => Enabled);

                OnUncertaintySettingsChanged();
            }
        }

        /// <summary>
        /// Flattens the ultrasonic points of all measurement tasks into one sequence, and returns
        /// an empty one when no data set is active, so callers need no null check.
        /// </summary>
        private IEnumerable<ILogicUltraSonicMeasurementPoint> GetAvailiableUltrasonicMeasurementPoints()
        {
            if (!HasActiveDataSet)
            {
                return Enumerable.Empty<ILogicUltraSonicMeasurementPoint>();
            }
            return
                ActiveDataSet.DataSet.LogicSetup.MeasurementTasks.MeasurementTasks.SelectMany(mt => mt.UltraSonicMeasurementPoints);
        }

        /// <summary>
        /// The getter returns the stored name only if it is still available; otherwise it returns
        /// the first available name, or an empty string when there are none. It never writes this
        /// fallback back to the config.
        /// </summary>
        public string MeasurementPoint
        {
            get
            {
                var availiableMeasPoints = AvailiableMeasurementPoints;
                if (availiableMeasPoints.Contains(ReportViewModel.Config.UncertaintyReportConfig.MeasurementPoint))
                {
                    return ReportViewModel.Config.UncertaintyReportConfig.MeasurementPoint;
                }

                if (availiableMeasPoints.Any())
                {
                    return availiableMeasPoints.First();
                }

                return String.Empty;
            }
            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.MeasurementPoint = value;
                OnPropertyChanged(() => MeasurementPoint);

                OnUncertaintySettingsChanged();
            }
        }

        /// <summary>
        /// Rebuilt on each access from the active data set; duplicate names across tasks are kept
        /// as they are.
        /// </summary>
        public string[] AvailiableMeasurementPoints
        {
            get
            {
                return GetAvailiableUltrasonicMeasurementPoints().Select(mp => mp.Name).ToArray();
            }
        }

        /// <summary>
        /// Matches the stored config string against the entries' Value; an unknown or empty stored
        /// value yields the default entry. The setter expects a non-null entry, since it reads
        /// value.Value.
        /// </summary>
        public ValueAndLocalization WallThicknessMeasurement
        {
            get
            {
                return WallThicknessMeasurementValues.FirstOrDefault(
                           vl => vl.Value == ReportViewModel.Config.UncertaintyReportConfig.WallThicknessMeasurement) ??
                       GetDefaultWallThicknessMeasMode();
            }

            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.WallThicknessMeasurement = value.Value;
                OnPropertyChanged(() => WallThicknessMeasurement);

                OnUncertaintySettingsChanged();
            }
        }

        public ValueAndLocalization[] WallThicknessMeasurementValues { get; private set; }

        /// <summary>
        /// Same lookup as WallThicknessMeasurement, but the fallback depends on the selected
        /// measurement point's pipe diameter.
        /// </summary>
        public ValueAndLocalization OuterDiameterMeasurement
        {
            get
            {
                return OuterDiameterMeasurementValues.FirstOrDefault(
                           vl => vl.Value == ReportViewModel.Config.UncertaintyReportConfig.OuterDiameterMeasurement) ??
                       GetDefaultOuterDiameterMeasMode();
            }

            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.OuterDiameterMeasurement = value.Value;
                OnPropertyChanged(() => OuterDiameterMeasurement);

                OnUncertaintySettingsChanged();
            }
        }

        public ValueAndLocalization[] OuterDiameterMeasurementValues { get; private set; }

        /// <summary>
        /// Display name of the flow-velocity unit taken from GetFlowVelocityUnit, so it follows the
        /// data set's unit when one is active.
        /// </summary>
        public string FlowVelocityUnit
        {
            get
            {
                return Localizator.GetGPPUnit(GetFlowVelocityUnit());
            }
        }

        /// <summary>
        /// Builds a fixed-point format string from the unit's decimal places; 2 decimal places
        /// gives "F2".
        /// </summary>
        public string FlowVelocityFormat
        {
            get
            {
                return String.Format("F{0}", GetFlowVelocityUnit().DecimalPlaces);
            }
        }

        /// <summary>
        /// The config always holds metres per second; the getter converts the stored value into the
        /// current display unit and the setter converts back with ToDefaultValue.
        /// </summary>
        public double ExpectedVelocityMinInMetersPerSecond
        {
            get
            {
                return GetFlowVelocityUnit().FromDefaultValue(
                    ReportViewModel.Config.UncertaintyReportConfig.FlowVelocityMinMetersPerSecond);
            }

            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.FlowVelocityMinMetersPerSecond =
                    GetFlowVelocityUnit().ToDefaultValue(value);

                OnPropertyChanged(() => ExpectedVelocityMinInMetersPerSecond);

                OnUncertaintySettingsChanged();
            }
        }

        /// <summary>
        /// Same conversion as the minimum velocity, applied to the stored maximum.
        /// </summary>
        public double ExpectedVelocityMaxInMetersPerSecond
        {
            get
            {
                return GetFlowVelocityUnit().FromDefaultValue(
                    ReportViewModel.Config.UncertaintyReportConfig.FlowVelocityMaxMetersPerSecond);
            }

            set
            {
                ReportViewModel.Config.UncertaintyReportConfig.FlowVelocityMaxMetersPerSecond =
                    GetFlowVelocityUnit().ToDefaultValue(value);

                OnPropertyChanged(() => ExpectedVelocityMaxInMetersPerSecond);

                OnUncertaintySettingsChanged();
            }
        }

        /// <summary>
        /// Disables the report first, then restores the defaults; each of these assignments raises
        /// UncertaintySettingsChanged through its setter.
        /// </summary>
        public void Clear()
        {
            Enabled = false;
            Initialize();
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnUncertaintySettingsChanged()
        {
            var handler = UncertaintySettingsChanged;
            if (handler != null)
            {
                handler(this, new RequireUpdateEventArgs(EReportUpdateCharts.None, true));
            }
        }

        /// <summary>
        /// Uses the data set's unit for flow velocity when a data set is active, and the global
        /// default unit otherwise.
        /// </summary>
        private IUnit GetFlowVelocityUnit()
        {
            if (HasActiveDataSet)
            {
                return ActiveDataSet.DataSet.GetLordeNoUnit(GPP.FlowVelocity);
            }
            return Units.GetDefaultGPPUnit(GPP.FlowVelocity);
        }

        /// <summary>
        /// Goes through the setters, so the config is written and UncertaintySettingsChanged fires
        /// once per assignment. The outer-diameter default is computed from the MeasurementPoint
        /// getter, so it follows the stored or fallback point. The last two notifications refresh
        /// the point list and selection, which have no setter call here.
        /// </summary>
        public void Initialize()
        {
            WallThicknessMeasurement = GetDefaultWallThicknessMeasMode();
            OuterDiameterMeasurement = GetDefaultOuterDiameterMeasMode();
            ExpectedVelocityMinInMetersPerSecond = DefaultMinFlowVelocityMs;
            ExpectedVelocityMaxInMetersPerSecond = DefaultMaxFlowVelocityMs;

            OnPropertyChanged(() => AvailiableMeasurementPoints);
            OnPropertyChanged(() => MeasurementPoint);
        }
    }
}
