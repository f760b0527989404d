// Built-in fluid data of the media library. The original data tables are not in the tree, so this
// file holds the plainest working set, made from public physical data and fitted to the forms that
// FallbackValuesCalculation evaluates (temperature t in °C, pressure p in bar absolute):
// - Water (with the enthalpy of the heat quantity measurement and the steam coefficients): sound
//   speed after Marczak (1997), 0..95 °C; density a fit of Kell's (1975) formula, 0..100 °C, in
//   g/cm³; kinematic viscosity in mm²/s, 10^(c0 - c1/(T[K] + c2)) fitted to tabulated dynamic
//   viscosity over density, 0..100 °C; damping the classical absorption at 1 MHz, 0.22 dB/m;
//   enthalpy in kJ/kg fitted to steam table values of liquid water, 0..200 °C; boiling
//   temperature after Clausius-Clapeyron with 40.65 kJ/mol at 1.01325 bar; heat of vaporization
//   in kJ/kg fitted to steam table values, 0..200 °C.
// - Methane and a natural gas (mole fractions CH4 0.90, C2H6 0.05, C3H8 0.01, N2 0.02, CO2 0.02):
//   the tables for Z, sound speed and kinematic viscosity are least-squares fits over -10..60 °C
//   and 1..100 bar of the Peng-Robinson equation of state (critical data and ideal gas heat
//   capacities from Poling, Prausnitz, O'Connell) and the Lee-Gonzalez-Eakin viscosity
//   correlation; density is the gas law with the molar mass (g/mol) and Z; damping is the
//   classical absorption at 1 MHz, 20 °C and 1 bar. They are within a few percent of measured
//   data, enough for fallback values.
using LordeNo.Contracts.Common;
using LordeNo.MediaLibraries;

