/*
 * Presents a selected fluid behind one interface, either as a user-defined other fluid or as a
 * media-library fluid. Each constructor sets exactly one of OtherFluid and m_LibraryFluid and
 * leaves the other null. IsOtherFluid, which is true when OtherFluid is set, steers every property
 * and the fallback calculation. For a library fluid, CalculateFallbackValues reads the working
 * point, picks norm conditions from the measure and hands everything to the calculation engine.
 */
using System;

using GardeVik.Tools.TraceLog;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.MediaLibraries;

namespace LordeNo.Logic
{
    internal class LogicSelectableFluid : ILogicSelectableFluid
    {
        /// <summary>
        /// Set only by the library constructor, and null when an other fluid was given.
        /// </summary>
        private readonly ILibraryFluid m_LibraryFluid;
        private readonly ILogicMeasurementAndFluid m_MeasurementAndFluid;
        private readonly IFallbackValuesCalculation m_CalcEngine;
        private readonly ILogicMeasure m_LogicMeasure;
        /// <summary>
        /// A log source shared by all instances, used to report failed fallback calculations.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.LogicSelectableFluid");

        public LogicSelectableFluid(
            ILogicOtherFluid otherFluid,
            ILogicMeasurementAndFluid measurementAndFluid,
            IFallbackValuesCalculation calcEngine,
            ILogicMeasure logicMeasure)
        {
            OtherFluid = otherFluid;
            m_LibraryFluid = null;
            m_MeasurementAndFluid = measurementAndFluid;
            m_CalcEngine = calcEngine;
            m_LogicMeasure = logicMeasure;
        }

        public LogicSelectableFluid(
            ILibraryFluid libraryFluid,
            ILogicMeasurementAndFluid measurementAndFluid,
            IFallbackValuesCalculation calcEngine,
            ILogicMeasure logicMeasure)
        {
            OtherFluid = null;
            m_LibraryFluid = libraryFluid;
            m_MeasurementAndFluid = measurementAndFluid;
            m_CalcEngine = calcEngine;
            m_LogicMeasure = logicMeasure;
        }

        public ILogicOtherFluid OtherFluid { get; private set; }

        public IFluidFallbackValues CalculateFallbackValues()
        {
            if (IsOtherFluid)
            {
                // Other fluids carry their values directly, so they are copied from each value's
                // Value without any working point or calculation engine.
                var values = new FluidFallbackValues
                                 {
                                     SoundSpeedMin = OtherFluid.SoundSpeedMin.Value,
                                     SoundSpeedMax = OtherFluid.SoundSpeedMax.Value,
                                     KinematicViscosity = OtherFluid.Viscocity.Value,
                                     Density = OtherFluid.Density.Value,
                                     GasCompressionFactor = OtherFluid.GasCompressionFactor.Value,
                                     Damping = OtherFluid.Damping.Value
                                 };
                return values;
            }
            try
            {
                ILogicWorkingPoint workingPoint = m_MeasurementAndFluid.WorkingPoint;

                // Defaults used when the library fluid is neither gas nor HPI and the working
                // point has no analytics value.
                double normPressure = 1.0;
                double normTemp = 20.0;
                // The order of checks sets the priority. A gas fluid uses gas norm conditions even
                // if its working point has an analytics value, and HPI conditions apply only to
                // fluids that are not gas.
                if (IsGas)
                {
                    normPressure = m_LogicMeasure.GasNormConditions.NormPressure.ValueInDefaultUnit;
                    normTemp = m_LogicMeasure.GasNormConditions.NormTemperature.ValueInDefaultUnit;
                }
                else if (IsHpi || IsHpiAllFluids)
                {
                    normPressure = m_LogicMeasure.HpiNormConditions.NormPressure.ValueInDefaultUnit;
                    normTemp = m_LogicMeasure.HpiNormConditions.NormTemperature.ValueInDefaultUnit;
                }
                else if (workingPoint.WorkingPointAnalyticsValue != null)
                {
                    normPressure = m_LogicMeasure.AnalyticNormConditions.NormPressure.ValueInDefaultUnit;
                    normTemp = m_LogicMeasure.AnalyticNormConditions.NormTemperature.ValueInDefaultUnit;
                }

                // A missing analytics value is passed to the engine as 0.0.
                var analytValue = (workingPoint.WorkingPointAnalyticsValue == null) ? 0.0 : workingPoint.WorkingPointAnalyticsValue.ValueInDefaultUnit;

                // Arguments go in this order: temperature before pressure, and normTemp before
                // normPressure, which is not the order in which the locals are declared.
                var values2 = m_CalcEngine.GetFallbackValuesForFluid(
                    m_LibraryFluid, workingPoint.Temperature.ValueInDefaultUnit, workingPoint.Pressure.ValueInDefaultUnit, analytValue, normTemp, normPressure);

                return values2;
            }
            catch (Exception e)
            {
                // Any exception raised while reading the working point or the norm conditions, or
                // during the calculation, is logged and reaches the caller as a null result rather
                // than being rethrown.
                s_Log.LogError(string.Format("GetFallbackValues - GetFallbackValuesForFluid failed with exception {0}", e));
                return null;
            }
        }

