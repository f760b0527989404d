using System.Collections.Generic;
using System.Collections.ObjectModel;

using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    /// <summary>
    /// This class holds the ordered, read-only logger column lists for device values and path
    /// difference values.
    /// </summary>
    public static class LoggerCols
    {
        #region PUBLIC

        /// <summary>
        /// Gets a list of all logger columns that represent device logging values.
        /// </summary>
        public static IList<ELoggerCol> DeviceLoggerColumns
        {
            get
            {
                return m_DeviceLoggerColumns;
            }
        }

        /// <summary>
        /// Gets a list of all logger columns that represent path difference logging values.
        /// </summary>
        public static IList<ELoggerCol> PathDifferenceLoggerColumns
        {
            get
            {
                return m_PathDifferenceLoggerColumns;
            }
        }
        #endregion

        #region PRIVATE

        // definition of all the logger columns that can be transferred from each added device
        // and in the order defined by the services team - so you can work with the index of the list
        // in your ICD (Software/Hardware protocol)
        // NOTE: If you do anything in this list make sure to check the following code:
        // * all the enumerations and methods in DataSource.Definitions.cs
        // * basically every Resx file in this project for the 'LoggerCol' keyword (including the full stop)
        private static readonly IList<ELoggerCol> m_DeviceLoggerColumns = new ReadOnlyCollection<ELoggerCol>(new[]
        {
            ELoggerCol.DeviceSerialNumberLast5Digits,       // 1
            ELoggerCol.MeasuringRangeUrngMaximum,           // 2
            ELoggerCol.MeasuringRangeUrngMinimum,           // 3
            ELoggerCol.MeasuringRangeUrngDim,               // 4
            ELoggerCol.BetaFactor,                          // 5
            ELoggerCol.DiagnosFifo,                         // 6
            ELoggerCol.MeasuringRangeLrvCalc,               // 7
            ELoggerCol.MeasuringRangeLrvCalcSw,             // 8
            ELoggerCol.MeasuringRangeLrvCalcHw,             // 9
            ELoggerCol.ConductivityAlarmValue,              // 10
            ELoggerCol.ConductivityAlarmMode,               // 11
            ELoggerCol.ConductivityAlarmDir,                // 12
            ELoggerCol.OnlineMeasuringRangeOrigin,          // 13
            ELoggerCol.OnlineMeasuringRangeOriginSw,        // 14
            ELoggerCol.OnlineMeasuringRangeOriginHw,        // 15
            ELoggerCol.OnlineMeasuringRangeEnd,             // 16
            ELoggerCol.OnlineMeasuringRangeEndSw,           // 17
            ELoggerCol.OnlineMeasuringRangeEndHw,           // 18
            ELoggerCol.ConductivityAlarmState,              // 19
            ELoggerCol.ConductivityAlarmType,               // 20
            ELoggerCol.ConductivityAlarmEnable,             // 21
            ELoggerCol.ConductivityAlarmHysteresisPercent,  // 22
            ELoggerCol.ConductivityAlarmHysteresisValue,    // 23
            ELoggerCol.ConductivityAlarmClipMinimumValue,   // 24
            ELoggerCol.ConductivityAlarmClipMaximumValue,   // 25
            ELoggerCol.DiagnosticsEd,                       // 26    
            ELoggerCol.DiagnosticsEdEd1,                    // 27
            ELoggerCol.MeasuringRangeLrvExpected,           // 28
            ELoggerCol.MeasuringRangeLrvExpectedSw,         // 29
            ELoggerCol.MeasuringRangeLrvExpectedHw,         // 30
            ELoggerCol.SyncAbgleichState,                   // 31
            ELoggerCol.DiagnoseSp1Sw,                       // 32
            ELoggerCol.DiagnoseSp1SwUrefDiff,               // 33
            ELoggerCol.DiagnoseUrohr,                       // 34
            ELoggerCol.DiagnoseEcu,                         // 35
            ELoggerCol.DiagnosTemperaturIntern,             // 36
            ELoggerCol.DiagnoseUref,                        // 37
            ELoggerCol.DiagnoseUstrom,                      // 38
            ELoggerCol.DiagnoseTele,                        // 39
            ELoggerCol.DiagnoseSp1,                         // 40
            ELoggerCol.DiagnoseSp1SwUstromDiff,             // 41
            ELoggerCol.DiagnoseSp1SwUref,                   // 42
            ELoggerCol.DiagnoseSp1SwUrohr,                  // 43
            ELoggerCol.DiagnoseSp1SwUstrom,                 // 44
            ELoggerCol.DiagnoseSp1Hw,                       // 45
            ELoggerCol.DiagnoseSp1HwUref,                   // 46
            ELoggerCol.DiagnoseSp1HwUrohr,                  // 47
            ELoggerCol.DiagnoseSp1HwUstrom,                 // 48
            ELoggerCol.DiagnostWarnings,                    // 49
            ELoggerCol.DiagnosErfasste1MinCnt,              // 50
            ELoggerCol.DiagnosAdcStatus,                    // 51
            ELoggerCol.DiagnosErfasste1MinChanged,          // 52
            ELoggerCol.DiagnosAdcStatusChanged,             // 53
            ELoggerCol.DiagnoseSp1SwUrohrDiff,              // 54
            ELoggerCol.MeasuringRangeMid,                   // 55
            ELoggerCol.MeasuringRangeMidSw,                 // 56
            ELoggerCol.MeasuringRangeMidHw,                 // 57
            ELoggerCol.DiagnosMomFlussRichtung,             // 58
            ELoggerCol.M1AhNoiseFilteredOutputUrohrEd1High, // 59
            ELoggerCol.M1AhNoiseFilteredOutputUrohrEd1Low,  // 60
            ELoggerCol.LowFlowCutoffImpulse,                // 61
            ELoggerCol.VelocityOfSoundCalculated,           // 62
            ELoggerCol.E1Value1,                            // 63
            ELoggerCol.ConstantC1,                          // 64
            ELoggerCol.ConstantC2,                          // 65
            ELoggerCol.ConstantC3,                          // 66
            ELoggerCol.ConstantC1Low,                       // 67
            ELoggerCol.FlowStdHw,                           // 68
            ELoggerCol.FlowStdSw,                           // 69
            ELoggerCol.FlowVolumeHw,                        // 70
            ELoggerCol.FlowVolumeSw,                        // 71
            ELoggerCol.DiagnosFlowPulsationFrequency,       // 72
            ELoggerCol.DiagnosFlowPulsationCounter,         // 73
            ELoggerCol.DiagnosFlowMedium,                   // 74
            ELoggerCol.DiagnosFlowUOffset,                  // 75
            ELoggerCol.DiagnoseUVer,                        // 76
            ELoggerCol.DiagnosSettleTimeLrv,                // 77
            ELoggerCol.DiagnosSettleTimeEd1Percentage,      // 78
        });

        /// <summary>
        /// The trailing numbers in this list do not match list positions; they jump from 55 to 67.
        /// Code that works with the index of this list must not rely on them.
        /// </summary>
        private static readonly IList<ELoggerCol> m_PathDifferenceLoggerColumns = new ReadOnlyCollection<ELoggerCol>(new[]
        {
            ELoggerCol.DiagnosticsEdEd2,                          // 38
            ELoggerCol.DiagnosticsEd3,                            // 39
            ELoggerCol.DiagnosticsEd4,                            // 40
            ELoggerCol.DiagnosticsEd5,                            // 41
            ELoggerCol.DiagnosticsEd6,                            // 42
            ELoggerCol.DiagnosticsEd7,                            // 43
            ELoggerCol.DiagnosticsEd8,                            // 44
            ELoggerCol.DiagnosticsEd9,                            // 45
            ELoggerCol.DiagnosticsEd10,                           // 46
            ELoggerCol.DiagnosticsEd11,                           // 47
            ELoggerCol.DiagnosticsEd1Min,                         // 48
            ELoggerCol.DiagnosticsEd1Max,                         // 49
            ELoggerCol.DiagnosticsEd2Min,                         // 50
            ELoggerCol.DiagnosticsEd2Max,                         // 51
            ELoggerCol.DiagnosticsVw1AbsoluteValue,               // 52
            ELoggerCol.DiagnosticsVw1Raw,                         // 53
            ELoggerCol.DiagnosticsAmountOfSelectedPaths,          // 54
            ELoggerCol.DiagnosticsTwInSecondsFilteredAverage,     // 55
            ELoggerCol.ReynoldsNumberCorrectionFactor,            // 67
        });

        #endregion
    }
}
