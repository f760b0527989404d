/*
 * Tests ConfigurationMigrator.Migrate on documents built in memory. A 1.33.4 file is carried step
 * by step to 1.35.4. The table of initial values starts again for every file. Whatever comes
 * before the root element does not matter. A document that is current, of an unknown version, or
 * whose migration is given up is returned as the same object with its version untouched.
 */
using System.Linq;
using System.Xml;
using LordeNo.Configuration.Manager;
using Xunit;

namespace LordeNo.Tests.Configuration
{
    public class ConfigurationMigratorTests
    {
        private static XmlDocument Load(string xml)
        {
            // The declaration is added in front of the text, as in a file written by the
            // application.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
            return doc;
        }

        [Fact]
        public void OldFileReachesCurrentVersionWithRemovalsAdditionsAndValueChanges()
        {
            XmlDocument doc = Load(
                "<LordeNoConfiguration Version=\"1.33.4\">" +
                "<Global><EnableExpertSettings>False</EnableExpertSettings></Global>" +
                "<LordeNoTrendView Version=\"1.33.4\" />" +
                "<ReportView><UncertaintyConfig><FlowVelocityExpectedMetersPerSecond>3.0</FlowVelocityExpectedMetersPerSecond></UncertaintyConfig></ReportView>" +
                "<SetupView />" +
                "</LordeNoConfiguration>");

            XmlElement root = new ConfigurationMigrator().Migrate(doc).DocumentElement;

            // The version attribute of the root and that of the nested LordeNoTrendView are both
            // raised to 1.35.4.
            Assert.Equal("1.35.4", root.GetAttribute("Version"));
            Assert.Equal("1.35.4", ((XmlElement)root.SelectSingleNode("LordeNoTrendView")).GetAttribute("Version"));
            // 1.35.4: removal and additions
            Assert.Null(root.SelectSingleNode("ReportView/UncertaintyConfig/FlowVelocityExpectedMetersPerSecond"));
            Assert.Equal("0.1", root.SelectSingleNode("ReportView/UncertaintyConfig/FlowVelocityMinMetersPerSecond").InnerText);
            Assert.Equal("5", root.SelectSingleNode("ReportView/UncertaintyConfig/FlowVelocityMaxMetersPerSecond").InnerText);
            // 1.35.3 and 1.35.2: additions
            Assert.Equal("1280", root.SelectSingleNode("Global/ImageExport/Width").InnerText);
            Assert.Equal("False", root.SelectSingleNode("SetupView/ShowDiffersFromDefaultValue").InnerText);
            // 1.35.2: value change
            Assert.Equal("True", root.SelectSingleNode("Global/EnableExpertSettings").InnerText);
        }

        [Fact]
        public void ListOfInitialValuesStartsAgainForEveryFile()
        {
            // 1.27.5 adds eight diagrams and hands out one ColId to each, from a table shared by
            // all migrations.
            string xml = "<LordeNoConfiguration Version=\"1.27.4\"><DiagnosticsView><DiagnosticsViewCompareTrend /></DiagnosticsView></LordeNoConfiguration>";

            // Two runs, each with a new migrator. The second run must hand out the same eight
            // ColIds as the first, so a shared table that kept its position from the first file
            // would fail here.
            foreach (int run in new[] { 1, 2 })
            {
                XmlElement root = new ConfigurationMigrator().Migrate(Load(xml)).DocumentElement;

                string[] colIds = root.SelectNodes("DiagnosticsView/DiagnosticsViewCompareTrend/DiagnosticTrendDiagram/ColId")
                    .Cast<XmlNode>().Select(n => n.InnerText).ToArray();
                Assert.Equal(new[] { "4", "22", "26", "27", "31", "32", "34", "35" }, colIds);
                // ActiveChannels is also set by the 1.27.5 step.
                Assert.Equal("ABCDYZS", root.SelectSingleNode("DiagnosticsView/DiagnosticsViewCompareTrend/ActiveChannels").InnerText);
            }
        }

        [Theory]
        [InlineData("")]                                          // no XML declaration
        [InlineData("<?xml version=\"1.0\"?><!-- exported -->")] // a comment before the root
        public void OldFileIsMigratedWhateverPrecedesTheRoot(string prolog)
        {
            XmlDocument doc = new XmlDocument();
            // DocumentElement skips the declaration and the comment, so the root is found whatever
            // precedes it.
            doc.LoadXml(prolog + "<LordeNoConfiguration Version=\"1.33.4\"><SetupView /></LordeNoConfiguration>");

            XmlElement root = new ConfigurationMigrator().Migrate(doc).DocumentElement;

            Assert.Equal("1.35.4", root.GetAttribute("Version"));
            Assert.Equal("False", root.SelectSingleNode("SetupView/ShowDiffersFromDefaultValue").InnerText);
        }

        [Theory]
        [InlineData("1.35.4")] // current: nothing to do
        [InlineData("1.34.0")] // not a known version: left as it is
        [InlineData("1.1.0")]  // a value change (1.3.0) finds no element to change: the migration is given up
        public void DocumentIsLeftUnchangedWhenItCannotOrNeedNotBeMigrated(string version)
        {
            // A standalone trend-view document: the root is LordeNoTrendView, not
            // LordeNoConfiguration.
            XmlDocument doc = Load("<LordeNoTrendView Version=\"" + version + "\"><TrendDiagram /></LordeNoTrendView>");

            XmlDocument result = new ConfigurationMigrator().Migrate(doc);

            // Same checks for the identical object, not a copy. The unchanged version below shows
            // that a given-up migration does not leave a raised version behind.
            Assert.Same(doc, result);
            Assert.Equal(version, result.DocumentElement.GetAttribute("Version"));
        }
    }
}