namespace MediaLibraries.FallbackValues.ROMLibraries
{
    internal partial class FluidDataLibrary
    {
        static FluidDataLibrary()
        {
            var waterDensity = Container(EEquation.cTK_Polynom, 9.9989340578e-01, 4.8693170864e-05, -7.4234393585e-06, 4.0411559704e-08, -1.2608059022e-10);
            var waterEnthalpy = Container(EEquation.cTK_Polynom, -7.12622801e-02, 4.20960869e+00, -6.19841086e-04, 4.38817205e-06);

            var water = new FluidProperties
            {
                DescriptorAndHash = new DescriptorAndHash(FluidData.cDESC_Wasser, 0),
                PropertyBits = FluidConstants.BIB_FLUID_PROP_WMM_AVAIL | FluidConstants.BIB_FLUID_PROP_STEAM_AVAIL,
                SoundSpeed = Container(EEquation.cTK_Polynom, 1402.385, 5.038813, -5.799136e-2, 3.287156e-4, -1.398845e-6, 2.787860e-9),
                Density = waterDensity,
                Viscosity = Container(EEquation.cTK_AntonieVapor, -1.433278, -194.1729, -157.930),
                DampLong = Container(EEquation.cTK_Polynom, 0.22),
                // A liquid has no Z fit; the calculation then gives a compression factor of 1.
                GasCompFactor = Container(EEquation.cTK_Invalid),
                Enthalpy = waterEnthalpy,
                SteamCoeffs = new SteamCoefficient
                {
                    BoilingTemp = Container(EEquation.cTK_Clausius, 40.65, 1.01325, 40.65 / 373.15, 0.0),
                    BoilingRange = 0.0f,
                    VaporizationHeat = Container(EEquation.cTK_Polynom, 2.49640642e+03, -2.03591053e+00, -3.61135541e-03)
                }
            };

            // For methane and natural gas the special tables below give Z, sound speed and
            // viscosity; their own containers are not evaluated, except that Z stays a plain
            // second virial fit, Z = 1 + p * (c2 + c3 * t + c4 * t²), up to 20 bar.
            var methane = new FluidProperties
            {
                DescriptorAndHash = new DescriptorAndHash(FluidData.cDESC_Gas_MethanGas, 0),
                PropertyBits = FluidConstants.BIB_FLUID_PROP_GAS_AVAIL | FluidConstants.BIB_FLUID_PROP_ISERDGAS,
                SoundSpeed = Container(EEquation.cTK_Invalid),
                Density = Container(EEquation.cTK_GAS_MolmasseUndZn, 0.0, 0.0, 0.0, 0.0, 16.043),
                Viscosity = Container(EEquation.cTK_Invalid),
                DampLong = Container(EEquation.cTK_Polynom, 58.5),
                GasCompFactor = Container(EEquation.cTK_IvosDoppel, 1.0, 0.0, -2.90066580e-03, 3.35330142e-05, -1.61656928e-07)
            };

            var naturalGas = new FluidProperties
            {
                DescriptorAndHash = new DescriptorAndHash(FluidData.cDESC_Gas_StandardErdGas, 0),
                PropertyBits = FluidConstants.BIB_FLUID_PROP_GAS_AVAIL | FluidConstants.BIB_FLUID_PROP_ISERDGAS,
                SoundSpeed = Container(EEquation.cTK_Invalid),
                Density = Container(EEquation.cTK_GAS_MolmasseUndZn, 0.0, 0.0, 0.0, 0.0, 17.824),
                Viscosity = Container(EEquation.cTK_Invalid),
                DampLong = Container(EEquation.cTK_Polynom, 60.1),
                GasCompFactor = Container(EEquation.cTK_IvosDoppel, 1.0, 0.0, -3.31714744e-03, 3.79628229e-05, -1.83790715e-07)
            };

            fluidPropertiesList = new[] { water, methane, naturalGas };

            RBibWaterWProps = new[]
            {
                new BibWaterWMMProps
                {
                    DescriptorAndHash = new DescriptorAndHash(FluidData.cDESC_Wasser, 0),
                    Enthalpy = waterEnthalpy,
                    Density = waterDensity
                }
            };

            FluidSpecial_MethanGas_GasCompFactor_Z = Special15(EEquation.cTK_Polynom, new[,]
            {
                { 9.993055975688e-01, 4.012846682403e-06, -5.827438853711e-09 },
                { -2.302767670209e-02, 1.145853577412e-04, -1.502034059351e-07 },
                { -6.554616681132e-05, 4.303859682046e-07, -6.716987206984e-10 },
                { -8.121434333635e-08, 1.010522267638e-09, -2.215551703260e-12 },
                { 6.785767002260e-09, -4.362837724860e-11, 6.974387600413e-14 }
            });
            FluidSpecial_MethanGas_SoundSpeed = Special15(EEquation.cTK_Polynom, new[,]
            {
                { 1.698790297827e+02, 1.190448022139e+00, -8.567083440021e-04 },
                { -4.619632972512e+00, 2.201509772563e-02, -2.731468062874e-05 },
                { -3.217357583827e-02, 2.292513030198e-04, -3.756401440872e-07 },
                { 7.256317791831e-04, -4.280482140843e-06, 6.368259063327e-09 },
                { -2.902793618670e-07, 9.644285429568e-10, -4.798127622907e-13 }
            });
            // Reciprocal: the polynomial gives 1 / viscosity.
            FluidSpecial_MethanGas_Viskosity = Special15(EEquation.cTK_ReziPoly, new[,]
            {
                { 1.853662129308e-02, -1.133514242719e-04, 1.726393988568e-07 },
                { 3.465194307614e-01, -1.565110444412e-03, 1.984547910028e-06 },
                { 1.772760764379e-03, -9.764205218254e-06, 1.373063355368e-08 },
                { -1.605729823965e-06, -4.544729933198e-09, 2.295439632900e-11 },
                { -1.571137051819e-07, 9.976138467015e-10, -1.575898655806e-12 }
            });

            FluidSpecial_StandardErdGas_GasCompFactor_Z = Special15(EEquation.cTK_Polynom, new[,]
            {
                { 1.000180551983e+00, -1.810162913361e-06, 3.772226201322e-09 },
                { -2.612933883627e-02, 1.302373207197e-04, -1.713197239888e-07 },
                { -6.687037093503e-05, 4.222564458231e-07, -6.352597705702e-10 },
                { -1.104430348771e-06, 7.642831239721e-09, -1.289710373294e-11 },
                { 1.535848816026e-08, -9.797273557502e-11, 1.557932972117e-13 }
            });
            FluidSpecial_StandardErdGas_SoundSpeed = Special15(EEquation.cTK_Polynom, new[,]
            {
                { 1.625777172678e+02, 1.112592153573e+00, -7.939549154639e-04 },
                { -4.692294784095e+00, 2.176763552801e-02, -2.641685234251e-05 },
                { -5.318667034923e-02, 3.572158810381e-04, -5.707908009379e-07 },
                { 8.840912380493e-04, -5.189067634894e-06, 7.691384690821e-09 },
                { 9.449184530270e-07, -7.012984141716e-09, 1.231766073941e-11 }
            });
            FluidSpecial_StandardErdGas_Viskosity = Special15(EEquation.cTK_ReziPoly, new[,]
            {
                { 2.756909023516e-02, -1.662965061917e-04, 2.504721864486e-07 },
                { 3.999254657757e-01, -1.812336477590e-03, 2.302936148151e-06 },
                { 2.067350355626e-03, -1.115972558950e-05, 1.538614540624e-08 },
                { 8.973893006126e-06, -7.635642432550e-08, 1.417940934704e-10 },
                { -3.163792114295e-07, 2.003341181196e-09, -3.161883819445e-12 }
            });
        }

        private static CoefficientsContainer Container(EEquation equId, params double[] coeffs)
        {
            var container = new CoefficientsContainer { EquId = equId };
            coeffs.CopyTo(container.Coeffs, 0);
            return container;
        }

        private static CoefficientsContainerSpecial15 Special15(EEquation equId, double[,] coeffs)
        {
            return new CoefficientsContainerSpecial15 { EquId = equId, Coeffs = coeffs };
        }
    }
}
