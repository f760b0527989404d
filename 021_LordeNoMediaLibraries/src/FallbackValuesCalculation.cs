/*
 * Computes fallback physical values for fluids, materials and transducers from coefficient fits
 * held in built-in libraries, which the constructor can extend with user-defined substances. A
 * fluid or material request first resolves a property set: a user substance supplies its own,
 * anything else must be found in the library. Each fluid property then goes through its own
 * calculator, which uses a fixed table for two special descriptors or the generic evaluator
 * CoefficientsContainerCalc, which dispatches on the container's equation id. Transducer requests
 * look up a wedge entry by descriptor and convert its millimetre fields to metres. NeedsPressure
 * and NeedsConcentration mirror the evaluation rules to report which inputs a fluid's fits
 * actually read, with MAGIC_BIT in SpecBits switching the second argument from pressure to
 * concentration.
 */
using LordeNo.Contracts.Common;
using GardeVik.Tools.TraceLog;
using global::MediaLibraries.FallbackValues.ROMLibraries;
using System;
using System.Linq;

namespace LordeNo.MediaLibraries
{
    //---------------------------+
    // class  FallbackValuesCalculation
    // Methods regarding Libraries
    //---------------------------+
    internal class FallbackValuesCalculation : Contracts.MediaLibraries.IFallbackValuesCalculation
    {
        //Constructor
        public FallbackValuesCalculation(IUserSubstances userSubstances)
        {
            // User Substances
            if (userSubstances != null)
            {
                // Field initializers have already created both libraries when this body runs, so
                // SetULib below has targets; with a null argument no user lists are registered at
                // all.
                UserLibraries.UserLibrariesFluid userLibrariesFluid = new UserLibraries.UserLibrariesFluid()
                {
                    UserLibrariesFluidList = userSubstances.UserFluids
                };

                UserLibraries.UserLibrariesMaterial userLibrariesMaterial = new UserLibraries.UserLibrariesMaterial()
                {
                    UserLibrariesMaterialList = userSubstances.UserMaterials
                };

                // Registers the wrapped user fluid and material lists with the libraries that
                // GetFluidProperties and GetMaterialProperties query for non-user substances.
                this.m_LibrariesFluid.SetULib(userLibrariesFluid);
                this.m_LibrariesMaterial.SetULib(userLibrariesMaterial);
            }
        }

        #region IFallbackValuesCalculation Member

        /// <summary>
        /// The calculators run in order, sound speed first, and an exception from any of them
        /// aborts the call, so no partly filled result is ever returned.
        /// </summary>
        public IFluidFallbackValues GetFallbackValuesForFluid(
            ILibraryFluid fluid,
            double temperature,
            double pressure,
            double concentration,
            double normTemperature,
            double normPressure)
        {
            // Resolved once and shared by every calculator below; an unknown library fluid throws
            // ArgumentOutOfRangeException here before anything is evaluated.
            IFluidProperties props = GetFluidProperties(fluid);

            FluidFallbackValues fallValues = new FluidFallbackValues();

            // Min and max receive the same computed sound speed because a fluid fit yields one
            // value; a result below 1 makes the calculator throw ApplicationException.
            fallValues.SoundSpeedMin = 
            fallValues.SoundSpeedMax =
                CalculateFluidSoundSpeed(fluid.DescriptorAndHash.Descriptor, temperature, pressure, concentration, props.SoundSpeed);

            // Density also takes the gas compression fit, because a gas-law density fit divides by
            // Z evaluated at the same temperature and pressure.
            fallValues.Density =
                CalculateFluidDensity(fluid.DescriptorAndHash.Descriptor, temperature, pressure, concentration, props.Density, props.GasCompFactor);

            // The density container is passed so a norm-condition factor can be derived for
            // gas-law fluids; normTemperature and normPressure are read only in that case.
            fallValues.GasCompressionFactor =
                CalculateFluidGasCompFactor(fluid.DescriptorAndHash.Descriptor, temperature, pressure, normTemperature, normPressure, props.GasCompFactor, props.Density);

            fallValues.KinematicViscosity =
                CalculateFluidKinViscosity(fluid.DescriptorAndHash.Descriptor, temperature, pressure, concentration, props.Viscosity);

            // Damping uses the longitudinal fit and receives pressure as its second argument, with
            // no concentration switch.
            fallValues.Damping = 
                CalculateFluidDamping(temperature, pressure, props.DampLong);

            return fallValues;
        }

        public IMaterialFallbackValues GetFallbackValuesForMaterial(
            ILibraryMaterial material,
            double temperature)
        {
            IMaterialProperties props = GetMaterialProperties(material);

            MaterialFallbackValues fallValues = new MaterialFallbackValues();

            // Picks the longitudinal or transverse fit pair; y is fixed at 1.0, so any equation
            // that reads y sees 1.0, and a null container yields -1.0 from
            // CoefficientsContainerCalc instead of an exception.
            if (material.IsSoundSpeedLongitudinal)
            {
                fallValues.SoundSpeed = CoefficientsContainerCalc(temperature, 1.0, props.SoundSpeedLong);
                fallValues.Damping = CoefficientsContainerCalc(temperature, 1.0, props.DampLong);
            }
            else
            {
                fallValues.SoundSpeed = CoefficientsContainerCalc(temperature, 1.0, props.SoundSpeedTrans);
                fallValues.Damping = CoefficientsContainerCalc(temperature, 1.0, props.DampTrans);
            }
            return fallValues;
        }

