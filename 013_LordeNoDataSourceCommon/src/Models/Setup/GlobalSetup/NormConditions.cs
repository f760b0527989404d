/*
 * Exposes a norm temperature and pressure record as two qualified properties whose getters and
 * setters act on the stored record through ModelBase.SetValue. The chosen NormConditionType only
 * selects which default each property gets; range and unit are the same for every type. The two
 * static helpers map the type to its default container, and the constructor calls them while
 * building the properties.
 */
using System;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common.Models.Setup.GlobalSetup
{
    internal class NormConditions : ModelBase, INormConditions
    {
        #region private members

        /// <summary>
        /// Chooses only the default set: Gas, Hpi or Analytics.
        /// </summary>
        internal enum NormConditionType { Gas, Hpi, Analytics }

        private readonly StdNormConditions m_NormConditions;

        #endregion

        #region private static methods

        /// <summary>
        /// Any value outside the three members, such as (NormConditionType)5, throws
        /// ArgumentOutOfRangeException; the constructor calls this while building Temperature, so
        /// such a type fails construction before either property is assigned.
        /// </summary>
        private static IDefaultContainer<double> GetTemperatureDefaultContainer(NormConditionType type)
        {
            switch (type)
            {
                case NormConditionType.Gas:
                    return ArmFluxusDefaults.Values.NormTemperatureGas.AsDouble;
                case NormConditionType.Hpi:
                    return ArmFluxusDefaults.Values.NormTemperatureHPI.AsDouble;
                case NormConditionType.Analytics:
                    return ArmFluxusDefaults.Values.NormTemperatureAna.AsDouble;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        /// <summary>
        /// Covers the same three members as the temperature helper, so a type that passes that one
        /// also passes here.
        /// </summary>
        private static IDefaultContainer<double> GetPressureDefaultContainer(NormConditionType type)
        {
            switch (type)
            {
                case NormConditionType.Gas:
                    return ArmFluxusDefaults.Values.NormPressureGas.AsDouble;
                case NormConditionType.Hpi:
                    return ArmFluxusDefaults.Values.NormPressureHPI.AsDouble;
                case NormConditionType.Analytics:
                    return ArmFluxusDefaults.Values.NormPressureAna.AsDouble;
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        #endregion

        #region ctor

        public NormConditions(StdNormConditions normConditions,
                              NormConditionType type,
                              DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // The lambdas read m_NormConditions when called, so changes written through the
            // properties land in the caller's record.
            m_NormConditions = normConditions;

            // Range and unit are shared by all types; for Gas the default comes from
            // NormTemperatureGas, for Hpi from NormTemperatureHPI.
            Temperature = new QualifiedFluxusProperty<double>("Temperature",
                                                              (v) => { SetValue(ref m_NormConditions.NormTemperature, v); },
                                                              () => { return m_NormConditions.NormTemperature; },
                                                              ArmFluxusDefaults.MinMax.NormTemperature.AsDouble,
                                                              Units.Temperature.Celsius2Prec,
                                                              GetTemperatureDefaultContainer(type));
            Pressure = new QualifiedFluxusProperty<double>("Pressure",
                                                           (v) => { SetValue(ref m_NormConditions.NormPressure, v); },
                                                           () => { return m_NormConditions.NormPressure; },
                                                           ArmFluxusDefaults.MinMax.NormPressure.AsDouble,
                                                           Units.Pressure.BarA3Prec,
                                                           GetPressureDefaultContainer(type));
        }
        #endregion

        #region INormConditions Members

        public IQualifiedFluxusProperty<double> Temperature { get; private set; }

        public IQualifiedFluxusProperty<double> Pressure { get; private set; }

        #endregion
    }
}
