// Test helper: makes small binary setups (and measurement files) with the project's own classes: zeroed blobs of
// the sizes the device writes, read by ArmSerializer, filled through the setup model and written back by
// ArmFluxusSetup.ToBuffer.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.Tests.DataSource
{
    internal static class Setups
    {
        /// <summary>
        /// A setup with the given physical channels (A, B, ...), each active with the given primary result.
        /// </summary>
        public static byte[] Make(int physicalChannels, EPrimaryResultId primaryResult)
        {
            var blobs = Blob("DDHW", 4096).Concat(Blob("DGST", 2048)).Concat(Blob("PRIS", 2000)).Concat(Blob("PROS", 1504));
            for (int i = 0; i < physicalChannels; i++)
                blobs = blobs.Concat(Blob("PHCS", 4608));
            var armSetup = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(blobs.ToArray()));
            Setup setup = armSetup.GetData();
            setup.Device.Channels = new DeviceChannel[physicalChannels];
            for (int i = 0; i < physicalChannels; i++)
            {
                string id = ((char)('A' + i)).ToString();
                setup.Device.Channels[i] = new DeviceChannel { ID = id };
                var names = setup.PhysicalChannels[i].IDandNames;
                names.ChannelID = id;
                names.isActive = true;
                names.isValid = true;
                names.MeasPoint = "Point " + id;
                setup.PhysicalChannels[i].PrimaryResultAndUnits.PrimaryMeasResult_ENUM = (uint)primaryResult;
            }
            armSetup.Update(setup);
            return armSetup.ToBuffer();
        }

        /// <summary>
        /// A SNAP blob holding one snap of the generic caller.
        /// </summary>
        public static byte[] SnapBlob()
        {
            var blob = Blob("SNAP", 32 + SnapText.Length);
            System.Text.Encoding.ASCII.GetBytes(SnapText).CopyTo(blob, 32);
            return blob;
        }

        public const string SnapText = "%DUMP_SNAP[1]\nA:;01.03.2024;12:00:00\nCaller;Generic\nMeasPoint;Point A\naktT;100\nSollLZ;1000\n"
            + "Fluid;Water;14800;9990\nPipe;Steel;1000;50\nTrans;CDM2;10000\nSWF;30\nMODE_X;MODE_Y\n1;2\n3;4\n%THIS_IS_THE_END_SNAP[1]\n";

        /// <summary>
        /// Loads a file as the program does (DataProvider.LoadFile); the result is null when the callback did not come.
        /// </summary>
        public static ELoadDeviceDataResult? Load(IDeviceData data, string file, out int expectedSets)
        {
            ELoadDeviceDataResult? result = null;
            var done = new ManualResetEvent(false);
            using (var provider = new LordeNo.DataProvider.DataProvider())
                expectedSets = provider.LoadFile(file, data, r => { result = r; done.Set(); });
            done.WaitOne(expectedSets < 0 ? 500 : 30000);
            return result;
        }

        public static byte[] Blob(string type, int size)
        {
            var blob = new byte[size];
            BitConverter.GetBytes((uint)size).CopyTo(blob, 0);
            BitConverter.GetBytes(0xDA7ABABEu).CopyTo(blob, 4);
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(blob, 12);
            BitConverter.GetBytes(1u).CopyTo(blob, 16);
            BitConverter.GetBytes((uint)(size - 32)).CopyTo(blob, 20);
            return blob;
        }

        public static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }
    }
}
