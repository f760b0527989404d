using System;
using System.IO;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using Xunit;

namespace LordeNo.Tests.DataSource
{
    public class MakeResources
    {
        [Fact]
        public void Make()
        {
            var dir = Environment.GetEnvironmentVariable("MAKE_RESOURCES");
            if (string.IsNullOrEmpty(dir)) return;
            foreach (var t in new[] { Tuple.Create("G721_Std_Volume_Flow", 2, EPrimaryResultId.NormVolumeFlow), Tuple.Create("F721_Heat_Flow", 1, EPrimaryResultId.ThermalFlow),
                                      Tuple.Create("F704_Volume_Flow", 1, EPrimaryResultId.VolumeFlow), Tuple.Create("G809_Volume_Flow", 2, EPrimaryResultId.VolumeFlow) })
            {
                var data = (DeviceData)new DeviceDataFactory().Create();
                Assert.True(data.SetCurrentSetup(Setups.Make(t.Item2, t.Item3)));
                Assert.True(data.SaveSetup(data.CurrentSetup, Path.Combine(dir, t.Item1 + ".fluxus")));
            }
            File.WriteAllBytes(Path.Combine(dir, "DefaultSubstances.flxlib"),
                ArmSerializer.GetBuffer(new Blob[] { UserFluidsBlob.CreateEmpty(), UserMaterialsBlob.CreateEmpty(), UserConcentrationsBlob.CreateEmpty() }));
        }
    }
}
