/*
 * Round-trip tests for the binary device setup format. Bytes built by Setups.Make are split into
 * blobs by ArmSerializer.BlobsFromBuffer, wrapped in ArmFluxusSetup, edited through the model from
 * GetData, and written back with Update and ToBuffer. Most tests re-parse the written bytes with a
 * fresh instance, so a change counts only if it survives serialisation. ArmFluxusDevice adds a
 * whole-device buffer holding current and factory setups, signal snaps and FLX data. DeviceData is
 * fed raw setup bytes the way another source would hand them over.
 */
using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using Xunit;

namespace LordeNo.Tests.DataSource
{
    public class BinarySetupTests
    {
        [Fact]
        public void SetupReadFromBytesAndWrittenBackGivesTheSameBytes()
        {
            byte[] bytes = Setups.Make(2, EPrimaryResultId.NormVolumeFlow);
            var setup = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(bytes));
            // Feeding the unchanged model back through Update makes the serialiser regenerate the
            // blobs, so equal bytes show that reading and writing lose nothing for a two-channel
            // setup.
            setup.Update(setup.GetData());
            Assert.Equal(bytes, setup.ToBuffer());
        }

        [Fact]
        public void ModelChangesReachTheBytes()
        {
            var setup = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(Setups.Make(1, EPrimaryResultId.VolumeFlow)));
            var model = setup.GetData();
            model.PhysicalChannels[0].IDandNames.MeasPoint = "Outlet";
            model.PhysicalChannels[0].PrimaryResultAndUnits.PrimaryMeasResult_ENUM = (uint)EPrimaryResultId.MassFlow;
            setup.Update(model);

