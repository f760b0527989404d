using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common;
using Xunit;
using Xunit.Abstractions;

namespace LordeNo.Tests.DataSource
{
    public class ScratchTests
    {
        private readonly ITestOutputHelper m_Out;
        public ScratchTests(ITestOutputHelper o) { m_Out = o; }

        static ELoadDeviceDataResult? Load(IDeviceData data, string file, out int ret)
        {
            ELoadDeviceDataResult? result = null;
            var done = new ManualResetEvent(false);
            ret = data.LoadAsync(file, r => { result = r; done.Set(); });
            if (ret < 0) return null;
            done.WaitOne(20000);
            return result;
        }

        [Fact]
        public void Scratch()
        {
            var bytes = Setups.Make(2, EPrimaryResultId.VolumeFlow);
            var data = (DeviceData)new DeviceDataFactory().Create();
            Assert.True(data.SetCurrentSetup(bytes));
            var set = data.AddDataSet();
            m_Out.WriteLine("set added");
            var ch = data.CurrentSetup.Channels.First();
            set = data.DataSets.First();
            var s1 = set.AddSeries(set.Setup.Channels.First(), ELoggerCol.VolumeFlow);
            var t0 = new DateTime(2024, 3, 1, 12, 0, 0);
            for (int i = 0; i < 3; i++)
                set.AddPoint(t0.AddSeconds(i), false, new[] { ELogValueState.Valid }, new[] { 1.5 + i });
            m_Out.WriteLine("points " + set.Points.Count());
            foreach (var ext in new[] { ".xml", ".fluxus" })
            {
                var f = "/tmp/sample" + ext;
                try { m_Out.WriteLine(ext + " save " + data.Save(f)); } catch (Exception e) { m_Out.WriteLine(ext + " save threw " + e); continue; }
                var back = new DeviceDataFactory().Create();
                int ret;
                var r = Load(back, f, out ret);
                m_Out.WriteLine(ext + " load " + ret + " " + r + " sets " + back.DataSets.Count() + " points " + back.DataSets.Sum(d => d.Points.Count()) + " setup " + (back.CurrentSetup != null));
                if (ext == ".xml") { var schemas = new System.Xml.Schema.XmlSchemaSet(); schemas.Add(DeviceDataXMLSerializer.GetNameSpace(), DeviceDataXMLSerializer.GetSchemaFileName());
                    var st = new System.Xml.XmlReaderSettings { ValidationType = System.Xml.ValidationType.Schema, Schemas = schemas };
                    st.ValidationEventHandler += (o, e) => m_Out.WriteLine("VALIDATION " + e.Severity + " " + e.Message);
                    using (var rd = System.Xml.XmlReader.Create(f, st)) while (rd.Read()) { } }
                if (back.DataSets.Any()) m_Out.WriteLine(string.Join(",", back.DataSets.First().Points.Select(p => p.DateTime.ToString("s") + "=" + string.Join("/", p.Values))));
            }
        }
    }
}