        /// <summary>
        /// Returns false only when the serial number matches no known model and the builder cannot
        /// derive both parts; otherwise it returns true even without wedge data, so callers must
        /// check FallbackvaluesValid before reading the wedge fields.
        /// </summary>
        public bool GetFallbackValuesForTransducer(string serialNumber, out IExtendedTransducerFallbackValues fallbackValues)
        {
            Contracts.MediaLibraries.ITransducerModel transducerModel;
            bool result = TransducerModel.TransducerModel.FindByCode(serialNumber, out transducerModel);
            // Created before any branch so the out parameter is assigned on every return path,
            // including the false one.
            fallbackValues = new ExtendedTransducerFallbackValues();

            if (false == result)
            {
                // Unknown model code: the serial number is decoded into two parts instead; only
                // the wave type and main frequency are filled, and FallbackvaluesValid is not set
                // on this path.
                var part1 = m_TransducerModelBuilder.GetPart1(serialNumber);
                var part2 = m_TransducerModelBuilder.GetPart2(serialNumber);
                if (part1 == null || part2 == null)
                {
                    return false;
                }
                fallbackValues.IsLambwave = part1.IsLambWave;
                fallbackValues.FrequencyHz = part2.MainFrequencyHz;
                return true;
            }

            // Known model: wave type and frequency come from the model whether or not wedge data
            // is found below.
            fallbackValues.IsLambwave = transducerModel.IsLambwave;
            fallbackValues.FrequencyHz = transducerModel.MainFrequency;

            // The model's descriptor links it to the shared wedge table; a missing entry leaves
            // only the two fields above filled.
            var transducerList = TransducerLibrary.TransducerDataLibrary.CTlbKeile;
            TransducerLibrary.KeilItem keilItem;
            if (ErrorConstants.ERR_BIB_NONE != GetTransducerInLib(transducerModel.Descriptor, transducerList, out keilItem))
            {
                // Not found? Do nothing!
                return true;
            }

            // Set only after the wedge entry is found, marking that the geometry, sound-speed and
            // tolerance fields below are filled.
            fallbackValues.FallbackvaluesValid = true;

            fallbackValues.TransDesc = keilItem.Descriptor;
            fallbackValues.PiezoAngle_deg = keilItem.EinstrahlWinkel;
            fallbackValues.SoundSpeedMin = keilItem.SoundSpeedMIN_ms;
            fallbackValues.SoundSpeedMax = keilItem.SoundSpeedMAX_ms;
            // Multiplying by 0.001 converts the stored millimetres to metres, e.g. 25 mm becomes
            // 0.025.
            fallbackValues.SoundPathLength = keilItem.Schallweg_mm * 0.001; // Schallweg in mm
            fallbackValues.EdgeOffset = keilItem.Kantenoffset_mm * 0.001; // Kantenoffset in mm
            // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4; a
            // tolerance that rounds to a negative number makes Convert.ToUInt32 throw
            // OverflowException.
            fallbackValues.Tolerance_ns = Convert.ToUInt32(Math.Round(keilItem.Toleranz)); // Toleranz

            return true;
        }

        /// <summary>
        /// Unlike the serial-number overload, an unknown descriptor throws
        /// ArgumentOutOfRangeException instead of returning a flag.
        /// </summary>
        public ITransducerFallbackValues GetFallbackValuesForTransducer(uint descriptor)
        {
            TransducerFallbackValues fallbackValues = new TransducerFallbackValues();

            var transducerList = TransducerLibrary.TransducerDataLibrary.CTlbKeile;
            TransducerLibrary.KeilItem keilItem;
            if (ErrorConstants.ERR_BIB_NONE != GetTransducerInLib(descriptor, transducerList, out keilItem))
            {
                throw new System.ArgumentOutOfRangeException("descriptor", string.Format("Transducer with Descriptor {0} unknown", descriptor));
            }
            // Same field mapping as the serial-number overload, including the millimetre-to-metre
            // conversion and the rounded tolerance.
            fallbackValues.TransDesc = keilItem.Descriptor;
            fallbackValues.PiezoAngle_deg = keilItem.EinstrahlWinkel;
            fallbackValues.SoundSpeedMin = keilItem.SoundSpeedMIN_ms;
            fallbackValues.SoundSpeedMax = keilItem.SoundSpeedMAX_ms;
            fallbackValues.SoundPathLength = keilItem.Schallweg_mm * 0.001; // Schallweg in mm
            fallbackValues.EdgeOffset = keilItem.Kantenoffset_mm * 0.001; // Kantenoffset in mm
            fallbackValues.Tolerance_ns = Convert.ToUInt32(Math.Round(keilItem.Toleranz)); // Toleranz

            return fallbackValues;
        }

        /// <summary>
        /// Throws like GetFluidProperties for an unknown library fluid; the result is true if any
        /// property fit reads pressure.
        /// </summary>
        public bool NeedsPressure(ILibraryFluid fluid)
        {
            IFluidProperties props = GetFluidProperties(fluid);
            return IsFluidPressureDependent(fluid.DescriptorAndHash, props);
        }

        /// <summary>
        /// A fluid implementing IUserFluid supplies its own properties and skips the library check,
        /// so its descriptor need not be registered.
        /// </summary>
        private IFluidProperties GetFluidProperties(ILibraryFluid libFluid)
        {
            IUserFluid userFluid = libFluid as IUserFluid;
            if (userFluid != null)
            {
                return userFluid.Properties;
            }

            // Checked before GetProps so an unknown descriptor fails with an
            // ArgumentOutOfRangeException that reports the descriptor.
            if (!m_LibrariesFluid.IsInLib(libFluid.DescriptorAndHash))
            {
                throw new System.ArgumentOutOfRangeException("libFluid", string.Format("Fluid with Descriptor {0} unknown", libFluid.DescriptorAndHash.Descriptor));
            }
            return m_LibrariesFluid.GetProps(libFluid.DescriptorAndHash);
        }

        /// <summary>
        /// Same resolution order as GetFluidProperties: user material properties first, otherwise
        /// the material library, with ArgumentOutOfRangeException for an unknown descriptor.
        /// </summary>
        private IMaterialProperties GetMaterialProperties(ILibraryMaterial libMaterial)
        {
            IUserMaterial userMaterial = libMaterial as IUserMaterial;
            if (userMaterial != null)
            {
                return userMaterial.Properties;
            }

            if (!m_LibrariesMaterial.IsInLib(libMaterial.DescriptorAndHash))
            {
                throw new System.ArgumentOutOfRangeException("libMaterial", string.Format("Fluid with Descriptor {0} unknown", libMaterial.DescriptorAndHash.Descriptor));
            }
            return m_LibrariesMaterial.GetProps(libMaterial.DescriptorAndHash);
        }