            // A new setup parsed from the written bytes is read, not the edited object, so the
            // assertions pass only if Update put both values into the buffer.
            var reread = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(setup.ToBuffer())).GetData();
            Assert.Equal("Outlet", reread.PhysicalChannels[0].IDandNames.MeasPoint);
            Assert.Equal((uint)EPrimaryResultId.MassFlow, reread.PhysicalChannels[0].PrimaryResultAndUnits.PrimaryMeasResult_ENUM);
        }

        [Fact]
        public void BlobsAfterTheFirstBrokenHeaderAreNotRead()
        {
            byte[] bytes = Setups.Make(1, EPrimaryResultId.VolumeFlow);
            // Five is the blob count Setups.Make yields for one channel, and the offset below
            // relies on the same layout from that helper.
            Assert.Equal(5, ArmSerializer.BlobsFromBuffer(bytes).Length);
            // The second blob's magic number spoilt: parsing stops before it.
            bytes[4096 + 4] = 0;
            // Only the blob before the broken header remains, and parsing raises no exception.
            Assert.Single(ArmSerializer.BlobsFromBuffer(bytes));
        }

        [Fact]
        public void DeviceBufferKeepsItsParts()
        {
            var device = new ArmFluxusDevice();
            // A new device holds nothing until one of its parts is set.
            Assert.True(device.IsEmpty());
            device.SetCurrentSetupFromBuffer(Setups.Make(1, EPrimaryResultId.VolumeFlow));
            device.SetFactorySetupFromBuffer(Setups.Make(2, EPrimaryResultId.VolumeFlow));
            device.SetSignalSnapsFromBuffer(Setups.SnapBlob());
            device.UpdateFLXdata(new byte[] { 7 });

            // GetBuffer packs every part into one buffer and FromBuffer rebuilds a device from it;
            // each part is then compared on its own.
            var copy = ArmFluxusDevice.FromBuffer(device.GetBuffer());
            Assert.Equal(device.CurrentSetup.ToBuffer(), copy.CurrentSetup.ToBuffer());
            // The factory setup is compared with a fresh Setups.Make result, so the test relies on
            // that helper giving the same bytes for the same arguments.
            Assert.Equal(Setups.Make(2, EPrimaryResultId.VolumeFlow), copy.FactorySetup.ToBuffer());
            Assert.Equal(Setups.SnapText, copy.GetSnapData().AsTxt);
            Assert.Equal(new byte[] { 7 }, copy.FlxBlob.GetData());
            // No EOI data was set, so the rebuilt device reports zero items.
            Assert.Equal(0u, copy.GetEOIData().ItemCount);
        }

        [Fact]
        public void SetupBytesFromAnotherSourceReplaceTheCurrentSetup()
        {
            var data = new DeviceDataFactory().Create();
            // SetCurrentSetup reports whether the bytes were accepted, and a two-channel setup
            // sets IsCurrentSetupX2.
            Assert.True(data.SetCurrentSetup(Setups.Make(2, EPrimaryResultId.VolumeFlow)));
            Assert.True(data.IsCurrentSetupX2);
            // Three bytes are refused, and the channel count below shows that the setup accepted
            // before is kept.
            Assert.False(data.SetCurrentSetup(new byte[] { 1, 2, 3 }));
            Assert.Equal(2, data.CurrentSetup.Channels.Count());
        }

        [Fact]
        public void EmbeddedFilesAddedToASetupAreReadBack()
        {
            var setup = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(Setups.Make(1, EPrimaryResultId.VolumeFlow)));
            var model = setup.GetData();
            // The cast to byte wraps, so the content cycles through 0 to 255. At 70000 bytes it is
            // longer than 65535, the largest 16-bit count, so lengths beyond that range are
            // covered.
            byte[] large = Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray();
            model.GlobalSetups.EmbeddedFiles = new[] {
                new LordeNo.DataSource.Common.Generated.EmbeddedFile
                    { ID = "F1", Name = "a.txt", Description = "note", Content = new byte[] { 1, 2, 3 }, Reserved = new byte[0] },
                new LordeNo.DataSource.Common.Generated.EmbeddedFile
                    { ID = "F2", Name = "b.bin", Description = "64 KiB and more", Content = large, Reserved = new byte[0] } };
            setup.Update(model);

            var files = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(setup.ToBuffer())).GetData().GlobalSetups.EmbeddedFiles;
            // Both files come back in the order and with the names they were written with.
            Assert.Equal(new[] { "a.txt", "b.bin" }, files.Select(f => f.Name));
            Assert.Equal(new byte[] { 1, 2, 3 }, files[0].Content);
            Assert.Equal(large, files[1].Content);
        }

        [Fact]
        public void FactorySetupKeepsASmallLastBlob()
        {
            // A 32-byte blob tagged "XTRA" is appended after the setup's own blobs.
            byte[] factory = Setups.Make(1, EPrimaryResultId.VolumeFlow).Concat(Setups.Blob("XTRA", 32)).ToArray();
            var device = new ArmFluxusDevice();
            device.SetFactorySetupFromBuffer(factory);
            // The factory setup must give back all bytes, including the small trailing blob.
            Assert.Equal(factory, device.FactorySetup.ToBuffer());
        }

        [Fact]
        public void CorruptModbusRecordIsInvalidAndDoesNotThrow()
        {
            Assert.True(ModbusChunkParser.IsValidChunk("A VMV=3FC00000--"));
            // A non-hex digit in the value makes the record invalid, and the call returns false
            // rather than throwing.
            Assert.False(ModbusChunkParser.IsValidChunk("A VMV=3FC0000G--"));
        }

        [Fact]
        public void CloningASetAfterASetWithoutArmDataKeepsBothLists()
        {
            var data = new DeviceDataFactory().Create();
            // Added before any setup is set, this data set carries no ARM data.
            data.AddDataSet();
            Assert.True(data.SetCurrentSetup(Setups.Make(1, EPrimaryResultId.VolumeFlow)));
            var set = data.AddDataSet();
            data.CloneDataSet(set);
            // Three sets are expected: the two added and the clone of the second.
            Assert.Equal(3, data.DataSets.Count());
        }
    }
}
