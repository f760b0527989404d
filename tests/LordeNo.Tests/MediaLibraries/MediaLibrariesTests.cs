/*
 * Tests MediaLibrariesFactory: its combined list of built-in and user fluids and materials, its
 * fallback-value calculator for fluids, materials and transducers, and its transducer model-code
 * builder. The nested classes are plain property bags that implement the contract interfaces, so
 * tests can hand the factory user substances and fits without real library files. Every helper
 * that needs the factory calls Factory() again, so each call builds a new factory and passes it
 * the same kind of user substances: one concentration-dependent fluid and one user material.
 * Fluids and materials are then looked up by descriptor in the definitions the factory creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.MediaLibraries;
using Xunit;

namespace LordeNo.Tests.MediaLibraries
{
    public class MediaLibrariesTests
    {
        /// <summary>
        /// Descriptors of built-in substances as listed by the factory's media definitions.
        /// </summary>
        private const ushort Water = 10001, Methane = 10074, Steel = 1, Pvc = 12;
        /// <summary>
        /// Descriptors given to the test's own user fluid and user material. The definitions test
        /// expects both to follow the built-in entries.
        /// </summary>
        private const ushort UserFluidDesc = 14000, UserMaterialDesc = 4000;

        private sealed class DescAndHash : IDescriptorAndHash
        {
            public ushort Descriptor { get; set; }
            public ushort Hash { get; set; }
        }

        private sealed class Coefficients : ICoefficientsContainer
        {
            public EEquation EquId { get; set; }
            public uint SpecBits { get; set; }
            /// <summary>
            /// Always nine coefficients. Poly copies fewer into the front and leaves the rest at
            /// zero; more than nine would make CopyTo throw.
            /// </summary>
            public double[] Coeffs { get; set; } = new double[9];
            public double Xmin { get; set; }
            public double Xmax { get; set; }
            public double Ymin { get; set; }
            public double Ymax { get; set; }
        }

        private sealed class FluidProps : IFluidProperties
        {
            public ICoefficientsContainer SoundSpeed { get; set; }
            public ICoefficientsContainer Density { get; set; }
            public ICoefficientsContainer Viscosity { get; set; }
            public ICoefficientsContainer DampLong { get; set; }
            public ICoefficientsContainer GasCompFactor { get; set; }
            public ICoefficientsContainer Enthalpy { get; set; }
            public ISteamCoefficient SteamCoeffs { get; set; }
            public ICoefficientsContainer EquilibriumPressure { get; set; }
        }

        private class Fluid : ILibraryFluid
        {
            public EMediumType Type { get; set; }
            public EMediumCategory Category { get; set; }
            public IDescriptorAndHash DescriptorAndHash { get; set; }
            public bool IsGas { get; set; }
            public bool IsNaturalGas { get; set; }
            public bool IsHpi { get; set; }
            public bool IsHpiAllFluids { get; set; }
            public bool HasThermalCoeffs { get; set; }
            public bool HasSteamCoeffs { get; set; }
        }

        private sealed class UserFluid : Fluid, IUserFluid
        {
            public IUserFluidId UserFluidId { get; set; }
            public string Name { get; set; }
            public IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; set; }
            public bool IsBoundToFluxus { get; set; }
            public string BoundFluxusSerialNumber { get; set; }
            public IFluidProperties Properties { get; set; }
            public IUserAnalytics Analytics { get; set; }
            public IHpiFluidSettings HpiFluidSettings { get; set; }
            public IHpiUserSettings HpiUserSettings { get; set; }
        }

        private sealed class MaterialProps : IMaterialProperties
        {
            public ICoefficientsContainer SoundSpeedLong { get; set; }
            public ICoefficientsContainer SoundSpeedTrans { get; set; }
            public ICoefficientsContainer DampLong { get; set; }
            public ICoefficientsContainer DampTrans { get; set; }
        }

        private sealed class UserMaterial : IUserMaterial
        {
            public EMediumType Type { get; set; }
            public EMediumCategory Category { get; set; }
            public IDescriptorAndHash DescriptorAndHash { get; set; }
            public bool IsPlastic { get; set; }
            public bool IsSoundSpeedLongitudinal { get; set; }
            public double TypicalRoughness { get; set; }
            public string Name { get; set; }
            public IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; set; }
            public IMaterialProperties Properties { get; set; }
        }

        private sealed class UserSubstances : IUserSubstances
        {
            public IList<IUserFluid> UserFluids { get; } = new List<IUserFluid>();
            public IList<IUserMaterial> UserMaterials { get; } = new List<IUserMaterial>();
        }

        private static Coefficients Poly(params double[] coeffs)
        {
            var container = new Coefficients { EquId = EEquation.cTK_Polynom };
            coeffs.CopyTo(container.Coeffs, 0);
            return container;
        }

        /// <summary>
        /// Reuses Poly for the coefficients, then replaces the polynomial equation id with the
        /// given one.
        /// </summary>
        private static Coefficients Fit(EEquation equation, params double[] coeffs)
        {
            var container = Poly(coeffs);
            container.EquId = equation;
            return container;
        }

        // A user fluid with the given fits; the damping depends on the temperature only.
        private static UserFluid UserFluidOf(Coefficients soundSpeed, Coefficients density, Coefficients viscosity)
        {
            // Damping is a constant zero polynomial, and the gas compression fit is marked
            // invalid.
            return new UserFluid
            {
                DescriptorAndHash = new DescAndHash { Descriptor = UserFluidDesc },
                Properties = new FluidProps
                {
                    SoundSpeed = soundSpeed, Density = density, Viscosity = viscosity,
                    DampLong = Poly(0.0), GasCompFactor = new Coefficients { EquId = EEquation.cTK_Invalid }
                }
            };
        }

        // A user fluid whose density and viscosity depend on the concentration: c0 + c1 * t + c2 * y,
        // with the bit that makes y the concentration.
        private static UserFluid ConcentrationFluid()
        {
            // Coefficients 1.0, 0.0 and 0.002. At t = 20 and y = 50 this gives 1.0 + 0 * 20 +
            // 0.002 * 50 = 1.1.
            var density = Fit(EEquation.cTK_cMitTundP_3Koeffs, 1.0, 0.0, 0.002);
            density.SpecBits = 1;
            // The same container serves as both the density and the viscosity fit; the sound speed
            // is a constant 1500.
            return UserFluidOf(Poly(1500.0), density, density);
        }

        private static UserSubstances Substances()
        {
            var substances = new UserSubstances();
            substances.UserFluids.Add(ConcentrationFluid());
            // IsSoundSpeedLongitudinal stays false. The material fallback test therefore expects
            // the transverse value 1300 rather than the longitudinal 2700.
            substances.UserMaterials.Add(new UserMaterial
            {
                DescriptorAndHash = new DescAndHash { Descriptor = UserMaterialDesc },
                Properties = new MaterialProps { SoundSpeedLong = Poly(2700.0), SoundSpeedTrans = Poly(1300.0), DampLong = Poly(1.0), DampTrans = Poly(2.0) }
            });
            return substances;
        }

        // As 016's LogicSetup does: create the factory, then hand it the setup's user substances.
        private static MediaLibrariesFactory Factory()
        {
            var factory = new MediaLibrariesFactory();
            factory.SetUserSubstances(Substances());
            return factory;
        }

        private static ILibraryFluid BuiltInFluid(ushort descriptor)
        {
            // Uses a new factory for each lookup. Single throws if the descriptor is missing or
            // appears twice.
            return Factory().CreateMediaDefinitions().Fluids.Single(f => f.DescriptorAndHash.Descriptor == descriptor);
        }

        private static ILibraryMaterial BuiltInMaterial(ushort descriptor)
        {
            return Factory().CreateMediaDefinitions().Materials.Single(m => m.DescriptorAndHash.Descriptor == descriptor);
        }

        [Fact]
        public void MediaDefinitionsListBuiltInAndUserSubstancesByDescriptor()
        {
            IMediaDefinitions definitions = Factory().CreateMediaDefinitions();

            // ToDictionary throws on a duplicate key, so these two lines also check that
            // descriptors are unique within fluids and within materials.
            var fluids = definitions.Fluids.ToDictionary(f => f.DescriptorAndHash.Descriptor);
            var materials = definitions.Materials.ToDictionary(m => m.DescriptorAndHash.Descriptor);

            // Assert.Equal compares the key sequences in order. The user substance is expected
            // after all built-in entries.
            Assert.Equal(new ushort[] { Water, Methane, 10091, UserFluidDesc }, fluids.Keys);
            Assert.False(fluids[Water].IsGas);
            Assert.True(fluids[Water].HasThermalCoeffs);
            Assert.True(fluids[Methane].IsGas);
            Assert.Equal(EMediumCategory.Known, fluids[Water].Category);
            Assert.Equal(new ushort[] { Steel, 2, 5, 6, Pvc, UserMaterialDesc }, materials.Keys);
            Assert.True(materials[Pvc].IsPlastic);
            // Material roughness is compared exactly, not within a tolerance.
            Assert.Equal(4.5e-5, materials[Steel].TypicalRoughness);
        }

        [Theory]
        [InlineData(20.0, 1482.4, 998.2, 1.003)]
        [InlineData(60.0, 1551.0, 983.2, 0.474)]
        public void WaterFallbackValuesAreNearPublicValues(double temperature, double soundSpeed, double density, double viscosity)
        {
            // Argument order as the other tests use it: temperature, pressure in bar (the methane
            // test checks this with 50e5 Pa), then concentration (the concentration test passes
            // 50.0), a further zero and 1.01325.
            IFluidFallbackValues values = Factory().CreateFallbackValuesCalculator()
                .GetFallbackValuesForFluid(BuiltInFluid(Water), temperature, 1.0, 0.0, 0.0, 1.01325);

            Assert.InRange(values.SoundSpeedMin, soundSpeed - 1.0, soundSpeed + 1.0);
            // A liquid gets a single sound speed, so the min and max bounds are equal.
            Assert.Equal(values.SoundSpeedMin, values.SoundSpeedMax);
            Assert.InRange(values.Density, density - 0.2, density + 0.2);
            Assert.InRange(values.KinematicViscosity, viscosity * 0.99, viscosity * 1.01);
            // A liquid reports a compression factor of exactly 1.
            Assert.Equal(1.0, values.GasCompressionFactor);
        }

        [Fact]
        public void MethaneValuesComeFromItsPressureTablesAndTheGasLaw()
        {
            IFluidFallbackValues values = Factory().CreateFallbackValuesCalculator()
                .GetFallbackValuesForFluid(BuiltInFluid(Methane), 20.0, 50.0, 0.0, 0.0, 1.01325);

            Assert.InRange(values.GasCompressionFactor, 0.88, 0.91);
            Assert.InRange(values.SoundSpeedMin, 420.0, 440.0);
            Assert.InRange(values.KinematicViscosity, 0.31, 0.35);
            // Gas law with the molar mass 16.043 g/mol and Z: p M / (Z R T).
            Assert.Equal(50e5 * 0.016043 / (values.GasCompressionFactor * 8.314462 * 293.15), values.Density, 1);
        }

        /// <summary>
        /// Each row holds a fluid and whether the calculator should ask for pressure and for
        /// concentration. Water needs neither, methane needs pressure, and the concentration fluid
        /// needs concentration only through its SpecBits.
        /// </summary>
        public static IEnumerable<object[]> Needs()
        {
            yield return new object[] { BuiltInFluid(Water), false, false };
            yield return new object[] { BuiltInFluid(Methane), true, false };
            yield return new object[] { ConcentrationFluid(), false, true };
            // The pressure-dependent oil fits and a viscosity decay fit with a pressure term but no Coeffs[3].
            yield return new object[] { UserFluidOf(Fit(EEquation.cTK_DoubleArgPoly, 1500.0, 0.0, 0.5), Poly(1.0), Poly(1.0)), true, false };
            yield return new object[] { UserFluidOf(Poly(1500.0), Fit(EEquation.cTK_eASTMDLog, 1.0, 0.0, 0.001), Poly(1.0)), true, false };
            yield return new object[] { UserFluidOf(Poly(1500.0), Poly(1.0), Fit(EEquation.cTK_DoubleArgVisk, 1.0, -0.02, 0.001)), true, false };
        }

        [Theory]
        [MemberData(nameof(Needs))]
        public void NeedsPressureAndConcentrationFollowTheFluidsFits(ILibraryFluid fluid, bool pressure, bool concentration)
        {
            IFallbackValuesCalculation calculator = Factory().CreateFallbackValuesCalculator();

            Assert.Equal(pressure, calculator.NeedsPressure(fluid));
            Assert.Equal(concentration, calculator.NeedsConcentration(fluid));
        }

        [Fact]
        public void UserFluidIsEvaluatedAtTheGivenConcentration()
        {
            IFluidFallbackValues values = Factory().CreateFallbackValuesCalculator()
                .GetFallbackValuesForFluid(ConcentrationFluid(), 20.0, 5.0, 50.0, 0.0, 1.01325);

            // The fit value 1.1 from ConcentrationFluid comes back as density 1100 and as
            // kinematic viscosity 1.1, each checked to six decimals.
            Assert.Equal(1100.0, values.Density, 6);
            Assert.Equal(1.1, values.KinematicViscosity, 6);
        }

        [Fact]
        public void FluidMissingFromTheLibrariesIsRefused()
        {
            // Descriptor 10002 is not among the fluids the definitions list, so the calculator
            // must reject it with ArgumentOutOfRangeException.
            var petrol = new Fluid { DescriptorAndHash = new DescAndHash { Descriptor = 10002 } };

            Assert.Throws<ArgumentOutOfRangeException>(() =>
                Factory().CreateFallbackValuesCalculator().GetFallbackValuesForFluid(petrol, 20.0, 1.0, 0.0, 0.0, 1.01325));
        }

        [Theory]
        [InlineData(Steel, 3240.0)]
        [InlineData(Pvc, 2395.0)]
        [InlineData(UserMaterialDesc, 1300.0)]
        public void MaterialSoundSpeedIsTransverseUnlessTheMaterialUsesLongitudinal(ushort descriptor, double soundSpeed)
        {
            IMaterialFallbackValues values = Factory().CreateFallbackValuesCalculator()
                .GetFallbackValuesForMaterial(BuiltInMaterial(descriptor), 20.0);

            // Sound speeds are compared exactly. Steel and PVC use transverse values, and the user
            // material gives its transverse 1300.
            Assert.Equal(soundSpeed, values.SoundSpeed);
        }

        [Fact]
        public void TransducerFallbackValuesComeFromTheWedgeOfItsModel()
        {
            IFallbackValuesCalculation calculator = Factory().CreateFallbackValuesCalculator();

            IExtendedTransducerFallbackValues values;
            // The lookup uses only the model code in front of the space; the trailing digits do
            // not select the model.
            Assert.True(calculator.GetFallbackValuesForTransducer("CDM1N51 123456", out values));

            Assert.True(values.FallbackvaluesValid);
            Assert.Equal(22004u, values.TransDesc);
            Assert.Equal(1e6, values.FrequencyHz);
            Assert.False(values.IsLambwave);
            Assert.Equal(2550.0, values.SoundSpeedMin);
            Assert.Equal(0.01455, values.SoundPathLength, 9);
            // The lookup by serial number and the lookup by the descriptor 22004 must agree on the
            // edge offset.
            Assert.Equal(calculator.GetFallbackValuesForTransducer(22004u).EdgeOffset, values.EdgeOffset);
        }

        [Fact]
        public void CatalogueModelCTK1NW3IsFound()
        {
            IExtendedTransducerFallbackValues values;
            // The model code CTK1NW3 must resolve to descriptor 22017.
            Assert.True(Factory().CreateFallbackValuesCalculator().GetFallbackValuesForTransducer("CTK1NW3 123456", out values));

            Assert.True(values.FallbackvaluesValid);
            Assert.Equal(22017u, values.TransDesc);
        }

        [Theory]
        [InlineData("CRM1E45", true, true, 1e6)]
        [InlineData("XYZ", false, false, 0.0)]
        public void UnknownTransducerModelGivesOnlyWhatItsCodeTells(string serialNumber, bool found, bool lambWave, double frequency)
        {
            IExtendedTransducerFallbackValues values;
            // CRM1E45 is still recognised (true) and yields lamb-wave and frequency from its code,
            // but FallbackvaluesValid stays false. "XYZ" returns false, and values is still usable
            // with default fields.
            Assert.Equal(found, Factory().CreateFallbackValuesCalculator().GetFallbackValuesForTransducer(serialNumber, out values));

            Assert.False(values.FallbackvaluesValid);
            Assert.Equal(lambWave, values.IsLambwave);
            Assert.Equal(frequency, values.FrequencyHz);
        }

        [Fact]
        public void ModelCodeIsBuiltFromValidPartsAndReadBack()
        {
            ITransducerModelBuilder builder = Factory().CreateTransducerModelBuilder();

            // Called with no arguments, GetValidParts gives the first-part choices. Each later
            // call is narrowed by the parts already chosen.
            var part1 = builder.GetValidParts().Single(p => p.Code == "CD");
            var part2 = builder.GetValidParts(part1).Single(p => p.Code == "M1");
            var part3 = builder.GetValidParts(part1, part2).Single(p => p.Code == "N51");
            ITransducerModel model = builder.Create(part1, part2, part3);

            // The model code is the three part codes joined: "CD" + "M1" + "N51".
            Assert.Equal("CDM1N51", model.ModelCode);
            Assert.Equal(22004u, model.Descriptor);
            // Reading the code back must return the very same part instances, not equal copies.
            Assert.Same(part1, builder.GetPart1(model.ModelCode));
            Assert.Same(part2, builder.GetPart2(model.ModelCode));
            Assert.Same(part3, builder.GetPart3(model.ModelCode));
        }

        [Fact]
        public void InvalidPartsAreRefused()
        {
            ITransducerModelBuilder builder = Factory().CreateTransducerModelBuilder();
            var part1 = builder.GetPart1("CR");
            // GetPart2 and GetPart3 take the code prefix that includes the earlier parts ("CRS1",
            // "CRS1N51"), not the part code alone.
            var part2 = builder.GetPart2("CRS1");
            var part3 = builder.GetPart3("CRS1N51");

            // S1 after CR is not among the valid second parts, so Create with that combination
            // must throw ArgumentException.
            Assert.DoesNotContain(part2, builder.GetValidParts(part1));
            Assert.Throws<ArgumentException>(() => builder.Create(part1, part2, part3));
            // An unknown first part gives null, and so does a code too short to contain a third
            // part.
            Assert.Null(builder.GetPart1("XXM1N51"));
            Assert.Null(builder.GetPart3("CDM1"));
        }
    }
}