        /// <summary>
        /// Counterpart to NeedsPressure; true when any fit reads concentration through the
        /// MAGIC_BIT switch.
        /// </summary>
        public bool NeedsConcentration(ILibraryFluid fluid)
        {
            IFluidProperties props = GetFluidProperties(fluid);
            return IsFluidConcentrationDependent(fluid.DescriptorAndHash, props);
        }

        #endregion IFallbackValuesCalculation Member

        //--------------------------+
        // Function  GetTransducerInLib
        // Load correct line in Patterns-Library Table
        //--------------------------+
        private static int GetTransducerInLib(
            uint descriptor,
            System.Collections.Generic.IList<TransducerLibrary.KeilItem> transducerList,
            out TransducerLibrary.KeilItem keilItem)
        {
            // FirstOrDefault takes the first match, so among duplicate descriptors the earlier
            // list entry wins; the assignment inside the condition also sets the out parameter to
            // null when nothing matches.
            if (null == (keilItem = transducerList.FirstOrDefault(d => d.Descriptor == descriptor)))
            {
                return ErrorConstants.ERR_BIB_DESC_NOT_FOUND;    // Datensatz nicht gefunden
            }
            return ErrorConstants.ERR_BIB_NONE;
        }

        //--------------------------+
        // Function  CalculateFluidDensity
        // Calculates the density of a fluid
        //--------------------------+
        private static double CalculateFluidDensity(
            uint descriptor,
            double temperature,
            double pressure,
            double concentration,
            ICoefficientsContainer coeffContDensity,
            ICoefficientsContainer coeffContGasCompFactor)
        {
            double dens;

            // A missing density or gas-factor container returns -1.0 directly, bypassing both the
            // clamp and the final scaling by 1000.
            if (null == coeffContDensity)
            {
                return -1.0;
            }

            if (null == coeffContGasCompFactor)
            {
                return -1.0;
            }

            // Only a density fit tagged cTK_GAS_MolmasseUndZn uses the gas law with Z; every other
            // id goes through CoefficientsContainerCalc, whose second argument is concentration
            // when MAGIC_BIT is set in SpecBits and pressure otherwise.
            if (coeffContDensity.EquId == EEquation.cTK_GAS_MolmasseUndZn) // C20: Equation19
            {
                // Example of the gas-law branch: Coeffs[4] = 16, pressure 10, temperature 26.85
                // (300 K) and Z = 1 give 0.0120272219·16·10/300 ≈ 0.00641, which the final scaling
                // turns into 6.41.
                double z;

                // Gasdichte
                z = Calc_Z(descriptor, temperature, pressure, coeffContGasCompFactor);

                // Zaehler / Nenner
                dens = 0.0120272219 * coeffContDensity.Coeffs[4]
                    * pressure / ((273.15 + temperature) * z);
            }
            else
            {
                // All other Fluids: Flüssigkeitsdichte = Thermischer Fit(t);  kg/m^3
                dens = CoefficientsContainerCalc(temperature,
                    ((coeffContDensity.SpecBits & MAGIC_BIT) != 0) ? concentration : pressure,
                    coeffContDensity);
            }

            // Non-positive densities are clamped to 0.001 so the result stays positive, and such a
            // fluid reports 1.0 after scaling; a fit value of 0.998 becomes 998.
            if (dens <= 0.0)
            {
                dens = 0.001;
            }
            return (dens * 1000.0);
        }

        //--------------------------+
        // Function  CalculateFluidSoundSpeed
        // Calculates the soundspeed of a fluid
        //--------------------------+
        private static double CalculateFluidSoundSpeed(
            uint descriptor,
            double temperature,
            double pressure,
            double concentration,
            ICoefficientsContainer coeffContSoundSpeed)
        {
            double result;

            if (null == coeffContSoundSpeed)
            {
                throw new ArgumentNullException("coeffContSoundSpeed");
            }

            // The two fixed descriptors use their FluidDataLibrary tables and ignore the passed
            // container's coefficients, although the container must still be non-null; all other
            // descriptors evaluate the container with concentration or pressure as y.
            switch (descriptor)
            {
                // Natural gas
                case 10074:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_MethanGas_SoundSpeed);
                    break;
                // ERD-Gas
                case 10091:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_StandardErdGas_SoundSpeed);
                    break;
                default:
                    result = CoefficientsContainerCalc(temperature,
                        ((coeffContSoundSpeed.SpecBits & MAGIC_BIT) != 0) ? concentration : pressure,
                        coeffContSoundSpeed);
                    break;
            }

            // Results below 1 throw instead of being clamped, unlike density and viscosity; an
            // equation id that evaluates to 0.0 therefore fails here.
            if (result < 1.0)
            {
                throw new System.ApplicationException("Calculated soundspeed must not be smaller than 1 m/s");
            }

