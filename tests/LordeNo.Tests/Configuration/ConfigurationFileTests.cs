/*
 * Tests configuration sections on their way through XML: a section is saved into a document or
 * file, read back through ConfigurationMigrator, and loaded into a new section. The tests cover a
 * trend-view file from a newer version being refused, old Modbus and data-source layouts being
 * migrated, the factory default configuration, and change notifications. Each instance creates its
 * own temporary folder in the constructor and deletes it in Dispose. Since xUnit creates a new
 * instance for every test, no two tests share files.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Contracts;
using LordeNo.Configuration.Manager;
using Xunit;

namespace LordeNo.Tests.Configuration
{
    /// <summary>
    /// The file jobs of ConfigurationManager whose sections hold no System.Windows.Media.Color
    /// (PresentationCore is not there under Mono), done in the manager's steps: save writes the
    /// section into a new document; load reads the file, migrates it and loads the section.
    /// </summary>
    public class ConfigurationFileTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps parallel or leftover runs from clashing.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "LordeNoConfigTests_" + Guid.NewGuid().ToString("N"));

        public ConfigurationFileTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        /// <summary>
        /// Migration runs before the section loads the document, in the same order the manager
        /// uses. Without it, an old file would still hold its old elements.
        /// </summary>
        private static XmlDocument ReadAndMigrate(string fileName)
        {
            return new ConfigurationMigrator().Migrate(XmlUtilities.LoadXmlDocument(fileName));
        }

        /// <summary>
        /// 1.36.0 is newer than the current 1.35.4 and is refused with an IOException. A 1.35.4
        /// file loads.
        /// </summary>
        [Theory]
        [InlineData("1.36.0", false)]
        [InlineData("1.35.4", true)]
        public void TrendViewFileOfANewerVersionIsRefused(string version, bool loads)
        {
            string fileName = Path.Combine(m_Dir, "trend.xml");
            File.WriteAllText(fileName, "<?xml version=\"1.0\" encoding=\"UTF-8\"?><LordeNoTrendView Version=\"" + version + "\">" +
                "<IsInspectionExpanded>True</IsInspectionExpanded><IsConfigurationExpanded>False</IsConfigurationExpanded></LordeNoTrendView>");
            // The constructor argument is the change callback (see changes.Add below). Null means
            // no notifications are wanted.
            TrendViewConfig trendView = new TrendViewConfig(null);

            Exception error = Record.Exception(() => trendView.LoadFrom(ReadAndMigrate(fileName)));

            Assert.Equal(loads, error == null);
            // The file says True, so IsInspectionExpanded is true only if the load went through. A
            // refused file leaves it false.
            Assert.Equal(loads, trendView.IsInspectionExpanded);
            if (!loads)
            {
                Assert.IsType<IOException>(error);
            }
        }

        [Fact]
        public void ModbusSettingsAreExportedAndImported()
        {
            string fileName = Path.Combine(m_Dir, "x.ModbusConfig.xml");
            ModbusConfig exported = new ModbusConfig(null);
            exported.Modbus_TCP_Config.CurrentConfig.TCPConfig.IP = "127.0.0.1";
            exported.Modbus_TCP_Config.CurrentConfig.SlaveID = 7;
            // Values are set in each part of the section: TCP, COM, a device entry and a logger
            // column, so the round trip covers all of them.
            exported.Modbus_COM_Config.CurrentConfig.COMConfig.Parity = System.IO.Ports.Parity.Even;
            IModbus_COM_LRUEntry lru = exported.Modbus_COM_Config.AddNewLRU();
            lru.LRUDeviceInfo.SerialNumber = "12345";
            lru.Modbus_COM.ModbusColumns.AddNewModbusColumn().LoggerCol = 22;
            XmlDocument doc = XmlUtilities.CreateXmlDocument();
            exported.SaveTo(doc);
            // Save works as in the manager: the section writes into a fresh document, which is
            // then written to the file.
            XmlUtilities.SaveXmlDocument(doc, fileName);

            ModbusConfig imported = new ModbusConfig(null);
            imported.LoadFrom(ReadAndMigrate(fileName));

            Assert.Equal("127.0.0.1", imported.Modbus_TCP_Config.CurrentConfig.TCPConfig.IP);
            Assert.Equal(7, imported.Modbus_TCP_Config.CurrentConfig.SlaveID);
            Assert.Equal(System.IO.Ports.Parity.Even, imported.Modbus_COM_Config.CurrentConfig.COMConfig.Parity);
            Assert.Equal("12345", Assert.Single(imported.Modbus_COM_Config.LRUs).LRUDeviceInfo.SerialNumber);
            // LoggerCol is unsigned, hence 22u.
            Assert.Equal(22u, Assert.Single(imported.Modbus_COM_Config.LRUs[0].Modbus_COM.ModbusColumns.ModbusColumns).LoggerCol);
        }

        [Fact]
        public void ModbusFileFromBeforeTheAutoReadSettingsIsImported()
        {
            // Up to 1.22.0 a Modbus connection had an AutoRead element; 1.23.0 replaced it.
            string fileName = Path.Combine(m_Dir, "old.ModbusConfig.xml");
            ModbusConfig exported = new ModbusConfig(null);
            exported.Modbus_TCP_Config.AddNewLRU();
            XmlDocument doc = XmlUtilities.CreateXmlDocument();
            exported.SaveTo(doc);
            // A current file is turned into a 1.22.0 one: the version is lowered and the
            // AutoReadSettings block is replaced by the old AutoRead element.
            string xml = doc.OuterXml.Replace("Version=\"1.35.4\"", "Version=\"1.22.0\"")
                .Replace("<AutoReadSettings><AutoReadConnect>No</AutoReadConnect><AutoReadSnaps>No</AutoReadSnaps></AutoReadSettings>", "<AutoRead>Setup</AutoRead>");
            // If the saved XML did not contain exactly the replaced text, the old layout would not
            // have been produced. This check makes the test fail in that case instead of passing
            // without testing anything.
            Assert.DoesNotContain("AutoReadSettings", xml);
            File.WriteAllText(fileName, xml);

            ModbusConfig imported = new ModbusConfig(null);
            // Set to Everything first, so that the assertion below can only pass if the value was
            // loaded from the file.
            imported.Modbus_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect = EAutoReadOnConnect.Everything;
            imported.LoadFrom(ReadAndMigrate(fileName));

            // The old AutoRead "Setup" comes out as AutoReadConnect No, both in the current
            // settings and in the device entry.
            Assert.Equal(EAutoReadOnConnect.No, imported.Modbus_TCP_Config.CurrentConfig.AutoReadSettings.AutoReadConnect);
            Assert.Equal(EAutoReadOnConnect.No, imported.Modbus_TCP_Config.LRUs[0].Modbus_TCP.AutoReadSettings.AutoReadConnect);
        }

        [Fact]
        public void DataSourceOfAnOldUserFileLoadsWithTheConnectionKindTheMigrationGives()
        {
            // A 1.23.2 file had ConnectionKind and no Bluetooth connection; 1.23.3 and 1.33.1 add them.
            XmlDocument doc = XmlUtilities.CreateXmlDocument();
            // DataSource is saved under a full configuration root, because the migrator works on
            // the whole document.
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("LordeNoConfiguration"));
            root.SetAttribute("Version", "1.23.2");
            new DataSourceConfig(null).SaveTo(root);
            XmlNode dataSource = root.SelectSingleNode("DataSource");
            // These are the elements a 1.23.2 file did not have. The old ConnectionKind element
            // takes their place.
            foreach (string name in new[] { "ConnectionKindLevel1", "ConnectionKindLevel2", "V25_Bluetooth_Config" })
            {
                dataSource.RemoveChild(dataSource.SelectSingleNode(name));
            }
            dataSource.AppendChild(doc.CreateElement("ConnectionKind")).InnerText = "None";

            DataSourceConfig loaded = new DataSourceConfig(null);
            loaded.LoadFromSilent(new ConfigurationMigrator().Migrate(doc).DocumentElement);

            // These four values come from the migration steps, not from the 1.23.2 file, which
            // held only ConnectionKind None.
            Assert.Equal(EDeviceConnectionKindLevel1.GalriroX2, loaded.ConnectionKindLevel1);
            Assert.Equal(EDeviceConnectionKindLevel2.USB, loaded.ConnectionKindLevel2);
            Assert.Equal("COM1", loaded.V25_Bluetooth_Config.CurrentConfig.COMConfig.Port);
            Assert.Equal(System.IO.Ports.StopBits.Two, loaded.V25_Bluetooth_Config.CurrentConfig.COMConfig.StopBits);
        }

        [Fact]
        public void FactoryDefaultConfigurationKeepsNoNeverSetMarker()
        {
            // First start and "Reset configuration" load this resource; the host and the logic
            // analyser split their windows by the two sizes (GridLength throws on NaN). Global
            // holds the colours, so its overview size is converted as GlobalConfig converts it.
            XmlDocument doc = new XmlDocument();
            // The built-in default configuration text is parsed exactly as given.
            doc.LoadXml(ConfigurationManager.DefaultConfiguration);
            // InvariantCulture is used so that a decimal point parses the same way on any system
            // locale.
            double overviewSize = Convert.ToDouble(doc.SelectSingleNode("LordeNoConfiguration/Global/OverViewOverallSize").InnerText, System.Globalization.CultureInfo.InvariantCulture);
            LogicAnalyserConfig logicAnalyser = new LogicAnalyserConfig(null);
            logicAnalyser.LoadFromSilent(doc.DocumentElement);

            // The NaN text and the int.MinValue text are the two markers of a value that was never
            // set.
            string[] markers = { double.NaN.ToString(System.Globalization.CultureInfo.InvariantCulture), int.MinValue.ToString() };
            Assert.Empty(doc.SelectNodes("//*[not(*)]").Cast<XmlNode>().Where(n => markers.Contains(n.InnerText)).Select(n => n.Name));
            // Because 1 - double.Epsilon rounds to 1, both window splits must be positive and no
            // more than one.
            Assert.InRange(overviewSize, double.Epsilon, 1 - double.Epsilon);
            Assert.InRange(logicAnalyser.LogicAnalyserChartSize, double.Epsilon, 1 - double.Epsilon);
        }

        [Fact]
        public void ChangeDeepInTheTreeIsReportedOnceWithItsValues()
        {
            System.Collections.Generic.List<ChangedArgs> changes = new System.Collections.Generic.List<ChangedArgs>();
            // Every change anywhere in the section tree reaches this one callback.
            DataSourceConfig dataSource = new DataSourceConfig(changes.Add);
            ICOMConfig com = dataSource.ModbusConfig.Modbus_COM_Config.CurrentConfig.COMConfig;

            com.Baudrate = 19200;
            // Assigning the same value again must not raise a second notification.
            com.Baudrate = 19200;

            ChangedArgs change = Assert.Single(changes);
            Assert.Same(com, change.Container);
            Assert.Equal("Baudrate", change.Element);
            // A fresh configuration's baud rate starts at 0.
            Assert.Equal(0, change.OldValue);
            Assert.Equal(19200, change.NewValue);
        }
    }
}
