/*
 * Builds small user-substance library files in memory and checks how a loaded setup takes in,
 * saves and removes the user fluids and materials they hold. Text and LibraryBlob turn a name and
 * a marshalled record into the byte layout that Library writes to a temporary .flxlib file. Each
 * test first loads a measurement file into a fresh logic connection, because the user-substance
 * collections are reached through that connection's current setup. The tests then call
 * LoadFromFile, Import and Remove on those collections and watch the setup's change flag, its
 * change events and the fluid selection of the first measurement point.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using LordeNo.Common;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.Tests.DataSource;
using Xunit;

namespace LordeNo.Tests.Logic
{
    /// <summary>User fluids and materials of a setup: load from a library, import, remove, device binding.</summary>
    public class UserSubstancesTests
    {
        /// <summary>
        /// Pads the name with zero code units to exactly 25 entries; "Glycol 30" (9 chars) gets 16
        /// zeros. A name longer than 25 chars gives Enumerable.Repeat a negative count, which
        /// throws.
        /// </summary>
        private static ushort[] Text(string text)
        {
            return text.Select(c => (ushort)c).Concat(Enumerable.Repeat((ushort)0, 25 - text.Length)).ToArray();
        }

        /// <summary>
        /// Lays out one typed block: the record is copied in at offset 68, so the blob is 68 +
        /// recordSize bytes long, for example 2372 for the fluid record. Byte 64 is set to 1, and
        /// the record size goes into bytes 65–66 as a little-endian-per-platform ushort.
        /// </summary>
        private static byte[] LibraryBlob(string type, int recordSize, byte[] record)
        {
            var blob = Setups.Blob(type, 68 + recordSize);
            blob[32 + 32] = 1;
            BitConverter.GetBytes((ushort)recordSize).CopyTo(blob, 32 + 33);
            record.CopyTo(blob, 68);
            return blob;
        }

        /// <summary>A user substance library (.flxlib) with one user fluid and one user material.</summary>
        internal static string Library(string fluidName, string materialName)
        {
            // The fluid descriptor 14025 is the value the other tests later use to find this fluid
            // among a measurement point's available fluids.
            var fluid = new tBI_UBibFluidData { Name = Text(fluidName) };
            fluid.Props.DescAndHash.Desc = 14025;
            // All eight localized-name slots hold blank 25-unit names, so only the main Name
            // carries text.
            fluid.LocalizedNames.Language = Enumerable.Range(0, 8).Select(i => new tBI_BibLocalizedName { Name = new ushort[25] }).ToArray();
            // The buffer length must equal the recordSize later passed to LibraryBlob (2304 here,
            // 1280 for the material), because the blob header states that size.
            var fluidRecord = new byte[2304];
            Marshalling.WriteStructure(fluid, fluidRecord, 0);

            var material = new tBI_UBibMaterialData { Name = Text(materialName) };
            material.Props.DescAndHash.Desc = 15025;
            material.LocalizedNames.Language = Enumerable.Range(0, 8).Select(i => new tBI_BibLocalizedName { Name = new ushort[25] }).ToArray();
            var materialRecord = new byte[1280];
            Marshalling.WriteStructure(material, materialRecord, 0);

            var file = Setups.TempFile(".flxlib");
            // The file is the UBFL block followed by the UBMA block. The analytics test appends a
            // third UBKR block behind them, so blocks are simply read one after another.
            File.WriteAllBytes(file, LibraryBlob("UBFL", 2304, fluidRecord).Concat(LibraryBlob("UBMA", 1280, materialRecord)).ToArray());
            return file;
        }

        /// <summary>
        /// Runs a whole round trip: read a library, import it, save the setup, reload it in a new
        /// logic instance, then remove the substances.
        /// </summary>
        [Fact]
        public void UserFluidsAndMaterialsAreLoadedImportedSavedWithTheSetupAndRemoved()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.0)));
            var setup = connection.DeviceData.CurrentSetup.LogicSetup;
            var fluids = setup.LogicDefinitions.Fluids.UserFluids;
            var materials = setup.LogicDefinitions.Materials.UserMaterials;
            string library = Library("Glycol 30", "Plastic X");
            int fluidChanges = 0;
            // Only fluid-collection events are counted; importing materials does not touch this
            // counter.
            setup.LogicDefinitions.Fluids.UserFluidsChanged += (s, a) => fluidChanges++;

            var fluid = fluids.LoadFromFile(library).Single();
            var material = materials.LoadFromFile(library).Single();
            Assert.Equal("Glycol 30", fluid.Name);
            Assert.Equal("Plastic X", material.Name);
            // LoadFromFile only parses the library. Nothing joins the setup until Import is
            // called.
            Assert.Empty(fluids.UserFluids);
            Assert.True(fluids.Import(new[] { fluid }));
            Assert.True(materials.Import(new[] { material }));
            // Importing the same fluid again replaces it.
            Assert.True(fluids.Import(fluids.LoadFromFile(library)));
            Assert.Equal("Glycol 30", fluids.UserFluids.Single().Name);
            Assert.Equal("Plastic X", materials.UserMaterials.Single().Name);
            // There are two fluid imports, the first and the replacing one, so two events fire.
            // The material import adds none.
            Assert.Equal(2, fluidChanges);
            Assert.True(setup.IsChanged);

            // The setup is applied before Save, so the file holds the imported substances.
            setup.Apply();
            var file = Setups.TempFile(".fluxus");
            Assert.True(setup.Save(file));
            // A separate logic instance proves the user substances come back from the saved
            // .fluxus file and not from memory.
            var reloaded = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(reloaded, file));
            var reloadedDefinitions = reloaded.DeviceData.CurrentSetup.LogicSetup.LogicDefinitions;
            Assert.Equal("Glycol 30", reloadedDefinitions.Fluids.UserFluids.UserFluids.Single().Name);
            Assert.Equal("Plastic X", reloadedDefinitions.Materials.UserMaterials.UserMaterials.Single().Name);

            Assert.Equal(ERemoveUserSubstanceResult.Success, fluids.Remove(fluids.UserFluids.Single()));
            Assert.Equal(ERemoveUserSubstanceResult.Success, materials.Remove(materials.UserMaterials.Single()));
            Assert.Empty(fluids.UserFluids);
            Assert.Empty(materials.UserMaterials);
            // A temp file that is not a substance library gives an empty sequence, not an
            // exception.
            Assert.Empty(fluids.LoadFromFile(Setups.TempFile(".txt")));
        }

        [Fact]
        public void AFluidInUseIsNotRemovedAndAnUnboundFluidIsNotBoundWithACode()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.0)));
            var setup = connection.DeviceData.CurrentSetup.LogicSetup;
            var fluids = setup.LogicDefinitions.Fluids.UserFluids;
            Assert.True(fluids.Import(fluids.LoadFromFile(Library("Glycol 30", "Plastic X"))));
            var fluid = fluids.UserFluids.Single();

            // Binding is offered only for a fluid bound to another meter; this one is bound to none.
            Assert.Equal(EBoundToDeviceState.NotBound, fluid.BoundToDeviceState);
            // The imported fluid is NotBound, so binding support is false, and SetDeviceBinding
            // refuses even a well-formed code.
            Assert.False(fluids.IsSetDataBindingSupported(fluid));
            Assert.False(fluids.SetDeviceBinding(fluid, "000000"));

            var selected = setup.MeasurementTasks.MeasurementTasks.First().MeasurementPoints.First().MeasurementAndFluid.SelectedFluid;
            // Selecting descriptor 14025 picks the fluid imported from Library. That makes it used
            // by a measurement point, so Remove must report InUse and keep the same instance.
            selected.SelectedFluid = selected.AvailableFluids.Single(f => f.DescriptorAndHash.Descriptor == 14025);
            Assert.Equal(ERemoveUserSubstanceResult.InUse, fluids.Remove(fluid));
            Assert.Same(fluid, fluids.UserFluids.Single());
        }

        [Fact]
        public void AUserFluidListsItsAnalyticMeasuresAndANonUserFluidClearsThemWithAChangeEvent()
        {
            var connection = TestFactory.CreateLogic().Connections.First();
            Assert.Equal(ELoadDeviceDataResult.Success, Measurements.Load(connection, Measurements.File(".fluxus", 1, 0, 1.0)));
            var setup = connection.DeviceData.CurrentSetup.LogicSetup;
            var fluids = setup.LogicDefinitions.Fluids.UserFluids;
            // The smallest UBKR entry: analytics of user fluid 14025 whose first output is the mass fraction.
            var analytics = new byte[4096];
            // Writes the fluid descriptor at the FluidDescAndHash field offset, which ties this
            // analytics record to the 14025 user fluid.
            BitConverter.GetBytes((ushort)14025).CopyTo(analytics, (int)Marshal.OffsetOf(typeof(tBI_UBibKNZData), "FluidDescAndHash"));
            // The byte at OutputPads + 4 is set to the FractionMass result; the test expects it to
            // come back as the single analytic measure.
            analytics[(int)Marshal.OffsetOf(typeof(tBI_UBibKNZData), "OutputPads") + 4] = (byte)tKnzResultIs.tKnzRes_FractionMass;
            string library = Library("Glycol 30", "Plastic X");
            // The UBKR block is appended after the fluid and material blocks of the same file
            // before importing.
            File.WriteAllBytes(library, File.ReadAllBytes(library).Concat(LibraryBlob("UBKR", 4096, analytics)).ToArray());
            Assert.True(fluids.Import(fluids.LoadFromFile(library)));

            var selected = setup.MeasurementTasks.MeasurementTasks.First().MeasurementPoints.First().MeasurementAndFluid.SelectedFluid;
            selected.SelectedFluid = selected.AvailableFluids.Single(f => f.Category == EMediumCategory.User);
            Assert.Equal(EAnalyticResult.FractionMass, selected.AvailableAnalyticMeasures.Single().Result);
            int changes = 0;
            // The handler is attached only after the user fluid is selected, so only the switch
            // below is counted.
            selected.AvailableAnalyticMeasuresChanged += (s, a) => changes++;
            // The setup lists no library fluid, so the switch goes to its other (non-user) fluid.
            selected.SelectedFluid = selected.AvailableFluids.Single(f => f.Category == EMediumCategory.Other);
            Assert.Empty(selected.AvailableAnalyticMeasures);
            // Exactly one change event fires, even though the list went from one measure to none.
            Assert.Equal(1, changes);
        }
    }
}
