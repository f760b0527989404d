/*
 * Holds the application's live configuration object and builds it at construction from the newest
 * per-version user settings file, from the embedded default XML, or from a factory builder. It
 * writes the object back on request, and also every minute when auto-save is on. Every public load
 * and save runs under one static lock, passes loaded XML through the migrator first, and on
 * failure logs and returns false instead of throwing. Configuration objects built here get
 * ConfigurationChanged as their callback, so edits reach CurrentConfigurationChanged subscribers
 * unless a suspend counter holds them back and keeps only the latest. In reader mode the
 * auto-read-on-connect choice of six data sources is stored and overridden after each full load
 * and put back around each save, so the file keeps the stored values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using LordeNo.Configuration.Manager.Properties;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Disposing stops only the auto-save timer; CurrentConfiguration is left as it is and the load
    /// and save methods do not check for disposal.
    /// </summary>
    public class ConfigurationManager : IConfigurationManager, IDisposable
    {
        #region Constants

        /// <summary>
        /// The same file name is used inside every version folder that GetFullConfigFilePath
        /// builds, so the folder alone tells one configuration version from another.
        /// </summary>
        private const string s_ConfigStorageFileName = "LordeNo.xml";

        /// <summary>
        /// One minute is used both as the first delay and as the period, so the first auto-save
        /// happens one minute after construction and then once a minute.
        /// </summary>
        private const int AutoSaveIntervalInMilliseconds = 60000;

        #endregion

        #region Properties

        /// <summary>
        /// A whole-configuration load, a reset to defaults and the factory path each assign a new
        /// object here instead of refilling the old one, so references taken earlier stop
        /// reflecting the live settings. Partial loads such as the colour scheme, Modbus and the
        /// view reset change sub-objects of the current object in place.
        /// </summary>
        public IConfiguration CurrentConfiguration
        {
            get;
            private set;
        }

        #endregion

        #region Private Fields

        private static readonly Source s_Log = new Source("Configuration.Manager");
        /// <summary>
        /// Because the lock object is static, it serialises loads and saves across every manager
        /// instance in the process. The constructor's initial load runs without it.
        /// </summary>
        private static readonly object ConfigLock = new object();

        /// <summary>
        /// Nesting depth of suspensions: change notifications are forwarded only while it is zero,
        /// and ResumeChangeNotifications never lets it drop below zero.
        /// </summary>
        private int m_SuspendCount;

        /// <summary>
        /// Only the most recent change raised during a suspension is kept. Three edits while
        /// suspended leave just the third edit's args here, to be replayed or dropped when the last
        /// resume arrives.
        /// </summary>
        private ChangedArgs m_LastChangeArgs;

        /// <summary>
        /// Null when the manager was built without auto-save and after Dispose.
        /// </summary>
        private Timer m_Timer;

        private readonly bool m_IsLordeNoReader;
        /// <summary>
        /// Six values in a fixed index order shared by the store and restore methods. The field is
        /// null outside reader mode and before anything has been stored.
        /// </summary>
        private EAutoReadOnConnect[] m_AutoReadOnConnectOriginalSettings;

        #endregion Private Fields

        #region public attributes/methods

        /// <summary>
        /// The embedded default XML text that ResetToDefaultConfiguration and
        /// ResetViewConfiguration parse.
        /// </summary>
        public static string DefaultConfiguration { get { return Resources.DefaultConfiguration; } }

        /// <summary>
        /// Raised synchronously by SendChanged, so handlers run on whatever thread made the change,
        /// including the timer thread during an auto-save.
        /// </summary>
        public event EventHandler<ChangedArgs> CurrentConfigurationChanged;

        /// <summary>
        /// Each path ends by assigning CurrentConfiguration. With loadUserConfig set,
        /// LoadUserConfiguration falls back to defaults and then to factory settings on failure.
        /// Without it, the factory settings are used at once and no file is read.
        /// </summary>
        public ConfigurationManager(bool loadUserConfig, bool autoSave, bool isLordeNoReader)
        {
            m_SuspendCount = 0;
            m_LastChangeArgs = null;
            m_AutoReadOnConnectOriginalSettings = null;
            m_IsLordeNoReader = isLordeNoReader;

            if (autoSave)
            {
                // The callback runs on a thread-pool thread; it reaches the file only through
                // SaveConfiguration, which takes ConfigLock.
                m_Timer = new Timer(TimerCallback, null, AutoSaveIntervalInMilliseconds, AutoSaveIntervalInMilliseconds);
            }

            if (loadUserConfig)
            {
                LoadUserConfiguration();
            }
            else
            {
                SetFactoryConfiguration();
            }
        }

        /// <summary>
        /// Only the managed timer is released. Clearing the field makes a second Dispose call do
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing && m_Timer != null)
            {
                m_Timer.Dispose();
                m_Timer = null;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Frees resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IChangeNotificationManager Members

        /// <summary>
        /// Extra resumes at zero are ignored, and only the resume that brings the count to zero may
        /// send anything. Example: suspend twice, then one change, then resume, which takes the
        /// count to 1 and returns; the next resume takes it to 0 and sends.
        /// </summary>
        public void ResumeChangeNotifications(bool sendChangeMessage, object container)
        {
            // already resumed, nothing to do
            if (m_SuspendCount == 0)
            {
                return;
            }

            // decrease suspend counter
            m_SuspendCount--;

            // still in suspend mode, nothing more to do
            if (m_SuspendCount > 0)
            {
                return;
            }

            // send change message for actual sender
            if (sendChangeMessage)
            {
                // send change messages for debug reasons
                if (container == null && m_LastChangeArgs != null)
                {
                    // With no container given, the change recorded during the suspension is
                    // replayed as it was.
                    SendChanged(m_LastChangeArgs);
                }
                // send generic change message for specific sender
                else if (container != null)
                {
                    // With a container, one generic message naming the container as sender
                    // replaces whatever was recorded, and it is sent even if nothing changed.
                    SendChanged(new ChangedArgs(container, null, null, null));
                }
            }

            // Cleared on every path that reaches zero, including when sendChangeMessage is false,
            // so a change recorded in one suspension is never sent after a later one.
            m_LastChangeArgs = null;
        }

        /// <summary>
        /// Each call raises the count by one, so each suspender needs a matching resume. Otherwise
        /// changes stay held back and only the last one is kept.
        /// </summary>
        public IChangeNotificationSuspender SuspendChangeNotifications(bool sendFinalNotification)
        {
            m_SuspendCount++;

            return new ChangeNotificationSuspender(this, sendFinalNotification);
        }

        /// <summary>
        /// Same counting as the flag overload; only what is handed to the suspender differs, here
        /// an object to name as sender on resume.
        /// </summary>
        public IChangeNotificationSuspender SuspendChangeNotifications(object container)
        {
            m_SuspendCount++;

            return new ChangeNotificationSuspender(this, container);
        }

        #endregion

        #region ITrendViewConfig Members

        /// <summary>
        /// With null instead of ConfigurationChanged, the object is detached from this manager's
        /// notification path and is not part of CurrentConfiguration.
        /// </summary>
        public ITrendViewConfig CreateEmptyTrendViewConfig()
        {
            // Note: changed events are not used in dialogs (triggered by data binding)
            return new TrendViewConfig(null);
        }

        /// <summary>
        /// The file is read, migrated to the current schema and then loaded into the caller's
        /// object. The cast requires the concrete TrendViewConfig; any other implementation throws
        /// inside the try and the method returns false.
        /// </summary>
        public bool LoadTrendViewConfig(string fileName, ITrendViewConfig trendViewConfig)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                    xmlDocument = MigrateUserConfiguration(xmlDocument);

                    ((TrendViewConfig)trendViewConfig).LoadFrom(xmlDocument);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadTrendViewConfig - Loading from file " + fileName + " failed with exception: "+e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Saving builds a fresh document and does not migrate, so the file is always written in
        /// the current schema.
        /// </summary>
        public bool SaveTrendViewConfig(string fileName, ITrendViewConfig trendViewConfig)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.CreateXmlDocument();
                    ((TrendViewConfig)trendViewConfig).SaveTo(xmlDocument);

                    XmlUtilities.SaveXmlDocument(xmlDocument, fileName);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveTrendViewConfig - Saving to file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

        #region ISingleMeasurementTabConfig Members

        /// <summary>
        /// Detached like the empty trend view config: no callback, so edits on it raise no
        /// notifications.
        /// </summary>
        public ISingleMeasurementTabConfig CreateEmptySingleMeasurementTabConfig()
        {
            // Note: changed events are not used in dialogs (triggered by data binding)
            return new SingleMeasurementTabConfig(null);
        }

        /// <summary>
        /// Same read, migrate and load sequence as LoadTrendViewConfig; a caller object that is not
        /// a SingleMeasurementTabConfig ends in false.
        /// </summary>
        public bool LoadSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig singleMeasurementViewConfig)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                    xmlDocument = MigrateUserConfiguration(xmlDocument);

                    ((SingleMeasurementTabConfig)singleMeasurementViewConfig).LoadFrom(xmlDocument);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadSingleMeasurementTabConfig - Loading from file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        public bool SaveSingleMeasurementTabConfig(string fileName, ISingleMeasurementTabConfig singleMeasurementViewConfig)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.CreateXmlDocument();
                    ((SingleMeasurementTabConfig)singleMeasurementViewConfig).SaveTo(xmlDocument);

                    XmlUtilities.SaveXmlDocument(xmlDocument, fileName);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveSingleMeasurementTabConfig - Saving to file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

        #region IColorSchemeConfig Members

        /// <summary>
        /// The CSV goes straight into the live global colour scheme with no migration step, because
        /// the migrator only handles XML.
        /// </summary>
        public bool LoadColorSchemeFromCSV(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    CSVColorImporter.LoadFromCSV((ColorSchemeConfig) CurrentConfiguration.GlobalConfig.GlobalColorScheme, fileName);
                    // Series keep their own colour and stroke values, so after the scheme changes
                    // they must be updated here or the diagrams keep the old colours.
                    UpdateColorsInConfiguration();

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadColorSchemeFromCSV - Loading from file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// The migrated file replaces the live global colour scheme, and then the series colours
        /// are brought up to date as after a CSV import.
        /// </summary>
        public bool LoadColorScheme(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                    xmlDocument = MigrateUserConfiguration(xmlDocument);

                    ((ColorSchemeConfig)CurrentConfiguration.GlobalConfig.GlobalColorScheme).LoadFrom(xmlDocument);
                    UpdateColorsInConfiguration();

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadColorScheme - Loading from file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the global colour scheme is written, not the per-series colours derived from it.
        /// </summary>
        public bool SaveColorScheme(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.CreateXmlDocument();
                    ((ColorSchemeConfig)CurrentConfiguration.GlobalConfig.GlobalColorScheme).SaveTo(xmlDocument);

                    XmlUtilities.SaveXmlDocument(xmlDocument, fileName);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveColorScheme - Saving to file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

        #region IModbusConfig Members
        /// <summary>
        /// The migrated file is loaded into the Modbus part of the live data source configuration;
        /// other data sources are untouched.
        /// </summary>
        public bool LoadModbusConfig(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                    xmlDocument = MigrateUserConfiguration(xmlDocument);

                    ((ModbusConfig)CurrentConfiguration.DataSourceConfig.ModbusConfig).LoadFrom(xmlDocument);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadModbusConfig - Loading from file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes only the Modbus part of the live configuration, in the current schema.
        /// </summary>
        public bool SaveModbusConfig(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.CreateXmlDocument();
                    ((ModbusConfig)CurrentConfiguration.DataSourceConfig.ModbusConfig).SaveTo(xmlDocument);

                    XmlUtilities.SaveXmlDocument(xmlDocument, fileName);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveModbusConfig - Saving to file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

        #region IConfigurationManager Members

        /// <summary>
        /// Replaces the whole live configuration through LoadConfigurationInternal, which also
        /// applies the reader-mode override and the expert-settings check.
        /// </summary>
        public bool LoadConfiguration(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    XmlDocument xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                    xmlDocument = MigrateUserConfiguration(xmlDocument);

                    LoadConfigurationInternal(xmlDocument);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("LoadConfiguration - Loading from file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Exceptions from SaveConfigurationInternal come out here, after its finally block has
        /// re-applied the reader-mode override, and are turned into false.
        /// </summary>
        public bool SaveConfiguration(string fileName)
        {
            lock (ConfigLock)
            {
                try
                {
                    return SaveConfigurationInternal(fileName);
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveConfiguration - Saving to file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// The file goes into the current version's folder, which is created if missing. The timer
        /// uses this overload. fileName starts empty so the log line still works if finding the
        /// path throws.
        /// </summary>
        public bool SaveConfiguration()
        {
            lock (ConfigLock)
            {
                string fileName = string.Empty;

                try
                {
                    fileName = GetFullConfigFilePath(ConfigurationVersions.CurrentVersion, true);

                    return SaveConfigurationInternal(fileName);
                }
                catch (Exception e)
                {
                    s_Log.LogError("SaveUserConfiguration - Saving settings file " + fileName + " failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// A false result means the defaults failed to load and the factory configuration was put
        /// in place instead.
        /// </summary>
        public bool ResetConfiguration()
        {
            lock (ConfigLock)
            {
                try
                {
                    return ResetToDefaultConfiguration();
                }
                catch (Exception e)
                {
                    s_Log.LogError("ResetConfiguration - Reset configuration to default failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// A throwaway configuration is built from the default XML, and only the trend, measurement
        /// and diagnostics-compare views of the live configuration are reset from it. All other
        /// settings keep their current values.
        /// </summary>
        public bool ResetViewConfiguration()
        {
            lock (ConfigLock)
            {
                try
                {
                    // Reset view settings to default
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(Resources.DefaultConfiguration);

                    // Built with a null callback, so the temporary object raises no change
                    // notifications while it is being filled.
                    Configuration currentConfiguration = new Configuration(null);
                    // do not propagate updates, as is no change triggered by user
                    // NOTE: CurrentConfiguration is already initialized in LoadUserConfiguration/ResetConfiguration
                    currentConfiguration.LoadFrom(xmlDoc);

                    // The live view objects receive the defaults through Initialize instead of
                    // being replaced.
                    CurrentConfiguration.TrendView.Initialize(currentConfiguration.TrendView);
                    CurrentConfiguration.MeasurementView.Initialize(currentConfiguration.MeasurementView);
                    CurrentConfiguration.DiagnosticsView.DiagnosticsViewCompareTrendConfig.Initialize(currentConfiguration.DiagnosticsView.DiagnosticsViewCompareTrendConfig);

                    return true;
                }
                catch (Exception e)
                {
                    s_Log.LogError("ResetViewConfiguration - Reset view configuration to default failed with exception: " + e.ToString());
                    return false;
                }
            }
        }

        #endregion

        #endregion public attributes/methods

        #region private attributes/methods

        /// <summary>
        /// Failures are logged and returned as false by SaveConfiguration, so none reach the timer
        /// thread.
        /// </summary>
        private void TimerCallback(object state)
        {
            SaveConfiguration();
        }

        /// <summary>
        /// Passed to every Configuration built by this manager. While suspended, a change is only
        /// recorded, overwriting any earlier recorded change.
        /// </summary>
        private void ConfigurationChanged(ChangedArgs args)
        {
            if (m_SuspendCount > 0)
            {
                m_LastChangeArgs = args;
                return;
            }


            SendChanged(args);
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void SendChanged(ChangedArgs args)
        {
            if (CurrentConfigurationChanged == null)
                return;

            CurrentConfigurationChanged(this, args);
        }

        /// <summary>
        /// Looks for the current version's file first, then for older version files, and finally
        /// uses the defaults. Any exception along the way also ends in the defaults.
        /// </summary>
        private void LoadUserConfiguration()
        {
            string fileName = string.Empty;

            try
            {
                XmlDocument xmlDocument = null;

                // Load current user config, if MinorVersion was not increased 
                fileName = GetFullConfigFilePath(ConfigurationVersions.CurrentVersion, false);
                // A file for the current version is loaded as it is, with no migration.
                if (File.Exists(fileName))
                {
                    s_Log.LogInformation("LoadUserConfiguration - Loaded current user configuration with version " + GetVersionString(ConfigurationVersions.CurrentVersion));
                    xmlDocument = XmlUtilities.LoadXmlDocument(fileName);
                }
                // Otherwise, migrate latest found configuration
                else
                {
                    // The loop starts at index 1 and stops at the first existing file, so the list
                    // order decides which older file is used. Only that one is migrated and later
                    // matches are ignored.
                    List<Version> reverseVersions = ConfigurationVersions.Versions;
                    for (int index = 1; index < reverseVersions.Count; index++)
                    {
                        string oldFileName = GetFullConfigFilePath(reverseVersions[index], false);
                        if (File.Exists(oldFileName))
                        {
                            s_Log.LogInformation("LoadUserConfiguration - No current user config found, but an old one with version " + GetVersionString(reverseVersions[index]));
                            xmlDocument = XmlUtilities.LoadXmlDocument(oldFileName);

                            xmlDocument = MigrateUserConfiguration(xmlDocument);
                            break;
                        }
                    }
                }

                // Still null here only when no current or older file was found.
                if (xmlDocument != null)
                {
                    LoadConfigurationInternal(xmlDocument);
                }
                else
                {
                    s_Log.LogInformation("LoadUserConfiguration - No current or old user config found. First time start-up, use default LordeNo configuration");
                    ResetToDefaultConfiguration();
                }
            }
            catch (Exception e)
            {
                // Covers failures in reading, migrating and applying alike. The default reset then
                // falls back to factory settings if it fails too.
                s_Log.LogError("LoadUserConfiguration - Loading settings file " + fileName + " failed with exception. Use default LordeNo configuration. " + e.ToString());
                ResetToDefaultConfiguration();
            }
        }

        /// <summary>
        /// CurrentConfiguration must be assigned before the override is stored, because
        /// StoreAndResetAutoReadOnConnectOriginalSettings reads the data source settings through
        /// CurrentConfiguration.
        /// </summary>
        private void LoadConfigurationInternal(XmlDocument doc)
        {
            Configuration cfg = new Configuration(ConfigurationChanged);
            // do not propagate updates, as is no change triggered by user
            cfg.LoadFrom(doc);
            CurrentConfiguration = cfg;
            // workaround for testing F715 auto reset in LordeNo reader
            StoreAndResetAutoReadOnConnectOriginalSettings();

            DisableInactiveButEnabledExpertSettings();
        }

        /// <summary>
        /// In reader mode the stored originals are put back before SaveTo so the file holds them.
        /// The finally block re-stores and overrides them whether or not the write succeeds.
        /// Example: stored values A to F are restored, written, read back as A to F, and set to
        /// ClearAndSaveMemory again.
        /// </summary>
        private bool SaveConfigurationInternal(string fileName)
        {
            // workaround for testing F715 auto reset in LordeNo reader
            RestoreAutoReadOnConnectOriginalSettings();

            try
            {
                XmlDocument xmlDocument = XmlUtilities.CreateXmlDocument();
                ((Configuration)CurrentConfiguration).SaveTo(xmlDocument);

                XmlUtilities.SaveXmlDocument(xmlDocument, fileName);

                return true;
            }
            finally
            {
                // workaround for testing F715 auto reset in LordeNo reader
                StoreAndResetAutoReadOnConnectOriginalSettings();
            }
        }

        /// <summary>
        /// The default XML is loaded while notifications are suspended with the new object as
        /// container. Then the configuration directory under the user's documents folder is ensured
        /// and recorded. Any failure, including in directory creation, switches to the factory
        /// configuration and returns false.
        /// </summary>
        private bool ResetToDefaultConfiguration()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Resources.DefaultConfiguration);

                // Note: do not propagate updates, as is no change triggered by user (use object as container)
                Configuration cfg = new Configuration(ConfigurationChanged);
                using (IChangeNotificationSuspender notificationSuspender = SuspendChangeNotifications(cfg))
                {
                    cfg.LoadFrom(xmlDoc);
                    CurrentConfiguration = cfg;

                    // workaround for testing F715 auto reset in LordeNo reader
                    StoreAndResetAutoReadOnConnectOriginalSettings();

                    DisableInactiveButEnabledExpertSettings();
                    // Overwrite configuration file default directory path due to fact configuration resource is shared (TestReport, LordeNo)
                    //  Use a subdirectory within "My Documents" folder.
                    //  If folder does not exist yet, create it first
                    //  so config evaluation tool does not need elevated rights
                    var mydoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    var configDir = Path.Combine(mydoc, "LordeNo");
                    // CreateDirectory does nothing when the folder already exists, so a repeated
                    // reset does not fail here.
                    Directory.CreateDirectory(configDir);
                    // sub dir for configuration files
                    var configurationDir = Path.Combine(configDir, "Configurations");
                    Directory.CreateDirectory(configurationDir);
                    // Set after LoadFrom, so this path replaces whatever directory the default XML
                    // contains.
                    CurrentConfiguration.GlobalConfig.StorageConfig.LastDirectoryForConfigurationFiles = configurationDir;
                }

                s_Log.LogInformation("ResetConfigurationInternal - Set default LordeNo configuration.");

                return true;
            }
            catch (Exception e)
            {
                s_Log.LogError("ResetConfigurationInternal - Reset to default configuration failed unexpected with exception. Use factory LordeNo configuration " + e.ToString());

                SetFactoryConfiguration();

                return false;
            }
        }

        /// <summary>
        /// Builds LocalApplicationData, a vendor folder, LordeNo, the version string and the file
        /// name. Reads pass createDir false, so looking for an old version never creates an empty
        /// folder.
        /// </summary>
        private static string GetFullConfigFilePath(Version version, bool createDir)
        {
            string versionString = GetVersionString(version);

            // Query for "special folder"   
            string sLocal = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string sAppData = Path.Combine(sLocal, "TELVETIA GmbH");

            string sConfigDir = Path.Combine(sAppData, "LordeNo");
            sConfigDir = Path.Combine(sConfigDir, versionString);

            if (createDir)
            {
                // Does folder already exist in "Special folder"?  
                if (!Directory.Exists(sConfigDir))
                {
                    Directory.CreateDirectory(sConfigDir);
                }
            }

            // Each configuration version gets its own folder. For example, version 2.5.3 gives
            // "...\LordeNo\2.05.03\LordeNo.xml". Older files therefore stay readable for
            // migration.
            return Path.Combine(sConfigDir, s_ConfigStorageFileName);
        }

        private static string GetVersionString(Version version)
        {
            return string.Format("{0}.{1:00}.{2:00}", version.Major, version.Minor, version.Build);
        }

        /// <summary>
        /// A new migrator is made per call. Callers use the returned document, not the one they
        /// passed in.
        /// </summary>
        private static XmlDocument MigrateUserConfiguration(XmlDocument doc)
        {
            ConfigurationMigrator cm = new ConfigurationMigrator();
            return cm.Migrate(doc);
        }

        /// <summary>
        /// The configuration is built in code rather than from XML and wrapped with
        /// ConfigurationChanged. Unlike the two XML paths, this path neither stores the reader
        /// override nor runs the expert-settings check, so the stored array stays null and restore
        /// skips.
        /// </summary>
        private void SetFactoryConfiguration()
        {
            // No change notifications here, as on application start to late for subscribers
            Configuration cfg = FactoryConfigurationBuilder.Build();
            CurrentConfiguration = new Configuration(cfg, ConfigurationChanged);
        }

        /// <summary>
        /// Each series takes line colour and stroke from the first scheme entry with the same
        /// logger column id and channel. Series with no matching entry keep their current values.
        /// </summary>
        private void UpdateColorsInConfiguration()
        {
            // Measurement
            foreach (ISingleMeasurementTabConfig singleTabViewConfig in CurrentConfiguration.MeasurementView.SingleMeasurementTabViewConfigs)
            {
                foreach (ISingleMeasurementDiagramConfig diagramConfig in singleTabViewConfig.Diagrams)
                {
                    foreach (IDiagramSeriesConfig series in diagramConfig.Series)
                    {
                        IColorConfig colorConfig = CurrentConfiguration.GlobalConfig.GlobalColorScheme.Colors
                            .FirstOrDefault(oneElem => oneElem.PropertyLoggerColId == series.PropertyLoggerColId && oneElem.Channel == series.Channel);
                        if (colorConfig != null)
                        {
                            series.LineColor = colorConfig.LineColor;
                            series.LineStroke = colorConfig.LineStroke;
                        }
                    }
                }
            }

            // Trend Viewer
            foreach (ITrendViewDiagramConfig diagramConfig in CurrentConfiguration.TrendView.TrendViewDiagramConfigs)
            {
                foreach (IDiagramSeriesConfig series in diagramConfig.Series)
                {
                    IColorConfig colorConfig = CurrentConfiguration.GlobalConfig.GlobalColorScheme.Colors
                            .FirstOrDefault(oneElem => oneElem.PropertyLoggerColId == series.PropertyLoggerColId && oneElem.Channel == series.Channel);
                    if (colorConfig != null)
                    {
                        series.LineColor = colorConfig.LineColor;
                        series.LineStroke = colorConfig.LineStroke;
                    }
                }
            }
        }

        /// <summary>
        /// Expert settings are switched off when they are on but none of advanced features,
        /// advanced setup settings or internal-release checks is on. Example: true, false, false,
        /// false turns expert off, while any one of the other three being true keeps it on.
        /// </summary>
        private void DisableInactiveButEnabledExpertSettings()
        {
            bool enableExpertSettings = CurrentConfiguration.GlobalConfig.EnableExpertSettings;
            bool enableAdvancedFeatures = CurrentConfiguration.GlobalConfig.EnableAdvancedFeatures;
            bool showAdvancedSettings = CurrentConfiguration.SetupView.ShowAdvancedSettings;
            bool checkForLocalReleases = CurrentConfiguration.GlobalConfig.UpdateConfig.CheckForInternalReleases;
            if (enableExpertSettings && !enableAdvancedFeatures && !showAdvancedSettings && !checkForLocalReleases)
            {
                CurrentConfiguration.GlobalConfig.EnableExpertSettings = false;
            }
        }

        // workaround for testing F715 auto reset in LordeNo reader
        private void StoreAndResetAutoReadOnConnectOriginalSettings()
        {
            // auto reset only matter in LordeNo reader context
            m_AutoReadOnConnectOriginalSettings = null;
            // Clearing the array first means that outside reader mode a later restore finds
            // nothing and does nothing.
            if (!m_IsLordeNoReader)
            {
                return;
            }

            IDataSourceConfig dsCfg = CurrentConfiguration.DataSourceConfig;

            // Index order: 0 V25 COM, 1 V25 TCP, 2 Modbus COM, 3 Modbus TCP, 4 Arm USB, which has
            // no CurrentConfig level, and 5 Arm TCP. The restore method and its length check of
            // six rely on this order, so adding a source means changing both methods.
            m_AutoReadOnConnectOriginalSettings = new EAutoReadOnConnect[6];
            m_AutoReadOnConnectOriginalSettings[0] = dsCfg.V25_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect;
            m_AutoReadOnConnectOriginalSettings[1] = dsCfg.V25_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect;
            m_AutoReadOnConnectOriginalSettings[2] = dsCfg.ModbusConfig.Modbus_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect;
            m_AutoReadOnConnectOriginalSettings[3] = dsCfg.ModbusConfig.Modbus_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect;
            m_AutoReadOnConnectOriginalSettings[4] = dsCfg.Arm_USB_Config.AutoReadSettings.AutoReadConnect;
            m_AutoReadOnConnectOriginalSettings[5] = dsCfg.Arm_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect;

            // replace for testing
            dsCfg.V25_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
            dsCfg.V25_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
            dsCfg.ModbusConfig.Modbus_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
            dsCfg.ModbusConfig.Modbus_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
            dsCfg.Arm_USB_Config.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
            dsCfg.Arm_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.ClearAndSaveMemory;
        }
        // workaround for testing F715 auto reset in LordeNo reader
        private void RestoreAutoReadOnConnectOriginalSettings()
        {
            // auto reset only matter in LordeNo reader context
            if (!m_IsLordeNoReader)
            {
                // The same reader-mode condition as in the store method, so outside reader mode
                // the live values are never touched.
                return;
            }
            // ... but may not be stored, e.g.
            if (m_AutoReadOnConnectOriginalSettings == null || m_AutoReadOnConnectOriginalSettings.Length != 6)
            {
                // Also covers configurations from the factory path, where nothing was stored.
                return;
            }

            // Writes the stored values back by the same index order. The array is left as it is
            // and is overwritten by the next store call.
            IDataSourceConfig dsCfg = CurrentConfiguration.DataSourceConfig;

            dsCfg.V25_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[0];
            dsCfg.V25_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[1];
            dsCfg.ModbusConfig.Modbus_COM_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[2];
            dsCfg.ModbusConfig.Modbus_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[3];
            dsCfg.Arm_USB_Config.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[4];
            dsCfg.Arm_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = m_AutoReadOnConnectOriginalSettings[5];
        }

        #endregion private attributes/methods
    }
}
