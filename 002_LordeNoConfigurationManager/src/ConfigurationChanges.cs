/*
 * Holds three static tables of configuration changes, each entry tagged with a three-part version
 * string, a dotted element path and an element name. Removals and Additions name elements to drop
 * or to create, and ValueChanges name existing elements whose value is reset. Each table is listed
 * in ascending numeric version order (1.5.0 before 1.15.0), and Additions is grouped by version
 * with a comment per group. Many entries across the tables pair up: an element added in one
 * version is removed in a later one, often with a replacement added at that same version.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Static class with only static readonly table fields; its contents are fixed when the type is
    /// initialised. The entry types Removal, Addition and ValueChange are used here only through
    /// their constructors.
    /// </summary>
    public static class ConfigurationChanges
    {
        /// <summary>
        /// Each Removal gives a version, the dotted path of the parent element, and the child name
        /// to drop. Several entries undo earlier Additions. For example, the seven IsChannelXUsed
        /// flags added in 1.1.0 are removed in 1.3.0, when the DataViewChannelConfig list appears.
        /// Likewise, AutoRead gives way to AutoReadSettings in 1.23.0, ConnectionKind to
        /// ConnectionKindLevel1 and Level2 in 1.23.3, and FlowVelocityExpectedMetersPerSecond to
        /// the Min and Max pair in 1.35.4. Removing a parent such as RS232 or LRUSeries in 1.5.0
        /// also covers children added beneath it earlier.
        /// </summary>
        public static readonly IList<Removal> Removals = new List<Removal>
        {
            new Removal("1.1.0", "LordeNoConfiguration.Global.Storage", "LastDirectory3"),
            new Removal("1.1.0", "LordeNoConfiguration.Global.Storage", "LastDirectory4"),
            new Removal("1.1.0", "LordeNoConfiguration.Global.Storage", "LastDirectory5"),

            new Removal("1.1.0", "LordeNoTrendView", "SimulationSpeed"),

            new Removal("1.1.0", "LordeNoConfiguration.DataSource.LRUSeries", "StartDate"),
            new Removal("1.1.0", "LordeNoConfiguration.DataSource.LRUSeries", "EndDate"),

            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelAUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelBUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelCUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelDUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelYUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelZUsed"),
            new Removal("1.3.0", "LordeNoConfiguration.DataView", "IsChannelSUsed"),

            new Removal("1.5.0", "LordeNoModbus", "UseTCP"),
            new Removal("1.5.0", "LordeNoModbus", "SlaveID"),
            new Removal("1.5.0", "LordeNoModbus", "ScanRateSeconds"),
            new Removal("1.5.0", "LordeNoModbus", "ModbusSerialSettings"),
            new Removal("1.5.0", "LordeNoModbus", "ModbusTCPSettings"),
            new Removal("1.5.0", "LordeNoModbus", "ModbusTiming"),
            new Removal("1.5.0", "LordeNoModbus", "ModbusColumns"),

            new Removal("1.5.0", "LordeNoConfiguration.DataSource", "SelectedTab"),
            new Removal("1.5.0", "LordeNoConfiguration.DataSource", "LRUSeries"),
            new Removal("1.5.0", "LordeNoConfiguration.DataSource", "RS232"),

            new Removal("1.15.0", "LordeNoConfiguration.DataSource", "IsFluxusX2SupportEnabled"),

            new Removal("1.22.0", "LordeNoConfiguration.LogicAnalyser", "DeactivatedLogicGraph"),

            new Removal("1.23.0", "LordeNoConfiguration.Global", "OverViewSecondDiagramSize"),

            new Removal("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "AutoRead"),
            new Removal("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM_LRUEntry.Modbus_COM", "AutoRead"),
            new Removal("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "AutoRead"),
            new Removal("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP_LRUEntry.Modbus_TCP", "AutoRead"),

            new Removal("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM", "AutoRead"),
            new Removal("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM_LRUEntry.V25_COM", "AutoRead"),
            new Removal("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP", "AutoRead"),
            new Removal("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP_LRUEntry.V25_TCP", "AutoRead"),

            new Removal("1.23.0", "LordeNoConfiguration.DataSource.Arm_USB_Config", "AutoRead"),
            new Removal("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP", "AutoRead"),
            new Removal("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP_LRUEntry.Arm_TCP", "AutoRead"),

            new Removal("1.23.2", "LordeNoConfiguration.DataSource", "IsEditWithArmFluxDataButtonVisible"),

            new Removal("1.23.3", "LordeNoConfiguration.DataSource", "ConnectionKind"),

            new Removal("1.35.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "FlowVelocityExpectedMetersPerSecond"),
        };

        /// <summary>
        /// Addition entries use four constructor shapes: version, path and name alone for a
        /// container element; plus a text value for a leaf; plus an empty value and a count; or
        /// plus a list of strings. The path is the parent's path, so a container such as
        /// ("LordeNoConfiguration", "DataView") is listed before entries whose path is
        /// "LordeNoConfiguration.DataView". In every counted entry shown, the list-valued children
        /// below it carry exactly that many items. For example, DataViewChannelConfig has 7 and
        /// Channel lists A, B, C, D, Y, Z, S; DiagnosticTrendDiagram has 8 with 8-item Quality and
        /// ColId lists. All values are text, including numbers, flags and "NaN".
        /// </summary>
        public static readonly IList<Addition> Additions = new List<Addition>
        {
            // 1.1.0
            new Addition("1.1.0", "LordeNoConfiguration", "DataView"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsConfigurationExpanded", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelAUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelBUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelCUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelDUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelYUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelZUsed", "True"),
            new Addition("1.1.0", "LordeNoConfiguration.DataView", "IsChannelSUsed", "True"),

            new Addition("1.1.0", "LordeNoConfiguration.DataSource.RS232", "Baudrate", "9600"),
            new Addition("1.1.0", "LordeNoConfiguration.DataSource.RS232", "StopBits", "One"),
            new Addition("1.1.0", "LordeNoConfiguration.DataSource.RS232", "Parity", "Even"),

            new Addition("1.1.0", "LordeNoTrendView.TrendDiagram", "IsVisible", "True"),
            new Addition("1.1.0", "LordeNoMeasurementViewTab.MeasurementDiagram", "IsVisible", "True"),

            // 1.2.0
            new Addition("1.2.0", "LordeNoConfiguration.Global", "Localization"),
            new Addition("1.2.0", "LordeNoConfiguration.Global.Localization", "AutoDetectLanguage", "True"),
            new Addition("1.2.0", "LordeNoConfiguration.Global.Localization", "SelectedLanguage", "English"),

            new Addition("1.2.0", "LordeNoTrendView.TrendDiagram", "MinDiagramSize", "150"),
            new Addition("1.2.0", "LordeNoMeasurementViewTab.MeasurementDiagram", "MinDiagramSize", "150"),

            // 1.3.0
            new Addition("1.3.0", "LordeNoConfiguration.DataView", "DataViewChannelConfig", "", 7),
            new Addition("1.3.0", "LordeNoConfiguration.DataView.DataViewChannelConfig", "Channel",
                new List<string>{"A", "B", "C", "D", "Y", "Z", "S"}),
            new Addition("1.3.0", "LordeNoConfiguration.DataView.DataViewChannelConfig", "ShowChannel", "True"),

            new Addition("1.3.0", "LordeNoConfiguration", "SetupView"),

            new Addition("1.3.0", "LordeNoConfiguration.Global", "OverViewOverallSize", "0.15"),
            new Addition("1.3.0", "LordeNoConfiguration.Global", "OverViewSecondDiagramSize", "0.50"),

            // 1.4.0
            new Addition("1.4.0", "LordeNoConfiguration.DataSource.RS232", "UseTCP", "True"),
            new Addition("1.4.0", "LordeNoConfiguration.DataSource.RS232", "ReadSetup", "True"),
            new Addition("1.4.0", "LordeNoConfiguration.DataSource.RS232", "ModbusTCPSettings"),
            new Addition("1.4.0", "LordeNoConfiguration.DataSource.RS232.ModbusTCPSettings", "DeviceIPorName", "10.0.0.1"),
            new Addition("1.4.0", "LordeNoConfiguration.DataSource.RS232.ModbusTCPSettings", "TCPPort", "10001"),

            // 1.5.0
            new Addition("1.5.0", "LordeNoConfiguration.ReportView", "ShowFirstSnapOnSummaryPage", "True"),

            new Addition("1.5.0", "LordeNoModbus", "Modbus_COM_Config"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config", "Modbus_COM"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "SlaveID", "1"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "ScanRateMilliseconds", "5000"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "COM"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.COM", "Port", "COM3"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.COM", "Baudrate", "9600"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.COM", "StopBits", "One"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.COM", "Parity", "Even"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "ModbusTiming"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusTiming", "UseCustomTimingSettings", "false"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusTiming", "ReadTimeoutMilliseconds", "1500"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusTiming", "RetryCount", "3"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusTiming", "WaitToRetryMilliseconds", "500"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "ModbusColumns"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusColumns", "ModbusColumn", "", 3),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusColumns.ModbusColumn", "Channel", "A"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.ModbusColumns.ModbusColumn", "LoggerCol",
                new List<string> {"22", "4", "30"}),

            new Addition("1.5.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "AutoRead", "No"),

            new Addition("1.5.0", "LordeNoModbus", "Modbus_TCP_Config"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config", "Modbus_TCP"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "SlaveID", "1"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "ScanRateMilliseconds", "5000"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "TCP"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.TCP", "IP", "127.0.0.1"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.TCP", "Port", "502"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "ModbusTiming"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusTiming", "UseCustomTimingSettings", "false"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusTiming", "ReadTimeoutMilliseconds", "1500"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusTiming", "RetryCount", "3"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusTiming", "WaitToRetryMilliseconds", "500"),

            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "ModbusColumns"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusColumns", "ModbusColumn", "", 3),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusColumns.ModbusColumn", "Channel", "A"),
            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.ModbusColumns.ModbusColumn", "LoggerCol",
                new List<string> { "22", "4", "30" }),

            new Addition("1.5.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "AutoRead", "No"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "IsDeviceConfigurationExpanded", "True"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "IsModbusQuantitiesExpanded", "True"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "IsFileSourceSelected", "True"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "ConnectionKind", "None"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "FileConfig"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "V25_COM_Config"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config", "V25_COM"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM", "COM"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.COM", "Port", "COM1"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.COM", "Baudrate", "9600"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.COM", "StopBits", "One"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.COM", "Parity", "Even"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM", "AutoRead", "No"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "V25_TCP_Config"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_TCP_Config", "V25_TCP"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP", "TCP"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP.TCP", "IP", "127.0.0.1"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP.TCP", "Port", "10001"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP", "AutoRead", "No"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "Arm_USB_Config"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_USB_Config", "ScanRateMilliseconds", "1000"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_USB_Config", "SerialNumber"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_USB_Config", "AutoRead", "Setup"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource", "Arm_TCP_Config"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config", "Arm_TCP"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP", "ScanRateMilliseconds", "1000"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP", "TCP"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP.TCP", "IP", "127.0.0.1"),
            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP.TCP", "Port", "50001"),

            new Addition("1.5.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP", "AutoRead", "Setup"),

            // 1.6.0
            new Addition("1.6.0", "LordeNoConfiguration.DataSource", "IsEditWithArmFluxDataButtonVisible", "False"),

            // 1.8.0
            new Addition("1.8.0", "LordeNoConfiguration.DataView", "IsExportDataExpanded", "True"),
            new Addition("1.8.0", "LordeNoConfiguration.DataView", "ColumnDelimiter", "TAB"),
            new Addition("1.8.0", "LordeNoConfiguration.DataView", "DecimalSeparator", ""),

            new Addition("1.8.0", "LordeNoConfiguration.DataSource", "IsFluxusX2SupportEnabled", "False"),

            new Addition("1.8.0", "LordeNoConfiguration.SetupView", "IsSetupViewVisible", "False"),

            // 1.12.0
            new Addition("1.12.0", "LordeNoConfiguration.ReportView", "SelectedConfigTab", "0"),

            new Addition("1.12.0", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewTable", "IsExportDataExpanded", "True"),

            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView", "MeasurementExport"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "DiagramWidth", "1280"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "DiagramHeight", "320"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "XAxis", "LastDiagram"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "Legend", "Auto"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "Overview", "Bottom"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "Diagnostics", "Right"),
            new Addition("1.12.0", "LordeNoConfiguration.MeasurementView.MeasurementExport", "TimeRange", "Top"),
            new Addition("1.12.0", "LordeNoMeasurementViewTab", "IsExportExpanded", "false"),

            // 1.13.0
            new Addition("1.13.0", "LordeNoConfiguration.Global", "Update"),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "FirstName", ""),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "LastName", ""),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "EMail", ""),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "Company", ""),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "Password", ""),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "CheckForUpdate", "True"),
            new Addition("1.13.0", "LordeNoConfiguration.Global.Update", "CheckForInternalReleases", "False"),

            new Addition("1.13.0", "LordeNoConfiguration.Global", "EnableAdvancedFeatures", "False"),

            new Addition("1.13.0", "LordeNoConfiguration.SetupView", "ShowAdvancedSettings", "False"),

            // 1.15.0
            new Addition("1.15.0", "LordeNoConfiguration.Global.Update", "DownloadDirectoryToRemove", ""),

            // 1.21.0
            new Addition("1.21.0", "LordeNoConfiguration", "LogicAnalyser"),
            new Addition("1.21.0", "LordeNoConfiguration.LogicAnalyser", "IsInspectionExpanded", "True"),
            new Addition("1.21.0", "LordeNoConfiguration.LogicAnalyser", "IsConfigurationExpanded", "False"),
            new Addition("1.21.0", "LordeNoConfiguration.LogicAnalyser", "ShowVolumeFlow", "True"),
            new Addition("1.21.0", "LordeNoConfiguration.LogicAnalyser", "ShowSoundSpeed", "True"),
            new Addition("1.21.0", "LordeNoConfiguration.LogicAnalyser", "ShowAmplitude", "True"),
            new Addition("1.21.0", "LordeNoConfiguration.Global", "WindowPlacement"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "IsValid", "False"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "Length", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "Flags", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "ShowCmd", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "MinPosX", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "MinPosY", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "MaxPosX", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "MaxPoxY", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "NormalPosLeft", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "NormalPosTop", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "NormalPosRight", "0"),
            new Addition("1.21.0", "LordeNoConfiguration.Global.WindowPlacement", "NormalPosBottom", "0"),

            // 1.23.0
            new Addition("1.23.0", "LordeNoConfiguration.Global", "IsEditSeriesExpanded", "False"),
            new Addition("1.23.0", "LordeNoConfiguration.Global", "IsSelectSeriesExpanded", "False"),

            new Addition("1.23.0", "LordeNoConfiguration.LogicAnalyser", "LogicAnalyserChartSize", "0.5"),

            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM_LRUEntry.Modbus_COM", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM_LRUEntry.Modbus_COM.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_COM_Config.Modbus_COM_LRUEntry.Modbus_COM.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP_LRUEntry.Modbus_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP_LRUEntry.Modbus_TCP.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoModbus.Modbus_TCP_Config.Modbus_TCP_LRUEntry.Modbus_TCP.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM_LRUEntry.V25_COM", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM_LRUEntry.V25_COM.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM_LRUEntry.V25_COM.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP_LRUEntry.V25_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP_LRUEntry.V25_TCP.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.V25_TCP_Config.V25_TCP_LRUEntry.V25_TCP.AutoReadSettings", "AutoReadSnaps", "No"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_USB_Config", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_USB_Config.AutoReadSettings", "AutoReadConnect", "Setup"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_USB_Config.AutoReadSettings", "AutoReadSnaps", "Always"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP.AutoReadSettings", "AutoReadConnect", "Setup"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP.AutoReadSettings", "AutoReadSnaps", "Always"),

            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP_LRUEntry.Arm_TCP", "AutoReadSettings"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP_LRUEntry.Arm_TCP.AutoReadSettings", "AutoReadConnect", "Setup"),
            new Addition("1.23.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP_LRUEntry.Arm_TCP.AutoReadSettings", "AutoReadSnaps", "Always"),

            // 1.23.2
            new Addition("1.23.2", "LordeNoConfiguration.Global", "EnableExpertSettings", "False"),
            new Addition("1.23.2", "LordeNoConfiguration.LogicAnalyser", "ShowChartMarkers", "False"),

            // 1.23.3
            new Addition("1.23.3", "LordeNoConfiguration.DataSource", "ConnectionKindLevel1", "GalriroX2"),
            new Addition("1.23.3", "LordeNoConfiguration.DataSource", "ConnectionKindLevel2", "USB"),

            // 1.25.2
            new Addition("1.25.2", "LordeNoConfiguration.LogicAnalyser", "AutoDeactivateGraphs", "True"),

            // 1.27.3
            new Addition("1.27.3", "LordeNoConfiguration.SetupView", "IsSelectSeriesExpanded", "False"),
            new Addition("1.27.3", "LordeNoConfiguration.ReportView", "KeepHeaderDetails", "False"),

            // 1.27.4
            new Addition("1.27.4", "LordeNoConfiguration.SetupView", "IsDifferencesExpanded", "True"),

            new Addition("1.27.4", "LordeNoConfiguration.DiagnosticsView", "DiagnosticsViewCompareTrend"),
            new Addition("1.27.4", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend", "IsInspectionExpanded", "True"),
            new Addition("1.27.4", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend", "IsConfigurationExpanded", "False"),

            // 1.27.5
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend", "ActiveChannels", "ABCDYZ"),

            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend", "DiagnosticTrendDiagram", "", 8),
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend.DiagnosticTrendDiagram", "Show", "True"),
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend.DiagnosticTrendDiagram", "Quality",
                new List<string> {"False", "False", "True", "True", "True", "True", "False", "False"}),
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend.DiagnosticTrendDiagram", "ColId",
                new List<string> {"4", "22", "26", "27", "31", "32", "34", "35"}),
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend.DiagnosticTrendDiagram", "DiagramSize", "NaN"),
            new Addition("1.27.5", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend.DiagnosticTrendDiagram", "MinDiagramSize", "150"),

            // 1.29.0
            new Addition("1.29.0", "LordeNoConfiguration.ReportView", "CompareReport"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "ShowMeasurementTaskDifferences", "True"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "ShowProcessInputDifferences", "True"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "ShowProcessOutputDifferences", "True"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "ShowLibrariesDifferences", "True"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "ShowDeviceSettingsDifferences", "True"),

            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "DiagnosticActiveChannels", "ABCDYZS"),

            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport", "DiagnosticReportDiagram", "", 3),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport.DiagnosticReportDiagram", "ShowPrimaryMeasurementResultNotColId",
                new List<string>{"True", "False", "False"}),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport.DiagnosticReportDiagram", "ColId",
                new List<string>{"0", "22", "31"}),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport.DiagnosticReportDiagram", "Rows", "10"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport.DiagnosticReportDiagram", "ShowTable", "True"),
            new Addition("1.29.0", "LordeNoConfiguration.ReportView.CompareReport.DiagnosticReportDiagram", "ShowDiagram", "True"),

            // 1.31.2
            new Addition("1.31.2", "LordeNoConfiguration.MeasurementView", "ChannelConfig", "ABCDYZS"),

            // 1.33.1
            new Addition("1.33.1", "LordeNoConfiguration.DataSource", "V25_Bluetooth_Config"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config", "V25_Bluetooth"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth", "DeviceAddress", ""),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth", "COM"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.COM", "Port", "COM1"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.COM", "Baudrate", "9600"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.COM", "StopBits", "Two"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.COM", "Parity", "Even"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth", "AutoReadSettings"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth.AutoReadSettings", "AutoReadSnaps", "No"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth_LRUEntry.V25_Bluetooth", "AutoReadSettings"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth_LRUEntry.V25_Bluetooth.AutoReadSettings", "AutoReadConnect", "No"),
            new Addition("1.33.1", "LordeNoConfiguration.DataSource.V25_Bluetooth_Config.V25_Bluetooth_LRUEntry.V25_Bluetooth.AutoReadSettings", "AutoReadSnaps", "No"),

            // 1.33.2
            new Addition("1.33.2", "LordeNoConfiguration.ReportView", "EmbedOriginalData", "True"),

            // 1.33.4
            new Addition("1.33.4", "LordeNoConfiguration.ReportView", "UncertaintyConfig"),
            new Addition("1.33.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "Enabled", "False"),
            new Addition("1.33.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "MeasurementPoint", ""),
            new Addition("1.33.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "WallThicknessMeasurement", ""),
            new Addition("1.33.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "OuterDiameterMeasurement", ""),
            new Addition("1.33.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "FlowVelocityExpectedMetersPerSecond", "3.0"),

            // 1.35.2
            new Addition("1.35.2", "LordeNoConfiguration.SetupView", "ShowDiffersFromDefaultValue", "False"),

            // 1.35.3
            new Addition("1.35.3", "LordeNoConfiguration.Global", "ImageExport"),
            new Addition("1.35.3", "LordeNoConfiguration.Global.ImageExport", "Width", "1280"),
            new Addition("1.35.3", "LordeNoConfiguration.Global.ImageExport", "Height", "320"),
            new Addition("1.35.3", "LordeNoConfiguration.Global.ImageExport", "ShowDataSourceName", "False"),
            new Addition("1.35.3", "LordeNoConfiguration.Global.ImageExport", "ShowNoOfMeasSeries", "False"),
            new Addition("1.35.3", "LordeNoConfiguration.Global.ImageExport", "ShowDateOfMeasurement", "False"),

            // 1.35.4
            new Addition("1.35.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "FlowVelocityMinMetersPerSecond", "0.1"),
            new Addition("1.35.4", "LordeNoConfiguration.ReportView.UncertaintyConfig", "FlowVelocityMaxMetersPerSecond", "5"),
        };

        /// <summary>
        /// Each ValueChange gives a version, a parent path, an element name and the new text value.
        /// Some entries revise defaults set earlier in Additions. SelectedLanguage starts as
        /// "English" in 1.2.0 and becomes "en" in 1.5.0. The V25_COM StopBits value moves from
        /// "One" to "Two" in 1.8.0. ActiveChannels changes from "ABCDYZ" in 1.27.5 to "ABCDYZS" in
        /// 1.27.7. EnableExpertSettings goes from "False" in 1.23.2 to "True" in 1.35.2. A version
        /// string here can match an Addition's version, so the tables share one version scheme.
        /// </summary>
        public static readonly IList<ValueChange> ValueChanges = new List<ValueChange>
        {
            new ValueChange("1.3.0", "LordeNoTrendView.TrendDiagram", "IsVisible", "True"),
            new ValueChange("1.3.0", "LordeNoMeasurementViewTab.MeasurementDiagram", "IsVisible", "True"),

            new ValueChange("1.5.0", "LordeNoConfiguration.Global.Localization", "AutoDetectLanguage", "True"),
            new ValueChange("1.5.0", "LordeNoConfiguration.Global.Localization", "SelectedLanguage", "en"),

            new ValueChange("1.8.0", "LordeNoConfiguration.DataSource.V25_COM_Config.V25_COM.COM", "StopBits", "Two"),
            new ValueChange("1.8.0", "LordeNoConfiguration.DataSource.Arm_TCP_Config.Arm_TCP.TCP", "Port", "50001"),

            new ValueChange("1.25.6", "LordeNoConfiguration.Global.Performance", "UseHighRenderPerformance", "True"),

            new ValueChange("1.27.7", "LordeNoConfiguration.DiagnosticsView.DiagnosticsViewCompareTrend", "ActiveChannels", "ABCDYZS"),

            new ValueChange("1.35.2", "LordeNoConfiguration.Global", "EnableExpertSettings", "True")
        };
    }
}
