using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using Xunit;
using Xunit.Abstractions;

namespace LordeNo.Tests.DataSource
{
    public class Scratch2Tests
    {
        private readonly ITestOutputHelper m_Out;
        public Scratch2Tests(ITestOutputHelper o) { m_Out = o; }

        const string Snap = "%DUMP_SNAP[1]\nA:;01.03.2024;12:00:00\nCaller;Generic\nMeasPoint;Point A\naktT;100\nSollLZ;1000\nFluid;Water;14800;9990\nPipe;Steel;1000;50\nTrans;CDM2;10000\nSWF;30\nMODE_X;MODE_Y\n1;2\n3;4\n%THIS_IS_THE_END_SNAP[1]\n";

        static byte[] SnapBlob(string text)
        {
            var b = new byte[32 + text.Length];
            BitConverter.GetBytes((uint)b.Length).CopyTo(b, 0);
            BitConverter.GetBytes(0xDA7ABABEu).CopyTo(b, 4);
            System.Text.Encoding.ASCII.GetBytes("SNAP").CopyTo(b, 12);
            BitConverter.GetBytes(1u).CopyTo(b, 16);
            BitConverter.GetBytes((uint)text.Length).CopyTo(b, 20);
            System.Text.Encoding.ASCII.GetBytes(text).CopyTo(b, 32);
            return b;
        }

        void Try(string what, Action a) { try { a(); m_Out.WriteLine(what + " OK"); } catch (Exception e) { m_Out.WriteLine(what + " FAILED " + e); } }

        [Fact]
        public void Scratch2()
        {
            var bytes = Setups.Make(1, EPrimaryResultId.VolumeFlow);
            Try("blob roundtrip", () => { var s = new ArmFluxusSetup(ArmSerializer.BlobsFromBuffer(bytes)); m_Out.WriteLine("same " + s.ToBuffer().SequenceEqual(bytes)); var st = s.GetData(); s.Update(st); m_Out.WriteLine("same after update " + s.ToBuffer().SequenceEqual(bytes)); });
            var data = (DeviceData)new DeviceDataFactory().Create();
            data.SetCurrentSetup(bytes);
            Try("snaps", () => { m_Out.WriteLine("set " + data.SetSignalSnaps(SnapBlob(Snap)) + " count " + data.SignalSnaps.Count()); var f = Setups.TempFile(".txt"); m_Out.WriteLine("save " + data.SaveSnaps(f)); });
            Try("flx attach", () => { data.SetV25Data(new byte[] { 1, 2, 3 }); var f = Setups.TempFile(".flx"); m_Out.WriteLine("save " + data.SaveAttachedFLXData(f) + " " + File.ReadAllBytes(f).Length); });
            Try("setup xml", () => { var f = Setups.TempFile(".xml"); m_Out.WriteLine("save " + data.SaveSetup(data.CurrentSetup, f)); });
            Try("setup fluxus", () => { var f = Setups.TempFile(".fluxus"); m_Out.WriteLine("save " + data.SaveSetup(data.CurrentSetup, f)); var back = (DeviceData)new DeviceDataFactory().Create(); m_Out.WriteLine("reload " + back.SetCurrentSetup(File.ReadAllBytes(f))); });
            Try("flx save refused", () => m_Out.WriteLine("save " + data.Save(Setups.TempFile(".flx"))));
            Try("dataset stream", () => { var set = data.AddDataSet(); set.AddSeries(set.Setup.Channels.First(), ELoggerCol.VolumeFlow); set.AddPoint(DateTime.Now, false, new[] { ELogValueState.Valid }, new[] { 1.0 });
                foreach (var fmt in set.AvailableDataFormats) { var ms = new MemoryStream(); set.ToStream(fmt, ms); m_Out.WriteLine(fmt + " " + ms.Length); } });
            Try("example", () => { var p = new ExampleSetupProvider(); foreach (var e in p.ExampleSetups) { var d = new DeviceDataFactory().Create(); p.SetCurrentSetupFromInfo(d, e); m_Out.WriteLine(e + " " + d.CurrentSetup.Channels.Count()); } });
            Try("substances", () => { var u = new UserSubstanceLoader().LoadDefaultFile(); m_Out.WriteLine("fluids " + u.UserFluids.Count); });
            Try("flx load", () => { var f = Setups.TempFile(".flx"); File.WriteAllBytes(f, new byte[] { 1 }); var d = new DeviceDataFactory().Create(); ELoadDeviceDataResult? r = null; var ev = new ManualResetEvent(false); var ret = d.LoadAsync(f, x => { r = x; ev.Set(); }); ev.WaitOne(5000); m_Out.WriteLine("ret " + ret + " " + r); });
        }
    }
}
