// Test helper: small measurement files made with the project's own classes (the data source helper's blob
// builder, the setup model and DeviceData.Save), and their loading through a Logic connection.
using System;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using DeviceChannel = LordeNo.DataSource.Common.Generated.DeviceChannel;
using Setup = LordeNo.DataSource.Common.Generated.Setup;
using LordeNo.Tests.DataSource;

namespace LordeNo.Tests.Logic
{
    internal static class Measurements
    {
        public static readonly DateTime Start = new DateTime(2024, 3, 1, 12, 0, 0);

        /// <summary>The V2.5 data attached to every measurement file made here.</summary>
        public static readonly byte[] AttachedData = { 0x25, 0x00, 0xFF };

        /// <summary>
        /// A setup with active physical channels A, B, ... (volume flow) and inactive calculation channels Y, Z, ...
        /// </summary>
        public static byte[] Setup(int physicalChannels, int calculationChannels, Action<Setup> customize = null)
        {
            var blobs = Setups.Blob("DDHW", 4096).Concat(Setups.Blob("DGST", 2048)).Concat(Setups.Blob("PRIS", 2000)).Concat(Setups.Blob("PROS", 1504));
            for (int i = 0; i < physicalChannels; i++)
                blobs = blobs.Concat(Setups.Blob("PHCS", 4608));
            for (int i = 0; i < calculationChannels; i++)
                blobs = blobs.Concat(Setups.Blob("CACS", 2048));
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
                setup.PhysicalChannels[i].PrimaryResultAndUnits.PrimaryMeasResult_ENUM = (uint)EPrimaryResultId.VolumeFlow;
                var pipe = setup.PhysicalChannels[i].Pipe;
                pipe.OuterDiameter = 100;
                pipe.Wall.isEnabled = true;
                pipe.Wall.Thickness = 5;
            }
            for (int i = 0; i < calculationChannels; i++)
            {
                var names = setup.CalculationChannels[i].IDandNames;
                names.ChannelID = ((char)('Y' + i)).ToString();
                names.isValid = true;
            }
            if (customize != null)
                customize(setup);
            armSetup.Update(setup);
            return armSetup.ToBuffer();
        }

        /// <summary>
        /// The setup above with the RS232 port fitted and set to the given baud rate.
        /// </summary>
        public static byte[] SetupWithSerialPort(EBaudrate baudrate)
        {
            return Setup(1, 0, setup =>
            {
                setup.Device.CommInterfaces = new LordeNo.DataSource.Common.Generated.DeviceCommInterfaces { isSerialOutputPresent = true };
                setup.GlobalSetups.Connections.COM1.Baudrate_ENUM = (uint)baudrate;
            });
        }

        /// <summary>
        /// A measurement file: the setup above and one data set of volume flow values of channel A, one per second.
        /// </summary>
        public static string File(string extension, int physicalChannels, int calculationChannels, params double[] volumeFlows)
        {
            return File(extension, physicalChannels, calculationChannels, new Series(0, ELoggerCol.VolumeFlow, volumeFlows));
        }

        /// <summary>A measurement file with one data set of the given series, one point per second.</summary>
        public static string File(string extension, int physicalChannels, int calculationChannels, params Series[] series)
        {
            return File(extension, Setup(physicalChannels, calculationChannels), series);
        }

        /// <summary>A measurement file of the given setup with one data set of the given series.</summary>
        public static string File(string extension, byte[] setupBlob, params Series[] series)
        {
            var data = (DeviceData)new DeviceDataFactory().Create();
            if (!data.SetCurrentSetup(setupBlob))
                throw new InvalidOperationException("setup");
            if (!data.SetSignalSnaps(Setups.SnapBlob()))
                throw new InvalidOperationException("snaps");
            data.SetV25Data(AttachedData);
            IDataSet set = data.AddDataSet();
            foreach (var oneSeries in series)
                set.AddSeries(set.Setup.Channels.ElementAt(oneSeries.Channel), oneSeries.Column);
            for (int i = 0; i < series[0].Values.Length; i++)
                set.AddPoint(Start.AddSeconds(i), false, series.Select(x => ELogValueState.Valid).ToArray(), series.Select(x => x.Values[i]).ToArray());
            var file = Setups.TempFile(extension);
            if (!data.Save(file))
                throw new InvalidOperationException("save");
            return file;
        }

        public sealed class Series
        {
            public Series(int channel, ELoggerCol column, params double[] values)
            {
                Channel = channel;
                Column = column;
                Values = values;
            }

            public int Channel { get; private set; }
            public ELoggerCol Column { get; private set; }
            public double[] Values { get; private set; }
        }

        /// <summary>The data set of a measurement file loaded on a new Logic's first connection.</summary>
        public static ILogicDataSet LoadDataSet(string file)
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            if (Load(connection, file) != ELoadDeviceDataResult.Success)
                throw new InvalidOperationException("load");
            return connection.DeviceData.DataSets.Single();
        }

        /// <summary>Connection.LoadFile as the program calls it; waits for the finished callback.</summary>
        public static ELoadDeviceDataResult Load(ILogicConnection connection, string file)
        {
            var result = ELoadDeviceDataResult.UnknownFailure;
            var done = new ManualResetEvent(false);
            int expected = connection.LoadFile(file, r => { result = r; done.Set(); });
            if (expected >= 0)
                done.WaitOne(30000);
            // The connection leaves FileLoading only after the finished callback returned.
            DataProvider.ConnectedDevice.WaitUntil(() => connection.ConnectionState != ELogicConnectionState.FileLoading);
            return result;
        }
    }
}
