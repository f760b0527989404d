// Test helper: what DefaultLordeNoFactory constructs, except the configuration manager. ConfigurationManager fills its
// factory configuration with System.Windows.Media colours, which Mono cannot load, so the tests hand the Logic the
// configuration itself (the manager's root Configuration class, default values) through a plain manager.
using System;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic;
using LordeNo.Logic.AutoUpdate;
using LordeNo.Logic.Calculation;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models;
using LordeNo.Logic.Report;

namespace LordeNo.Tests.Logic
{
    /// <summary>
    /// Only CurrentConfiguration, the parameterless SaveConfiguration and Dispose do anything;
    /// every other member throws NotSupportedException, so a Logic path that reaches one of them
    /// fails the test at once instead of reading or writing files.
    /// </summary>
    internal sealed class TestConfigurationManager : IConfigurationManager
    {
        /// <summary>
        /// One configuration per manager, built with a null argument and default values; tests edit
        /// it through TestFactory.LastFactory.Config, and the Logic holding this manager reads
        /// those same values.
        /// </summary>
        public IConfiguration CurrentConfiguration { get; } = new LordeNo.Configuration.Manager.Configuration(null);
        /// <summary>
        /// Handlers are neither stored nor raised, so nothing is notified when a test changes a
        /// configuration value directly.
        /// </summary>
        public event EventHandler<ChangedArgs> CurrentConfigurationChanged { add { } remove { } }
        public ITrendViewConfig CreateEmptyTrendViewConfig() { throw new NotSupportedException(); }
        public bool LoadTrendViewConfig(string fileName, ITrendViewConfig config) { throw new NotSupportedException(); }
        public bool SaveTrendViewConfig(string fileName, ITrendViewConfig config) { throw new NotSupportedException(); }
        public ISingleMeasurementTabConfig CreateEmptySingleMeasurementTabConfig() { throw new NotSupportedException(); }
        public bool LoadSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig config) { throw new NotSupportedException(); }
        public bool SaveSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig config) { throw new NotSupportedException(); }
        public bool LoadColorSchemeFromCSV(string fileName) { throw new NotSupportedException(); }
        public bool LoadColorScheme(string fileName) { throw new NotSupportedException(); }
        public bool SaveColorScheme(string fileName) { throw new NotSupportedException(); }
        public bool LoadModbusConfig(string fileName) { throw new NotSupportedException(); }
        public bool SaveModbusConfig(string fileName) { throw new NotSupportedException(); }
        public bool LoadConfiguration(string fileName) { throw new NotSupportedException(); }
        public bool SaveConfiguration(string fileName) { throw new NotSupportedException(); }
        /// <summary>
        /// Reports success without writing anything, so a Logic that saves its configuration never
        /// touches disk here.
        /// </summary>
        public bool SaveConfiguration() { return true; }
        public bool ResetConfiguration() { throw new NotSupportedException(); }
        public bool ResetViewConfiguration() { throw new NotSupportedException(); }
        public IChangeNotificationSuspender SuspendChangeNotifications(bool sendFinalNotification) { throw new NotSupportedException(); }
        public IChangeNotificationSuspender SuspendChangeNotifications(object container) { throw new NotSupportedException(); }
        public void Dispose() { }
    }

    /// <summary>DefaultLordeNoFactory's products around the test configuration manager.</summary>
    internal sealed class TestFactory : ILordeNoFactory
    {
        /// <summary>
        /// The single manager that CreateConfigurationManager hands out, so the test reaches the
        /// same configuration the Logic uses.
        /// </summary>
        public readonly TestConfigurationManager Config = new TestConfigurationManager();

        /// <summary>
        /// Both arguments are ignored; every call returns Config.
        /// </summary>
        public IConfigurationManager CreateConfigurationManager(bool autoSaveConfig, bool isLordeNoReader) { return Config; }
        public IDeviceDataFactory CreateDeviceDataFactory() { return new LordeNo.DataSource.Common.DeviceDataFactory(); }
        public IDataProvider CreateDataProvider() { return new LordeNo.DataProvider.DataProvider(); }
        public IStatisticsCalculator CreateStatisticsCalculator() { return new StatisticsCalculator(); }
        /// <summary>
        /// The generator is built around the manager passed in, together with a new
        /// EditStateValueProvider.
        /// </summary>
        public IExcelGenerator CreateExcelGenerator(IConfigurationManager manager) { return new ExcelGenerator(manager, new EditStateValueProvider()); }
        public IApplicationReportManager CreateApplicationReportManager(IConfigurationManager manager, Version version, bool isLordeNoReader)
        {
            return new ApplicationReportManager(manager, version, isLordeNoReader);
        }

        /// <summary>The factory of the Logic made last on this thread, for its configuration.</summary>
        [ThreadStatic] public static TestFactory LastFactory;

        /// <summary>
        /// Each call replaces LastFactory, so a test must change the first Logic's configuration
        /// before making a second Logic on the same thread. The thread-static field keeps tests on
        /// other threads from overwriting it.
        /// </summary>
        public static global::LordeNo.Logic.Logic CreateLogic(bool readerMode = false)
        {
            LastFactory = new TestFactory();
            // The version is fixed at 1.0. The first delegate returns readerMode, and the second
            // always returns false.
            return new global::LordeNo.Logic.Logic(LastFactory, new Version(1, 0), new ApplicationWorkingMode(() => readerMode, () => false));
        }
    }
}
