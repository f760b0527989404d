/*
 * Data-source tests check that each built-in example setup becomes a device's current setup, and
 * that an info object outside the provider's list is refused. They also load user substance
 * libraries: the default file, and a hand-built library with one fluid record written through
 * Marshalling.
 */
using System;
using System.IO;
using System.Linq;
using LordeNo.Common;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common;
using Xunit;

namespace LordeNo.Tests.DataSource
{
    public class ExampleSetupAndSubstanceTests
    {
        [Fact]
        public void EachExampleSetupBecomesTheCurrentSetup()
        {
            var provider = new ExampleSetupProvider();
            Assert.Equal(4, provider.ExampleSetups.Count());
            foreach (var example in provider.ExampleSetups)
            {
                var data = new DeviceDataFactory().Create();
                provider.SetCurrentSetupFromInfo(data, example);
                // The new setup has the example's channel count and its primary result on every
                // channel.
                Assert.Equal(example.NumberOfChannels, data.CurrentSetup.Channels.Count());
                Assert.All(data.CurrentSetup.Channels, c => Assert.Equal(example.PrimaryMeasResult, c.PrimaryMeasureResult.Value));
                // Applying an example leaves Changed false, so it does not count as an unsaved
                // change.
                Assert.False(data.Changed);
            }
        }

        [Fact]
        public void UnknownExampleIsRefused()
        {
            var other = new ExampleSetupProvider().ExampleSetups.First();
            Assert.Throws<InvalidOperationException>(() =>
                new ExampleSetupProvider().SetCurrentSetupFromInfo(new DeviceDataFactory().Create(), new FakeInfo(other)));
        }

        [Fact]
        public void UserSubstanceLibrariesLoad()
        {
            var defaults = new UserSubstanceLoader().LoadDefaultFile();
            Assert.Equal("Ethanol", defaults.UserFluids.Single().Name);
            Assert.Equal("Glass", defaults.UserMaterials.Single().Name);

            // A library with one user fluid (descriptor 14025) and its German name.
            var fluid = new tBI_UBibFluidData();
            fluid.Name = Text("Glycol 30", 25);
            fluid.Props.DescAndHash.Desc = 14025;
            // All eight language slots get a zeroed 25-character name array before slot 0 is
            // filled. This keeps every slot's name array set before the struct is marshalled.
            fluid.LocalizedNames.Language = Enumerable.Range(0, 8).Select(i => new tBI_BibLocalizedName { Name = new ushort[25] }).ToArray();
            // LangID 7 comes back below as EDisplayLanguage.German.
            fluid.LocalizedNames.Language[0] = new tBI_BibLocalizedName { LangID = 7, Name = Text("Glykol 30", 25) };
            var record = new byte[2304];
            Marshalling.WriteStructure(fluid, record, 0);
            var fluids = Setups.Blob("UBFL", 68 + 2304);
            // Byte 64 is set to 1 and the record length 2304 is written at 65. The record itself
            // starts at 68, the size given to Blob.
            fluids[32 + 32] = 1;
            BitConverter.GetBytes((ushort)2304).CopyTo(fluids, 32 + 33);
            record.CopyTo(fluids, 68);
            var file = Setups.TempFile(".flxlib");
            File.WriteAllBytes(file, fluids);

            var userFluid = new UserSubstanceLoader().LoadFromFile(new FileInfo(file)).UserFluids.Single();
            Assert.Equal("Glycol 30", userFluid.Name);
            Assert.Equal("25", userFluid.UserFluidId.Id);
            var translation = userFluid.AlternativeTranslations.Single();
            Assert.Equal(EDisplayLanguage.German, translation.LanguageId);
            Assert.Equal("Glykol 30", translation.Translation);

            // A path ending in .txt is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new UserSubstanceLoader().LoadFromFile(new FileInfo(Setups.TempFile(".txt"))));
        }

        private static ushort[] Text(string text, int length)
        {
            // Pads the UTF-16 code units with zeros up to length. Text longer than length makes
            // Enumerable.Repeat throw ArgumentOutOfRangeException.
            return text.Select(c => (ushort)c).Concat(Enumerable.Repeat((ushort)0, length - text.Length)).ToArray();
        }

        private class FakeInfo : LordeNo.Contracts.DataSource.ISetupInformation
        {
            /// <summary>
            /// The real example info whose values are forwarded; FakeInfo itself is never in the
            /// provider's list.
            /// </summary>
            private readonly LordeNo.Contracts.DataSource.ISetupInformation m_Other;
            public FakeInfo(LordeNo.Contracts.DataSource.ISetupInformation other) { m_Other = other; }
            public string DeviceType { get { return m_Other.DeviceType; } }
            public EPrimaryResultId PrimaryMeasResult { get { return m_Other.PrimaryMeasResult; } }
            public ushort NumberOfChannels { get { return m_Other.NumberOfChannels; } }
            public LordeNo.Contracts.DataSource.EExampleSetupInfo Info { get { return m_Other.Info; } }
        }
    }
}
