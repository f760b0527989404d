// Test helper: makes small binary setups (and measurement files) with the project's own classes: zeroed blobs of
// the sizes the device writes, read by ArmSerializer, filled through the setup model and written back by
// ArmFluxusSetup.ToBuffer.
using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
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

        private static byte[] Blob(string type, int size)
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