            return result;
        }

        //--------------------------+
        // Function  CalculateFluidKinViscosity
        // Calculates the Kinematic Viscosity of a fluid
        //--------------------------+
        private static double CalculateFluidKinViscosity(
            uint descriptor,
            double temperature,
            double pressure,
            double concentration,
            ICoefficientsContainer coeffContVisc)
        {
            double result;

            if (null == coeffContVisc)
            {
                throw new ArgumentNullException("coeffContVisc");
            }

            // Same descriptor dispatch as CalculateFluidSoundSpeed, using the viscosity tables for
            // the two special descriptors.
            switch (descriptor)
            {
                // Natural gas
                case 10074:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_MethanGas_Viskosity);
                    break;
                // ERD-Gas
                case 10091:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_StandardErdGas_Viskosity);
                    break;
                default:
                    result = CoefficientsContainerCalc(temperature,
                        ((coeffContVisc.SpecBits & MAGIC_BIT) != 0) ? concentration : pressure,
                        coeffContVisc);
                    break;
            }

            // Non-positive viscosities are replaced by 0.01 instead of throwing, so an equation id
            // that evaluates to 0.0 yields 0.01.
            if (result <= 0.0)
            {
                result = 0.01;
            }

            return result;
        }

        //--------------------------+
        // Function  CalculateFluidGasCompFactor
        // Calculates the Gas Compression Factor of a fluid
        //--------------------------+
        static double CalculateFluidGasCompFactor(
            uint descriptor,
            double temperature,
            double pressure,
            double normTemperature,
            double normPressure,
            ICoefficientsContainer coeffContGasCompFactor,
            ICoefficientsContainer coeffContDensity)
        {
            double kn;
            double k;

            if (null == coeffContGasCompFactor)
            {
                throw new ArgumentNullException("coeffContGasCompFactor");
            }

            if (null == coeffContDensity)
            {
                throw new ArgumentNullException("coeffContDensity");
            }

            // For a gas-law density fit the norm factor kn is taken from a copy of the density
            // container evaluated as cTK_DoubleArgSinus at norm conditions, with Coeffs[4]
            // zeroed so the term 1 + T*Coeffs[4] reduces to 1. The copy keeps the shared container
            // unmodified.
            if (coeffContDensity.EquId == EEquation.cTK_GAS_MolmasseUndZn)
            {
                double z;  // Hilfsgröße
                CoefficientsContainer coeffContTemp;

                // Only EquId and the zeroed Coeffs[4] differ from the source; SpecBits and the
                // range limits are copied unchanged.
                coeffContTemp = new CoefficientsContainer()
                {
                    EquId = EEquation.cTK_DoubleArgSinus,
                    SpecBits = coeffContDensity.SpecBits,
                    Xmax = coeffContDensity.Xmax,
                    Ymax = coeffContDensity.Ymax,
                    Xmin = coeffContDensity.Xmin,
                    Ymin = coeffContDensity.Ymin
                };

                // CopyTo needs the new container's Coeffs array to be at least as long as the
                // source array.
                coeffContDensity.Coeffs.CopyTo(coeffContTemp.Coeffs, 0);
                coeffContTemp.Coeffs[4] = 0.0;

                // Berechnung bei Normtemperatur und Normdruck
                z = CoefficientsContainerCalc(
                    normTemperature,
                    normPressure,
                    coeffContTemp);

                // Normdichte
                kn = z;
            }
            else
            {
                // Non-gas-law density fits leave Z unnormalised; otherwise, for example, kn =
                // 0.998 at norm conditions and Z = 0.898 at the working state give k = 0.898/0.998
                // ≈ 0.8998.
                kn = 1.0;
            }

            {
                double z = Calc_Z(descriptor, temperature, pressure, coeffContGasCompFactor);

                k = z / kn;
                // Zero or negative ratios fall back to 1.0, e.g. Z = -1.0 from a missing special
                // table with kn = 1.0.
                if (k <= 0.0)
                {
                    k = 1.0;
                }
            }
            return k;
        }

        //--------------------------+
        // Function  CalculateFluidDamping
        // Calculates the Damping of a fluid; Calculation not linear, only single coefficient
        //--------------------------+
        static double CalculateFluidDamping(double temperature, double pressure, ICoefficientsContainer coeffContDamping)
        {
            double dampValue;

            if (null == coeffContDamping)
            {
                throw new ArgumentNullException("coeffContDamping");
            }

            // Pressure is passed as y regardless of MAGIC_BIT, which matches
            // DampingCalculationNeeds never reporting a concentration need.
            dampValue = CoefficientsContainerCalc(temperature, pressure, coeffContDamping);
            return dampValue;
        }

        //--------------------------+
        // Function  CoefficientsContainerCalc
        // Calculate formula defined in coeff container.
        //--------------------------+

        const double Ln10 = 2.302585092994046;   /* ln(10) */

        /// <summary>
        /// Dispatches on cont.EquId; callers pass temperature in °C as x, except CalcSpecial15,
        /// which passes pressure, and y is pressure, concentration or a fixed value depending on
        /// the caller. Several cases raise x to a floor taken from a coefficient before evaluating,
        /// recognised but unsupported ids give 0.0, and a null container gives -1.0.
        /// </summary>
        private static double CoefficientsContainerCalc(double x, double y, ICoefficientsContainer cont)
        {
            double retVal;
            double Temp, T2;

            if (null == cont)
            {
                return -1.0;
            }

            switch (cont.EquId)
            {
                // Degree-8 polynomial in x over Coeffs[0..8] with y unused; powers are built from
                // x² and x⁴ to save multiplications. E.g. Coeffs = {1, 2, 0, …} with x = 3 gives
                // 7.
                case EEquation.cTK_Polynom:
                    T2 = x * x;
                    Temp = T2 * T2;
                    retVal = cont.Coeffs[0]
                       + x * cont.Coeffs[1]
                       + T2 * cont.Coeffs[2]
                       + T2 * x * cont.Coeffs[3]
                       + Temp * cont.Coeffs[4]
                       + Temp * x * cont.Coeffs[5]
                       + Temp * T2 * cont.Coeffs[6]
                       + Temp * T2 * x * cont.Coeffs[7]
                       + Temp * Temp * cont.Coeffs[8];
                    break;
                // x is raised to Coeffs[3] when at or below it; the result is
                // Coeffs[0]·e^(Coeffs[1]/(x + Coeffs[2])), so Coeffs[1] = 0 gives Coeffs[0] for
                // any x.
                case EEquation.cTK_HilpertArennius:
                    if (x <= cont.Coeffs[3])
                    {
                        x = cont.Coeffs[3];
                    }
                    retVal = cont.Coeffs[0] * Math.Exp(cont.Coeffs[1] / (x + cont.Coeffs[2]));
                    break;
                // Evaluated only above Coeffs[3] and 0.0 otherwise; when Coeffs[3] is not negative
                // this also keeps x positive inside Math.Log(Coeffs[1]/x).
                case EEquation.cTK_Clausius: // result bar
                    if (x > cont.Coeffs[3])
                    {
                        retVal = cont.Coeffs[0] / (8.3080534388091917E-3 * (Math.Log(cont.Coeffs[1] / x)) + cont.Coeffs[2]) - 273.15;
                    }
                    else
                    {
                        retVal = 0.0;
                    }
                    break;
                // Second argument y scales the whole result through Coeffs[1] and, through
                // Coeffs[4], the denominator of the linear x term.
                case EEquation.cTK_DoubleArgVeloc:
                    retVal = cont.Coeffs[0] * (1.0 + cont.Coeffs[1] * y) * (1.0 + cont.Coeffs[2] * x / (1.0 + cont.Coeffs[4] * y) + cont.Coeffs[3] * x * x);
                    break;
                // x is floored at Coeffs[4]; y enters only squared and only through Coeffs[2], so
                // Coeffs[2] = 0 removes y, which NeedsTwoParameters relies on.
                case EEquation.cTK_DoubleArgVisk:
                    if (x < cont.Coeffs[4])
                    {
                        x = cont.Coeffs[4];
                    }
                    retVal = cont.Coeffs[0] * Math.Exp(cont.Coeffs[1] * x) * (1.0 + (y * y) * (cont.Coeffs[2] / (1.0 + cont.Coeffs[3] * x)));
                    break;
                // Linear term in x times a quadratic in y; e.g. Coeffs = {1000, 0, 0.001, 0} with
                // y = 10 gives 1000·1·1.01 = 1010.
                case EEquation.cTK_DoubleArgDicht:
                    retVal = cont.Coeffs[0] * (1.0 + cont.Coeffs[1] * x) * (1.0 + cont.Coeffs[2] * y + cont.Coeffs[3] * (y * y));
                    break;
                // Reciprocal of a cubic in x, with x floored at Coeffs[4]; double.Epsilon is the
                // smallest positive double, so only an exactly zero cubic returns 1.0. E.g. Coeffs
                // = {0.5, 0, 0, 0} gives 2.
                case EEquation.cTK_ReziPoly:
                    if (x <= cont.Coeffs[4])
                    {
                        x = cont.Coeffs[4];
                    }

                    T2 = x * x;
                    Temp = cont.Coeffs[0] + x * cont.Coeffs[1] + T2 * cont.Coeffs[2] + T2 * x * cont.Coeffs[3];

                    if (Math.Abs(Temp) < double.Epsilon)
                    {
                        retVal = 1.0;
                    }
                    else
                    {
                        retVal = 1.0 / Temp;
                    }
                    break;
                // Bilinear in x and y plus an x²·y term; with Coeffs[2..4] at zero it reduces to a
                // line in x.
                case EEquation.cTK_IvosDoppel:
                    retVal = cont.Coeffs[0]
                       + x * cont.Coeffs[1]
                       + y * cont.Coeffs[2]
                       + x * y * cont.Coeffs[3]
                       + x * x * y * cont.Coeffs[4];
                    break;
                // Computes 10^(Coeffs[0] − Coeffs[1]/(T_K + Coeffs[2])), with exp(v·Ln10) giving
                // 10^v; e.g. Coeffs = {2, 0, 0} gives 100, and a zero denominator gives 0.0.
                case EEquation.cTK_AntonieVapor:     // Equation13
                    {
                        double kintemp;

                        Temp = 273.15 + x;  // temparatur in kelvin
                        kintemp = Temp + cont.Coeffs[2];
                        if (Math.Abs(kintemp) > double.Epsilon)
                        { // Equation
                            kintemp = cont.Coeffs[0] - cont.Coeffs[1] / kintemp;
                            retVal = Math.Exp(kintemp * Ln10);
                        }
                        else
                        {
                            retVal = 0.0;
                        }
                    }
                    break;
                // x is converted to Kelvin before the zero test, so only −273.15 °C or y = 0 give
                // 0.0; both appear as divisors in the formula.
                case EEquation.cTK_IvosZweiterStreich: // T, H
                    {
                        x = 273.15 + x;
                        if ((Math.Abs(x) < double.Epsilon) || (Math.Abs(y) < double.Epsilon))
                        {
                            retVal = 0.0;
                        }
                        else
                        {
                            retVal = cont.Coeffs[0] + x * cont.Coeffs[1] + y * cont.Coeffs[2] + y * cont.Coeffs[3] / x + cont.Coeffs[4] / y;
                        }
                    }
                    break;
                // x is floored at Coeffs[4] in °C before the Kelvin conversion; the result is
                // 10^(10^(C0 + C1·log10 T_K)) − C2, so C0 = C1 = 0 and C2 = 1 give 9.
                case EEquation.cTK_AstmDoppelLog: // Zustandsfkt. Redlich-Kwo.	// X=T
                    {
                        if (x <= cont.Coeffs[4])
                        {
                            x = cont.Coeffs[4];
                        }

                        x = 273.15 + x;     // temparatur in kelvin

                        if (x <= 0.0)
                        {
                            retVal = 0.0;
                        }
                        else
                        {
                            retVal = Math.Pow(
                                10.0,
                                         Math.Pow(10.0,
                                            cont.Coeffs[0] + cont.Coeffs[1]
                                                * Math.Log10(x)))
                                     - cont.Coeffs[2];
                        }
                    }
                    break;
                // Plane in x and y; NeedsTwoParameters treats y as unused when Coeffs[2] is zero.
                case EEquation.cTK_cMitTundP_3Koeffs:     // Equation16:
                    retVal = cont.Coeffs[0] + x * cont.Coeffs[1] + y * cont.Coeffs[2];
                    break;
                // With Coeffs[4] = 0, as in the norm-condition copy built in
                // CalculateFluidGasCompFactor, the trailing term is exactly 1.
                case EEquation.cTK_DoubleArgSinus: // C20: Equation18
                    {
                        // Berechnung der aktuellen VC-Berechnung, die ja abhängig von T=Temperatur
                        // und u=Mach-Zahl ist
                        // x gleich T in °C,  y gleich u in m/s
                        double temp_K;

                        temp_K = 273.15 + x;
                        retVal = (Math.Sin(y * (cont.Coeffs[0] + temp_K * cont.Coeffs[1]))
                                 * (cont.Coeffs[2] + temp_K * cont.Coeffs[3])
                                 + (1.0 + temp_K * cont.Coeffs[4]));
                    }
                    break;
                // A sine of a term linear in y, scaled by a linear function of T_K, plus a second
                // linear function of T_K.
                case EEquation.cTK_TripleS:    // C20: Equation20
                    {
                        double temp_K;

                        // T in K:
                        temp_K = 273.15 + x;

                        retVal = Math.Sin(196.79 - y * cont.Coeffs[0])
                                   * (cont.Coeffs[1] + cont.Coeffs[2] * temp_K)
                                   + cont.Coeffs[3] * temp_K + cont.Coeffs[4];
                    }
                    break;
                // Result is (C0 + C1·T_K)·y^(C2 + C3·T_K + C4·T_K²), with the optional floors
                // below; e.g. Coeffs = {2, 0, 1, 0, 0, 0, 0} and y = 3 give 6.
                case EEquation.cTK_ViskForGas: // C20: Equation21
                    {
                        double Z;
                        double Zaehler, Nenner;

                        // T in K:
                        x = 273.15 + x;

                        // Kappung einführen, falls Parameter es anfordern
                        if (cont.Coeffs[5] > 0.0)
                        {
                            x = Math.Max(x, cont.Coeffs[5]);
                        }

                        if (cont.Coeffs[6] > 0.0)
                        {
                            y = Math.Max(y, cont.Coeffs[6]);
                        }

                        // Zaehler
                        Zaehler = cont.Coeffs[0] + cont.Coeffs[1] * x;

                        // Nenner
                        Nenner = Math.Pow(y, cont.Coeffs[2] + cont.Coeffs[3] * x + cont.Coeffs[4] * x * x);

                        // Kin Viskositäten
                        Z = (Zaehler * Nenner);
                        retVal = Z;
                    }
                    break;
                // Constant result, independent of x and y.
                case EEquation.cTK_HpIonlyCaliFactor: // C20: Equation24
                    {
                        retVal = cont.Coeffs[0];
                    }
                    break;
                // Cubic in the offset d = x − Coeffs[0] with no quadratic term: C1 + C2·d + C3·d³.
                case EEquation.cTK_Keil2SurfaceTemp:
                    T2 = x - cont.Coeffs[0];
                    retVal = cont.Coeffs[1]
                       + cont.Coeffs[2] * T2
                       + cont.Coeffs[3] * T2 * T2 * T2;
                    break;
                // Linear map (x − C1)/C2 + C0 plus a cubic correction in d = x − C0; a zero
                // Coeffs[2] gives an infinite or NaN result.
                case EEquation.cTK_Surface2KeilTemp:

                    T2 = x - cont.Coeffs[0];
                    retVal = (x - cont.Coeffs[1]) / cont.Coeffs[2]
                       + cont.Coeffs[0]
                       + cont.Coeffs[4] * T2 * T2 * T2;
                    break;
                // These ids are recognised and give 0.0 without a log entry, unlike the default
                // branch; a density fit with cTK_GAS_MolmasseUndZn is handled in
                // CalculateFluidDensity and does not reach here.
                case EEquation.cTK_HpiSoundSpeed3pT:
                case EEquation.cTK_DoubleArgs:
                case EEquation.cTK_Invalid:
                case EEquation.cTK_GAS_MolmasseUndZn:
                case EEquation.cTK_MitzMenHilRich:
                case EEquation.cTK_HpiSoundSpeed:
                case EEquation.cTK_HpiDichte:
                    retVal = 0.0;
                    break;

                // Full quadratic in T_K and y including the cross terms up to T_K²·y².
                case EEquation.cTK_DoubleArgPoly:
                    {
                        double temp_K;

                        // T in K:
                        temp_K = 273.15 + x;

                        retVal = cont.Coeffs[0]
                           + cont.Coeffs[1] * temp_K
                           + cont.Coeffs[2] * y
                           + cont.Coeffs[3] * temp_K * temp_K
                           + cont.Coeffs[4] * y * y
                           + cont.Coeffs[5] * temp_K * y
                           + cont.Coeffs[6] * temp_K * temp_K * y
                           + cont.Coeffs[7] * temp_K * y * y
                           + cont.Coeffs[8] * temp_K * temp_K * y * y;
                    }
                    break;

                // Computes v = C0 + C1·log10 T_K + C2·y + C3·y·log10 T_K, then 10^(10^v) − C4
                // through two exponentiations with Ln10; all coefficients zero gives 10^1 = 10.
                case EEquation.cTK_eASTMDLog:
                    // Viskositätsberechnung
                    {
                        double vogel;

                        Temp = 273.15 + x;

                        vogel = Math.Log10(Temp);
                        retVal = cont.Coeffs[0] + cont.Coeffs[1] * vogel + cont.Coeffs[2] * y + cont.Coeffs[3] * y * vogel;
                        retVal = Math.Exp(retVal * Ln10);
                        retVal = Math.Exp(retVal * Ln10) - cont.Coeffs[4];
                    }
                    break;
                // Unknown ids give 0 after an error log; the sound-speed calculator then throws on
                // it, while density and viscosity clamp it.
                default:
                    retVal = 0; // ERROR: Undefined container
                    s_Log.LogError(string.Format("Unknown equation id {0}", cont.EquId));
                    break;
            }

            return retVal;
        }

        //--------------------------+
        // Function  Poly3Calc
        // Calculate a simple polynomial of 3rd degree; No exponent calculation, since calculation time critical.
        //--------------------------+
        static double Poly3Calc(double x, double coeff0, double coeff1, double coeff2)
        {
            // Used only by CalcSpecial15 to reduce each row of a special table to one coefficient
            // at the current Kelvin temperature; e.g. x = 300 with {1, 0.01, 0} gives 4.
            return coeff0 + x * coeff1 + x * x * coeff2;
        }

        //--------------------------+
        // Function  CalcSpecial15
        // Calculates a Special Container Equation of Methanerd or ERD-Norm
        //--------------------------+
        private static double CalcSpecial15(double temperature, double pressure,
            CoefficientsContainerSpecial15 coeffContSpecial15)
        {
            // Two stages: each of the five table rows becomes a coefficient quadratic in T_K, and
            // those coefficients then form a polynomial in pressure.
            uint i;
            double result;
            ICoefficientsContainer cont;

            // A missing table returns -1.0, which CalculateFluidSoundSpeed rejects as below 1 and
            // CalculateFluidKinViscosity replaces with 0.01.
            if (null == coeffContSpecial15)
            {
                return -1.0;
            }

            // Calculation never needs pressure as x-parameter
            // Therefore x = temperature
            temperature = 273.15 + temperature;

            // create a temporary container, which has to calculate the resulting coefficients
            // at the fluid temperature
            cont = new CoefficientsContainer()
            {
                EquId = EEquation.cTK_Polynom
            };

            // Coeffs[0..4] receive the per-temperature values and weight pressure to the powers 0
            // through 4 in the cTK_Polynom evaluation that follows.
            for (i = 0; i < 5; i++)
            {
                cont.Coeffs[i] =
                    Poly3Calc(temperature, coeffContSpecial15.Coeffs[i, 0],
                        coeffContSpecial15.Coeffs[i, 1],
                        coeffContSpecial15.Coeffs[i, 2]);
            }

            // now calculate the result with the per temperature calculated coefficients
            result = CoefficientsContainerCalc(pressure, 0.0, cont);

            // Equation 9
            if ((coeffContSpecial15.EquId == EEquation.cTK_ReziPoly) &&
                (Math.Abs(result) > double.Epsilon))
            {
                // For tables tagged cTK_ReziPoly the polynomial gives the reciprocal of the
                // property; a zero result is returned as is rather than inverted.
                result = 1.0 / result;
            }

            return result;
        }

        //--------------------------+
        // Function  Calc_Z
        // Calculates the Gas Compression Factor Z(t, p_abs)
        //--------------------------+
        private static double Calc_Z(
            uint descriptor,
            double temperature,
            double pressure,
            ICoefficientsContainer coeffContGasCompFactor)
        {
            // The null check runs before the descriptor switch, so a null container yields -1.0
            // even for the two special descriptors, whose tables do not use it.
            double result;

            if (null == coeffContGasCompFactor)
            {
                return -1.0;
            }

            switch (descriptor)
            {
                // Natural gas
                case 10074:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_MethanGas_GasCompFactor_Z);
                    break;
                // ERD-Gas
                case 10091:
                    result = CalcSpecial15(temperature, pressure, FluidDataLibrary.FluidSpecial_StandardErdGas_GasCompFactor_Z);
                    break;
                default:
                    // Generic gas factors always receive pressure as y, never concentration.
                    result = CoefficientsContainerCalc(temperature, pressure, coeffContGasCompFactor);
                    break;
            }
            return result;
        }

        //--------------------------+
        // Function  IsFluidPressureDependent
        // Can we calculate the fluid properties without user set absolute pressure?
        //--------------------------+
        private static bool IsFluidPressureDependent(
            IDescriptorAndHash descriptorAndHash,
            IFluidProperties fluidProperties)
        {
            // CalculationNeeds computes both flags and only the pressure flag is kept;
            // IsFluidConcentrationDependent keeps the other one.
            bool needsPressure;
            bool needsConcentration;

            CalculationNeeds(descriptorAndHash, fluidProperties, out needsPressure, out needsConcentration);
            return needsPressure;
        }

        //--------------------------+
        // Function  IsFluidConcentrationDependent
        // Can we calculate the fluid properties without user set Concentration?
        //--------------------------+
        private static bool IsFluidConcentrationDependent(
            IDescriptorAndHash descriptorAndHash,
            IFluidProperties fluidProperties)
        {
            bool needsPressure;
            bool needsConcentration;

            CalculationNeeds(descriptorAndHash, fluidProperties, out needsPressure, out needsConcentration);
            return needsConcentration;
        }

        /// <summary>
        /// The special descriptors evaluate polynomials in pressure, so they need pressure and
        /// never concentration; other fluids need whichever input MAGIC_BIT routes into y, and only
        /// when the equation reads y.
        /// </summary>
        private static void SoundSpeedAndKinViscosityCalculationNeeds(
            uint descriptor,
            ICoefficientsContainer container,
            out bool needsPressure,
            out bool needsConcentration)
        {
            switch (descriptor)
            {
                // Natural gas
                case 10074:
                // ERD-Gas
                case 10091:
                    needsPressure = true;
                    needsConcentration = false;
                    break;
                default:
                    // E.g. SpecBits = 1 with a cTK_DoubleArgDicht fit gives needsConcentration
                    // true and needsPressure false; SpecBits = 0 gives the reverse, and a
                    // cTK_Polynom fit needs neither.
                    needsPressure = !MagicBitSet(container) && NeedsTwoParameters(container);
                    needsConcentration = MagicBitSet(container) && NeedsTwoParameters(container);
                    break;
            }
        }

        /// <summary>
        /// Each output flag is the OR over the sound-speed, viscosity, density, gas-factor and
        /// damping needs, mirroring the containers GetFallbackValuesForFluid evaluates.
        /// </summary>
        private static void CalculationNeeds(
            IDescriptorAndHash descriptorAndHash,
            IFluidProperties properties,
            out bool needsPressure,
            out bool needsConcentration)
        {
            bool soundSpeedNeedsPressure;
            bool soundSpeedNeedsConcentration;
            SoundSpeedAndKinViscosityCalculationNeeds(descriptorAndHash.Descriptor, properties.SoundSpeed, out soundSpeedNeedsPressure, out soundSpeedNeedsConcentration);

            bool kinViscosityNeedsPressure;
            bool kinViscosityNeedsConcentration;
            SoundSpeedAndKinViscosityCalculationNeeds(descriptorAndHash.Descriptor, properties.Viscosity, out kinViscosityNeedsPressure, out kinViscosityNeedsConcentration);

            bool densityNeedsPressure;
            bool densityNeedsConcentration;
            DensityCalculationNeeds(properties.Density, out densityNeedsPressure, out densityNeedsConcentration);

            bool gasCompNeedsPressure;
            bool gasCompNeedsConcentration;
            GasCompCalculationNeeds(descriptorAndHash.Descriptor, properties.GasCompFactor, out gasCompNeedsPressure, out gasCompNeedsConcentration);

            bool dampingNeedsPressure;
            bool dampingNeedsConcentration;
            DampingCalculationNeeds(properties.DampLong, out dampingNeedsPressure, out dampingNeedsConcentration);

            // The form a || b || c || d ? true : e is equivalent to a || b || c || d || e, so
            // damping contributes through its own flag.
            needsPressure = soundSpeedNeedsPressure || kinViscosityNeedsPressure || densityNeedsPressure || gasCompNeedsPressure
                            ? true : dampingNeedsPressure;

            needsConcentration = soundSpeedNeedsConcentration || kinViscosityNeedsConcentration || densityNeedsConcentration || gasCompNeedsConcentration
                            ? true : dampingNeedsConcentration;
        }

        /// <summary>
        /// Expects a non-null container; a gas-law density always needs pressure because its
        /// formula multiplies by p and evaluates Z at it.
        /// </summary>
        private static void DensityCalculationNeeds(
            ICoefficientsContainer densityContainer,
            out bool needsPressure,
            out bool needsConcentration)
        {
            if (densityContainer.EquId == EEquation.cTK_GAS_MolmasseUndZn)
            {
                needsPressure = true;
                needsConcentration = false;
                return;
            }
            needsPressure = !MagicBitSet(densityContainer) && NeedsTwoParameters(densityContainer);
            needsConcentration = MagicBitSet(densityContainer) && NeedsTwoParameters(densityContainer);
        }

        /// <summary>
        /// A null gas-factor container reports no pressure need for ordinary descriptors, while the
        /// special descriptors need pressure regardless; concentration is never needed because
        /// Calc_Z passes pressure.
        /// </summary>
        private static void GasCompCalculationNeeds(
            uint descriptor,
            ICoefficientsContainer gasCompContainer,
            out bool needsPressure,
            out bool needsConcentration)
        {
            needsConcentration = false;
            switch (descriptor)
            {
                // Natural gas
                case 10074:
                // ERD-Gas
                case 10091:
                    needsPressure = true;
                    return;
                default:
                    needsPressure = null != gasCompContainer && NeedsTwoParameters(gasCompContainer);
                    break;
            }
        }

        /// <summary>
        /// Mirrors CalculateFluidDamping, which passes pressure as y; expects a non-null container.
        /// </summary>
        private static void DampingCalculationNeeds(
            ICoefficientsContainer dampingContainer,
            out bool needsPressure,
            out bool needsConcentration)
        {
            needsConcentration = false;
            needsPressure = NeedsTwoParameters(dampingContainer);
        }

        /// <summary>
        /// Tests only the lowest bit of SpecBits, so SpecBits = 3 counts as set and 2 does not.
        /// </summary>
        private static bool MagicBitSet(ICoefficientsContainer container)
        {
            return !((container.SpecBits & MAGIC_BIT) == 0);
        }

        /// <summary>
        /// True when the container's formula uses its y input. Some equations always do;
        /// ExpAsympDekay and LinearInXY_1 do so only when their y coefficient Coeffs[2] is non-zero.
        /// </summary>
        private static bool NeedsTwoParameters(ICoefficientsContainer container)
        {
            // double.Epsilon is the smallest positive double, so this is true only for an exact
            // zero; 1e-300 still counts as non-zero.
            bool coeff2IsZero = Math.Abs(container.Coeffs[2]) < double.Epsilon;

            // Certain container needs always 2 parameters
            // Thus no checking of any values
            if (container.EquId == EEquation.cTK_DoubleArgVeloc
                || container.EquId == EEquation.cTK_DoubleArgDicht
                || container.EquId == EEquation.cTK_IvosDoppel
                || container.EquId == EEquation.cTK_IvosZweiterStreich
                || container.EquId == EEquation.cTK_DoubleArgSinus
                || container.EquId == EEquation.cTK_TripleS
                || container.EquId == EEquation.cTK_ViskForGas
                || container.EquId == EEquation.cTK_DoubleArgPoly
                || container.EquId == EEquation.cTK_eASTMDLog)
            {
                // Each listed id has a CoefficientsContainerCalc case that reads y in every
                // evaluation; a new equation that reads y needs an entry here too, or
                // NeedsPressure and NeedsConcentration report too little.
                return true;
            }

            // Certain container only need 2 parameters, if the coefficients for the second parameter are not 0.0
            if ((container.EquId == EEquation.cTK_DoubleArgVisk) && !coeff2IsZero)
            {
                // In cTK_DoubleArgVisk, y enters only through Coeffs[2]·y², so a zero Coeffs[2]
                // leaves the result independent of y.
                return true;
            }
            if (container.EquId == EEquation.cTK_cMitTundP_3Koeffs && !coeff2IsZero)
            {
                // In cTK_cMitTundP_3Koeffs, y is multiplied only by Coeffs[2].
                return true;
            }
            // All other ids, including cTK_Polynom and the ids that evaluate to 0.0, are treated
            // as reading x alone.
            return false;
        }

        #region private fields
        /// <summary>
        /// Created with the instance and shared by every lookup it makes; the constructor may
        /// attach user lists to these libraries.
        /// </summary>
        private readonly LibrariesFluid m_LibrariesFluid = new LibrariesFluid();
        private readonly LibrariesMaterial m_LibrariesMaterial = new LibrariesMaterial();
        /// <summary>
        /// Decodes a serial number into parts when TransducerModel.FindByCode does not recognise
        /// it.
        /// </summary>
        private readonly Contracts.MediaLibraries.ITransducerModelBuilder m_TransducerModelBuilder = new TransducerModel.TransducerModelBuilder();
        #endregion private fields

        /// <summary>
        /// Bit in SpecBits that routes concentration instead of pressure into y for density,
        /// sound-speed and viscosity fits.
        /// </summary>
        private const uint MAGIC_BIT = 1;
        private const uint KNZ_DEFAULT_VALUE = 0;

        /// <summary>
        /// Trace source used only for the unknown-equation error in CoefficientsContainerCalc.
        /// </summary>
        static readonly Source s_Log = new Source("FallbackValuesCalculation");
    }
}
