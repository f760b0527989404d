/*
 * Round-trips a two-channel measurement through the file formats the data provider reads and
 * writes, and checks the loads that must be refused or fail. MakeMeasurement builds the same
 * device data for every test. That data is saved to a fresh temp file and loaded back through
 * Setups.Load, which waits for the provider's callback and returns null if none arrives in time.
 * The version and schema tests edit or validate the written XML text, and the last test streams a
 * single data set in each of its formats.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using Xunit;

namespace LordeNo.Tests.DataSource
{
    public class MeasurementFileTests
    {
        /// <summary>
        /// Time of the first point; the three points follow at one-second steps, so the loaded
        /// times are Start, Start plus 1 s and Start plus 2 s.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 3, 1, 12, 0, 0);

        /// <summary>
        /// A device with a two channel setup, one snap, attached V2.5 data and one data set of three points.
        /// </summary>
        private static DeviceData MakeMeasurement()
        {
            var data = (DeviceData)new DeviceDataFactory().Create();
            Assert.True(data.SetCurrentSetup(Setups.Make(2, EPrimaryResultId.VolumeFlow)));
            Assert.True(data.SetSignalSnaps(Setups.SnapBlob()));
            data.SetV25Data(new byte[] { 0x25, 0x00, 0xFF });
            IDataSet set = data.AddDataSet();
            // First() is channel A, since Setups.Make names the channels A, B in order.
            set.AddSeries(set.Setup.Channels.First(), ELoggerCol.VolumeFlow);
            // Values are 1.5 + i, so the loaded points read 1.5, 2.5 and 3.5, each with a single
            // Valid state.
            for (int i = 0; i < 3; i++)
                set.AddPoint(Start.AddSeconds(i), false, new[] { ELogValueState.Valid }, new[] { 1.5 + i });
            return data;
        }

        [Theory]
        [InlineData(".xml")]
        [InlineData(".flxxml")]
        [InlineData(".fluxus")]
        public void MeasurementRoundTripKeepsSetupPointsSnapsAndAttachedData(string extension)
        {
            // TempFile joins a new Guid with the extension, so each theory row writes its own
            // file.
            var file = Setups.TempFile(extension);
            Assert.True(MakeMeasurement().Save(file));

            var loaded = new DeviceDataFactory().Create();
            int expectedSets;
            Assert.Equal(ELoadDeviceDataResult.Success, Setups.Load(loaded, file, out expectedSets));

            Assert.Equal(new[] { "A", "B" }, loaded.CurrentSetup.Channels.Select(c => c.ChannelID));
            // "Point B" comes from Setups.Make, which names each channel's measuring point "Point
            // " plus its id.
            Assert.Equal("Point B", loaded.CurrentSetup.Channels.Last().IDAndNamesMeasuringPoint.Value);
            Assert.Equal(EPrimaryResultId.VolumeFlow, loaded.CurrentSetup.Channels.First().PrimaryMeasureResult.Value);
            var points = loaded.DataSets.Single().Points.ToList();
            Assert.Equal(new[] { Start, Start.AddSeconds(1), Start.AddSeconds(2) }, points.Select(p => p.DateTime));
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, points.Select(p => p.Values.Single()));
            Assert.Equal(ESignalSnapCaller.GenericMeasure, loaded.SignalSnaps.Single().Caller);
            // A freshly loaded file reports no unsaved changes.
            Assert.False(loaded.Changed);

            var snapFile = Setups.TempFile(".txt");
            var flxFile = Setups.TempFile(".flx");
            Assert.True(loaded.SaveSnaps(snapFile));
            // The snaps are written back as exactly the text the SNAP blob was built from.
            Assert.Equal(Setups.SnapText, File.ReadAllText(snapFile));
            Assert.True(loaded.SaveAttachedFLXData(flxFile));
            // The attached V2.5 data are written back byte for byte.
            Assert.Equal(new byte[] { 0x25, 0x00, 0xFF }, File.ReadAllBytes(flxFile));
        }

        [Theory]
        [InlineData(".xml")]
        [InlineData(".fluxus")]
        public void SetupAloneRoundTrip(string extension)
        {
            var data = MakeMeasurement();
            // Renaming channel A's measuring point makes the saved setup differ from what
            // Setups.Make produced, so the load must carry this edit.
            data.CurrentSetup.Channels.First().IDAndNamesMeasuringPoint.Value = "Inlet";
            var file = Setups.TempFile(extension);
            Assert.True(data.SaveSetup(data.CurrentSetup, file));

            var loaded = new DeviceDataFactory().Create();
            int expectedSets;
            Assert.Equal(ELoadDeviceDataResult.Success, Setups.Load(loaded, file, out expectedSets));
            Assert.Equal("Inlet", loaded.CurrentSetup.Channels.First().IDAndNamesMeasuringPoint.Value);
            // SaveSetup writes the setup alone, so the loaded file has no data sets.
            Assert.Empty(loaded.DataSets);
        }

        [Fact]
        public void SavingV25FilesIsRefused()
        {
            var data = MakeMeasurement();
            // Both Save and SaveSetup return false for the .flx extension.
            Assert.False(data.Save(Setups.TempFile(".flx")));
            Assert.False(data.SaveSetup(data.CurrentSetup, Setups.TempFile(".flx")));
        }

        [Fact]
        public void V25FileThatTheImporterCannotConvertFails()
        {
            var file = Setups.TempFile(".flx");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            int expectedSets;
            // Three bytes the V2.5 importer cannot convert: the callback still comes, with
            // UnknownFailure, and LoadFile returns -1 expected sets.
            Assert.Equal(ELoadDeviceDataResult.UnknownFailure, Setups.Load(new DeviceDataFactory().Create(), file, out expectedSets));
            Assert.Equal(-1, expectedSets);
        }

        [Theory]
        [InlineData("<NOTFLUXUS xmlns=\"http://www.schemas.telvetia.com/fluxus/V1\" version=\"1.6\"><Device /></NOTFLUXUS>")]
        [InlineData("<FLUXUS xmlns=\"http://www.schemas.telvetia.com/fluxus/V2\" version=\"2.0\"><Device /></FLUXUS>")]
        [InlineData("<FLUXUS xmlns=\"http://www.schemas.telvetia.com/fluxus/V2\" version=\"1.6\"><Device /></FLUXUS>")]
        public void WrongRootNewerVersionOrWrongNamespaceIsRefused(string xml)
        {
            var file = Setups.TempFile(".xml");
            File.WriteAllText(file, xml);
            int expectedSets;
            // Null means no callback came: with expectedSets at -1, Setups.Load waits only 500 ms,
            // and a wrong root, a newer version or a wrong namespace gives no result at all.
            Assert.Null(Setups.Load(new DeviceDataFactory().Create(), file, out expectedSets));
            Assert.Equal(-1, expectedSets);
        }

        [Theory]
        [InlineData("1.4", ELoadDeviceDataResult.Success)]
        [InlineData("1.6", ELoadDeviceDataResult.UnknownFailure)]
        public void FilesOlderThan15AreMigrated(string version, ELoadDeviceDataResult expected)
        {
            // Before 1.5 numbers like the device address could hold text; the migration writes 0 for them.
            var file = Setups.TempFile(".xml");
            Assert.True(MakeMeasurement().Save(file));
            // The saved file carries version="1.6" and a DeviceAddress of 0; the test swaps in the
            // row's version and a text address. If the address Replace found nothing, the 1.6 row
            // would load successfully.
            var xml = File.ReadAllText(file).Replace("version=\"1.6\"", "version=\"" + version + "\"")
                .Replace("<DeviceAddress>0</DeviceAddress>", "<DeviceAddress>bus one</DeviceAddress>");
            File.WriteAllText(file, xml);

            var loaded = new DeviceDataFactory().Create();
            int expectedSets;
            // 1.4 is below 1.5, so the migration runs and the load succeeds; with 1.6 the text
            // stays in a numeric field and the load ends with UnknownFailure.
            Assert.Equal(expected, Setups.Load(loaded, file, out expectedSets));
            // CurrentSetup is set only when the load succeeded.
            Assert.Equal(expected == ELoadDeviceDataResult.Success, loaded.CurrentSetup != null);
        }

        [Fact]
        public void SchemaTakesTheWrittenFileAndRefusesAWrongRoot()
        {
            var file = Setups.TempFile(".xml");
            Assert.True(MakeMeasurement().Save(file));
            Assert.Empty(Validate(File.ReadAllText(file)));
            Assert.NotEmpty(Validate("<NOTFLUXUS xmlns=\"http://www.schemas.telvetia.com/fluxus/V1\" version=\"1.6\" />"));
        }

        private static string[] Validate(string xml)
        {
            var schemas = new XmlSchemaSet();
            // The schema is registered under the serializer's own namespace and file name, so it
            // is checked against what Save writes.
            schemas.Add(DeviceDataXMLSerializer.GetNameSpace(), DeviceDataXMLSerializer.GetSchemaFileName());
            var errors = new System.Collections.Generic.List<string>();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema, Schemas = schemas };
            // With a handler attached, XmlReader passes validation errors to it instead of
            // throwing, so every message is collected.
            settings.ValidationEventHandler += (s, e) => errors.Add(e.Message);
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
                while (reader.Read()) { }
            return errors.ToArray();
        }

        [Fact]
        public void DataSetWritesItselfInEachFormat()
        {
            IDataSet set = MakeMeasurement().DataSets.Single();
            // The data set offers exactly two formats, the XML one first and the binary one
            // second.
            Assert.Equal(new[] { FluxusDataFormat.FlxXMLFormat, FluxusDataFormat.FluxusFormat }, set.AvailableDataFormats.ToArray());

            var xmlFile = Setups.TempFile(".xml");
            using (var stream = File.Create(xmlFile))
                set.ToStream(FluxusDataFormat.FlxXMLFormat, stream);
            var fromXml = new DeviceDataFactory().Create();
            int expectedSets;
            Assert.Equal(ELoadDeviceDataResult.Success, Setups.Load(fromXml, xmlFile, out expectedSets));
            // The streamed XML holds one data set, and the load reports 1 expected set.
            Assert.Equal(1, expectedSets);
            Assert.Equal(new[] { 1.5, 2.5, 3.5 }, fromXml.DataSets.Single().Points.Select(p => p.Values.Single()));

            var binary = new MemoryStream();
            set.ToStream(FluxusDataFormat.FluxusFormat, binary);
            // The binary stream is parsed directly by ArmFluxusDevice.FromBuffer; its one data set
            // keeps all three points.
            var series = ArmFluxusDevice.FromBuffer(binary.ToArray()).DataSets.Single().GetData(false);
            Assert.Equal(3u, series.PointsCount);
        }
    }
}
