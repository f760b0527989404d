/*
 * Presents the working-point settings of a set of working-point proxies as single transmitter
 * values: temperature, pressure, their auxiliary forms and nine analytics values. Initialize
 * builds one TransmitterValueCollectionFacade per setting over the shared ProxyCollection, each
 * selecting that setting from the proxies, and registers them as children.
 * WorkingPointAnalyticsValue chooses one analytics value from the selected fluid's analytic
 * result. AddAllRules ties relevance to the primary measure result and to the fluid descriptor.
 * Pressure is made irrelevant for a classified fluid whose fallback calculation reports that it
 * needs no pressure, and the fluid is looked up through the measurement point.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;
using System;
using LordeNo.Localization;
using System.Collections.Generic;
using System.Diagnostics;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic;
using LordeNo.Logic.Contracts;
using System.Linq;

namespace LordeNo.Logic
{
    [DebuggerDisplay("Logic ({Name,nq})")]
    public class WorkingPointFacade : TransmitterItemFacadeContainerBase<WorkingPointProxy>, ILogicWorkingPoint
    {
        /// <summary>
        /// Shared by all instances. In this class it only reports exceptions from the fallback
        /// pressure check.
        /// </summary>
        private static readonly Source s_Log = new Source("Logic.WorkingPoint");

        /// <summary>
        /// Supplies the measurement task's fluid definitions, the user fluids and the fallback
        /// calculation used by FluidNeedsNoPressure.
        /// </summary>
        private readonly MeasurementPoint m_MeasurementPoint;
        /// <summary>
        /// The same object as the base container, kept with its concrete type so that rules and the
        /// analytics property can read Measure, FluidFacade and SelectedFluid.
        /// </summary>
        private readonly MeasurementAndFluidFacade m_MeasurementAndFluidFacade;

        private TransmitterValueCollectionFacade<WorkingPointProxy> m_Temperature;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_TemperatureAux;

        private TransmitterValueCollectionFacade<WorkingPointProxy> m_Pressure;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_PressureAux;

        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsConcentration;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsFracMass;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsFracMol;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsFracVolume;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsDensity;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsNormDensity;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsSoundspeed;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsGlobal;
        private TransmitterValueCollectionFacade<WorkingPointProxy> m_AnalyticsUser;

        public WorkingPointFacade(MeasurementAndFluidFacade container, LocalizationInfo nameLocalizationInfo, MeasurementPoint measurementPoint, IEnumerable<WorkingPointProxy> workingPointProxies)
            : base(container, workingPointProxies, nameLocalizationInfo)
        {
            m_MeasurementAndFluidFacade = container;
            m_MeasurementPoint = measurementPoint;

            // Initialize runs after both fields are set and after the base has received the
            // proxies that ProxyCollection exposes.
            Initialize();
        }

        public ITransmitterValue Temperature
        {
            get { return m_Temperature; }
        }

        public ITransmitterValue TemperatureAux
        {
            get { return m_TemperatureAux; }
        }

        public ITransmitterValue Pressure
        {
            get { return m_Pressure; }
        }

        public ITransmitterValue PressureAux
        {
            get { return m_PressureAux; }
        }

        public ITransmitterValue AnalyticsConcentration
        {
            get { return m_AnalyticsConcentration; }
        }

        public ITransmitterValue AnalyticsFractionMass
        {
            get { return m_AnalyticsFracMass; }
        }

        public ITransmitterValue AnalyticsFractionMol
        {
            get { return m_AnalyticsFracMol; }
        }

        public ITransmitterValue AnalyticsFractionVolume
        {
            get { return m_AnalyticsFracVolume; }
        }

        public ITransmitterValue AnalyticsDensity
        {
            get { return m_AnalyticsDensity; }
        }

        public ITransmitterValue AnalyticsNormDensity
        {
            get { return m_AnalyticsNormDensity; }
        }

        public ITransmitterValue AnalyticsSoundSpeed
        {
            get { return m_AnalyticsSoundspeed; }
        }

        public ITransmitterValue AnalyticsGlobal
        {
            get { return m_AnalyticsGlobal; }
        }

        public ITransmitterValue AnalyticsUser
        {
            get { return m_AnalyticsUser; }
        }

        /// <summary>
        /// Yields null when the selected fluid's analytic result is irrelevant. Otherwise the
        /// result picks exactly one of the nine analytics facades.
        /// </summary>
        public ITransmitterValue WorkingPointAnalyticsValue
        {
            get
            {
                var analyticMeasureResult = m_MeasurementAndFluidFacade.SelectedFluid.AnalyticMeasureResult;

                if (analyticMeasureResult.IsIrrelevant)
                {
                    return null;
                }

                // This user check comes before the switch. When the result maps to GPP.UserValue,
                // the user value wins over any specific mapping below.
                if (GPP.UserValue == Units.GetAnalyticsGPP(analyticMeasureResult.Value))
                {
                    return AnalyticsUser;
                }

                // A result that reaches here is not mapped to the user GPP. UserValue shares the
                // concentration branch, so such a user result returns AnalyticsConcentration.
                switch (analyticMeasureResult.Value)
                {
                    case EAnalyticResult.UserValue:
                    case EAnalyticResult.ConcentrationSolution:
                        return AnalyticsConcentration;
                    case EAnalyticResult.FractionMass:
                        return AnalyticsFractionMass;
                    case EAnalyticResult.FractionMol:
                        return AnalyticsFractionMol;
                    case EAnalyticResult.FractionVolume:
                        return AnalyticsFractionVolume;
                    case EAnalyticResult.Density:
                        return AnalyticsDensity;
                    case EAnalyticResult.NormDensity:
                        return AnalyticsNormDensity;
                    case EAnalyticResult.NormSoundSpeed:
                        return AnalyticsSoundSpeed;
                    // Any result not listed above, including new enum members, falls back to
                    // AnalyticsGlobal.
                    default:
                        return AnalyticsGlobal;
                }
            }
        }

        public override void AddRules()
        {
            AddAllRules();
            base.AddRules();
        }

        /// <summary>
        /// Every facade reads from the same ProxyCollection. The lambda chooses which proxy member
        /// that facade aggregates.
        /// </summary>
        private void Initialize()
        {
            m_Temperature = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.Temperature);
            m_TemperatureAux = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.TemperatureAux);

            m_Pressure = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.Pressure);
            m_PressureAux = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.PressureAux);

            m_AnalyticsConcentration = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsConcentration);
            m_AnalyticsFracMass = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsFractionMass);
            m_AnalyticsFracMol = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsFractionMol);
            m_AnalyticsFracVolume = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsFractionVolume);
            m_AnalyticsDensity = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsDensity);
            m_AnalyticsNormDensity = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsNormDensity);
            m_AnalyticsSoundspeed = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsSoundSpeed);
            m_AnalyticsGlobal = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsGlobal);
            m_AnalyticsUser = new TransmitterValueCollectionFacade<WorkingPointProxy>(this, ProxyCollection, wp => wp.AnalyticsUser);

            // Registration order differs from field order: both main values come before both
            // auxiliary values, and the analytics values follow.
            AddItem(m_Temperature);
            AddItem(m_Pressure);
            AddItem(m_TemperatureAux);
            AddItem(m_PressureAux);
            AddItem(m_AnalyticsConcentration);
            AddItem(m_AnalyticsFracMass);
            AddItem(m_AnalyticsFracMol);
            AddItem(m_AnalyticsFracVolume);
            AddItem(m_AnalyticsDensity);
            AddItem(m_AnalyticsNormDensity);
            AddItem(m_AnalyticsSoundspeed);
            AddItem(m_AnalyticsGlobal);
            AddItem(m_AnalyticsUser);
        }

        /// <summary>
        /// Every analytics value is made relevant whenever the primary measure result is relevant.
        /// The pressure rule follows, and the last two rules only set the auxiliary values
        /// relevant. Because of that, once Pressure is irrelevant the PressureAux rule no longer
        /// sets PressureAux relevant.
        /// </summary>
        private void AddAllRules()
        {
            // Add some simple Rules
            Rule.IfRelevant(m_MeasurementAndFluidFacade.Measure.PrimaryMeasureResult)
                .SetRelevant(
                             m_AnalyticsConcentration, m_AnalyticsFracMass, m_AnalyticsFracMol, m_AnalyticsFracVolume,
                             m_AnalyticsDensity, m_AnalyticsNormDensity, m_AnalyticsSoundspeed, m_AnalyticsGlobal,
                             m_AnalyticsUser);

            // 1. Disable Pressure for UserFluids & KnownFluids except NG-SGERG88
            // This collides with SGERG88 (800)
            Rule.IfRelevantAndTrue(m_MeasurementAndFluidFacade.FluidFacade.FluidDescriptor, FluidIsKnownOrUser)
                .And.IfRelevantAndTrue(m_MeasurementAndFluidFacade.FluidFacade.FluidDescriptor, FluidNeedsNoPressure)
                .SetIrrelevant(Pressure);

            // TemperatureAux is set relevant only when Temperature is relevant and the primary
            // result equals WorkingPoint. Any other primary result leaves this rule inactive.
            Rule.IfRelevant(Temperature)
                .And.IfRelevantAndEquals(m_MeasurementAndFluidFacade.Measure.PrimaryMeasureResult, EPrimaryResultId.WorkingPoint)
                .SetRelevant(TemperatureAux);

            // Same pattern as the temperature rule, keyed on Pressure, so its outcome also depends
            // on the pressure rule above.
            Rule.IfRelevant(Pressure)
                .And.IfRelevantAndEquals(m_MeasurementAndFluidFacade.Measure.PrimaryMeasureResult, EPrimaryResultId.WorkingPoint)
                .SetRelevant(PressureAux);
        }


        /// <summary>
        /// True for every category except Other and Unknown, so natural gas and every other
        /// classified medium count here.
        /// </summary>
        private bool FluidIsKnownOrUser(ITransmitterValue<ushort> descriptor)
        {
            var category = MediaLibraries.Constants.Descriptor.GetMediumCategory(descriptor.Value);
            return !(category == EMediumCategory.Other || category == EMediumCategory.Unknown);
        }

        /// <summary>
        /// Candidates are the natural-gas fluids of the task's media definitions, followed by the
        /// measurement point's user fluids, and the first one whose descriptor matches is used. If
        /// none matches, the result is false and the pressure rule does not make Pressure
        /// irrelevant.
        /// </summary>
        private bool FluidNeedsNoPressure(ITransmitterValue<ushort> descriptor)
        {
            var naturalGas = m_MeasurementPoint.GetMeasurementTask.MediaDefinitions.Fluids
                .Where(f => MediaLibraries.Constants.Descriptor.GetMediumCategory(f.DescriptorAndHash.Descriptor) == EMediumCategory.NaturalGas)
                .Concat(m_MeasurementPoint.UserFluids);
            var fluid = naturalGas.FirstOrDefault(f => f.DescriptorAndHash.Descriptor == descriptor.Value);
            if (fluid == null)
            {
                return false;
            }
            try
            {
                // A user fluid is replaced by its SourceUserFluid before the check, so the
                // fallback calculation evaluates that fluid. If the cast fails, the matched fluid
                // is used unchanged.
                var userFluid = fluid as UserFluid;
                if (userFluid != null)
                {
                    fluid = userFluid.SourceUserFluid;
                }

                // Inverted result: true exactly when the fallback calculation says the fluid does
                // not need pressure.
                return !m_MeasurementPoint.FallbackValuesCalculation.NeedsPressure(fluid);
            }
            catch (Exception ex)
            {
                // A failure is logged with the descriptor and hash of the fluid being checked and
                // counts as needing pressure. The rule then does not make Pressure irrelevant.
                s_Log.LogError(string.Format(
                    "SetIrrelevantPressure - Fallback calculation NeedsPressure for Fluid {0} / {1} failed with exception: {2}",
                    fluid.DescriptorAndHash.Descriptor, fluid.DescriptorAndHash.Hash, ex));
                return false;
            }
        }
    }
}