        public bool HasGasComprCoef
        {
            get
            {
                // A library fluid that does not implement IFluidProperties, or a missing library
                // fluid, reports no gas compression coefficient.
                var fluid = m_LibraryFluid as IFluidProperties;
                if (fluid == null)
                {
                    return false;
                }
                // True only when the gas compression factor has an equation other than
                // cTK_Invalid.
                return fluid.GasCompFactor.EquId != EEquation.cTK_Invalid;
            }
        }

        /// <summary>
        /// Each flag is false for an other fluid without touching m_LibraryFluid; otherwise it
        /// comes from the library fluid.
        /// </summary>
        public bool IsGas { get { return !IsOtherFluid && m_LibraryFluid.IsGas; } }
        public bool IsHpi { get { return !IsOtherFluid && m_LibraryFluid.IsHpi; } }
        public bool IsHpiAllFluids { get { return !IsOtherFluid && m_LibraryFluid.IsHpiAllFluids; } }
        public bool IsNaturalGas { get { return !IsOtherFluid && m_LibraryFluid.IsNaturalGas; } }
        public bool HasSteamCoeffs { get { return !IsOtherFluid && m_LibraryFluid.HasSteamCoeffs; } }
        public bool HasThermalCoeffs { get { return !IsOtherFluid && m_LibraryFluid.HasThermalCoeffs; } }
        public EMediumType Type { get { return EMediumType.Fluid; } }
        /// <summary>
        /// Category and descriptor come from whichever source the constructor was given.
        /// </summary>
        public EMediumCategory Category { get { return IsOtherFluid ? OtherFluid.Category : m_LibraryFluid.Category; } }
        public IDescriptorAndHash DescriptorAndHash { get { return IsOtherFluid ? OtherFluid.DescriptorAndHash : m_LibraryFluid.DescriptorAndHash; } }

        internal UserFluid UserFluid
        {
            get
            {
                // Null for an other fluid and for library fluids outside the User category.
                // Because of the as-cast, it is also null for User-category fluids that are not
                // UserFluid objects.
                if (m_LibraryFluid == null || EMediumCategory.User != m_LibraryFluid.Category)
                {
                    return null;
                }
                return m_LibraryFluid as UserFluid;
            }
        }

        internal string UserFluidName
        {
            get
            {
                // Every case without a user fluid name yields an empty string rather than null.
                if (m_LibraryFluid == null)
                {
                    return string.Empty;
                }
                if (EMediumCategory.User == m_LibraryFluid.Category)
                {
                    var userFluid = m_LibraryFluid as UserFluid;
                    if (userFluid != null)
                    {
                        return userFluid.Name;
                    }
                }
                return string.Empty;
            }
        }

        private bool IsOtherFluid
        {
            get { return OtherFluid != null; }
        }
    }
}
