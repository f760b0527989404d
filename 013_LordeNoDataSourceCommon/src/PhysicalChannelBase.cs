/*
 * Builds the shared view of a physical channel. The base Channel gets the identity, result,
 * damping, remote-action and alarm sections, and this constructor wraps the fluid, input-linkage,
 * working-point, HPI, override-usage, wave-injector and BTU sections of the same generated
 * PhysicalChannel. Every wrapper and property lambda works on that object directly. The analytics
 * list is taken once, from the user fluid whose descriptor matches the channel's fluid, and
 * SelectedAnalytics maps the stored uint selection onto that list. Subclasses must supply Type.
 */
using System.ComponentModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.Channels;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Contains common properties for physical channels.
    /// </summary>
    internal abstract class PhysicalChannelBase : Channel, IPhysicalChannel
    {
        /// <summary>
        /// Internal, so code in the same assembly can reach the raw generated channel.
        /// SelectedAnalytics reads and writes its Fluid section directly.
        /// </summary>
        internal readonly PhysicalChannel GeneratedPhysicalChannel;
        /// <summary>
        /// Never null: an empty array stands in when no user fluid matches or the match has no
        /// analytics. ToArray fills it once as a copy, so later changes to the user substances do
        /// not show here.
        /// </summary>
        private readonly IAnalyticResult[] m_AvailiableAnalytics;
        /// <summary>
        /// After construction this is the very object stored in physicalChannel.WaveInjector, and
        /// both wave-injector property lambdas write into it.
        /// </summary>
        private readonly PhysicalChannelWaveInjector m_WaveInjector;

        protected PhysicalChannelBase(
            PhysicalChannel physicalChannel,
            bool isV25Imported,
            IUserSubstances userSubstances,
            DataChangedHandler dataChangedHandler)
            : base(EChannelType.Physical, physicalChannel.IDandNames, physicalChannel.PrimaryResultAndUnits, physicalChannel.Dampings, physicalChannel.RemoteActions, physicalChannel.Alarms, dataChangedHandler)
        {
            GeneratedPhysicalChannel    = physicalChannel;
            // Fluid must be built before the analytics lookup below, which reads
            // Fluid.LibraryFluid.
            Fluid                       = new Fluid(physicalChannel.Fluid, dataChangedHandler);

            // Each linkage wraps its sub-section as found. No replacement is made when one is
            // missing, unlike the wave-injector, HPI and BTU sections.
            InputLinkageFluidTemp       = new InputLinkage(physicalChannel.InputLinkage.FluidTemp, dataChangedHandler);
            InputLinkageFluidTempAux    = new InputLinkage(physicalChannel.InputLinkage.FluidTempAux, dataChangedHandler);
            InputLinkageFluidPressure   = new InputLinkage(physicalChannel.InputLinkage.FluidPressure, dataChangedHandler);
            InputLinkageFluidPressureAux = new InputLinkage(physicalChannel.InputLinkage.FluidPressureAux, dataChangedHandler);
            InputLinkageFluidDensity    = new InputLinkage(physicalChannel.InputLinkage.FluidDensity, dataChangedHandler);
            InputLinkageFluidViscosity = new InputLinkage(physicalChannel.InputLinkage.FluidViscosity, dataChangedHandler);
            InputLinkageFluidViscosityDyn = new InputLinkage(physicalChannel.InputLinkage.FluidViscosityDYN, dataChangedHandler);
            InputLinkageGasCompFactor = new InputLinkage(physicalChannel.InputLinkage.GasCompFactor, dataChangedHandler);
            InputLinkageCommon1 = new InputLinkage(physicalChannel.InputLinkage.Common1, dataChangedHandler);
            InputLinkageCommon2 = new InputLinkage(physicalChannel.InputLinkage.Common2, dataChangedHandler);
            InputLinkageCommon3 = new InputLinkage(physicalChannel.InputLinkage.Common3, dataChangedHandler);
            InputLinkageCommon4 = new InputLinkage(physicalChannel.InputLinkage.Common4, dataChangedHandler);
            InputLinkageFluidSelection = new InputLinkage(physicalChannel.InputLinkage.FluidSelection, dataChangedHandler);            

            // WorkingPoint is built on the same physicalChannel.Fluid section as Fluid, so both
            // views edit one shared object.
            WorkingPoint                = new WorkingPoint(physicalChannel.Fluid, dataChangedHandler);

            var fluidDescriptor         = Fluid.LibraryFluid.DescriptorAndHash;
            // Matches by descriptor and hash through IsEqual. If several user fluids match,
            // FirstOrDefault takes the first; with none it yields null.
            var userFluid               = userSubstances.UserFluids.FirstOrDefault(f => f.DescriptorAndHash.IsEqual(fluidDescriptor));
            var analytics               = userFluid == null ? null : userFluid.Analytics;
            m_AvailiableAnalytics       = analytics == null ? new IAnalyticResult[0] : analytics.AvailiableResults.ToArray();

            // A missing wave injector section is replaced by a fresh object that is written
            // back into the channel, so edits to its properties always reach the configuration.
            m_WaveInjector              = physicalChannel.WaveInjector ?? (physicalChannel.WaveInjector = new PhysicalChannelWaveInjector());
            // HPI below differs: a missing section gets a fresh object
            // that the channel does not keep.
            var hpi                     = physicalChannel.HPI ?? new PhysicalChannelHPI();
            // When the channel has no HPI section, edits made through Hpi land only in the object
            // created above.
            Hpi                         = new HpiChannelSettings(hpi, dataChangedHandler);
            // isV25Imported is used only here, handed to OverrideUsage together with the channel's
            // stored override-usage value.
            OverrideUsage               = new OverrideUsage(physicalChannel.OverrideUsage_ENUM, isV25Imported, dataChangedHandler);

            // The type is stored as a uint and cast in both directions, with no range check in
            // this code. The default container supplies DoubleCylinder.
            WaveInjectorTypeEnum        = 
            new FluxusProperty<EWaveInjectorType>(
            nameof (WaveInjectorTypeEnum),
            value => SetValue (ref m_WaveInjector.Type_ENUM, (uint)value),
            () => (EWaveInjectorType)m_WaveInjector.Type_ENUM,
            new CustomDefaultContainer<EWaveInjectorType> (EWaveInjectorType.DoubleCylinder));

            HasTransducerBox            = 
            new FluxusProperty<bool>(
            nameof (HasTransducerBox),
            value => 
                {
                    // The specified flag is raised before every write, including a write of false.
                    // Nothing here clears it, so once the value is set through this property it
                    // stays marked as given.
                    m_WaveInjector.WithSensorBoxSpecified = true;
                    SetValue(ref m_WaveInjector.WithSensorBox, value);
                }
            ,
            () => m_WaveInjector.WithSensorBox,
            ArmFluxusDefaults.Values.User.BoolFalse);

            // Same write-back pattern as the wave injector: a missing BTU section is created and
            // stored in the channel, so edits through Btu reach the configuration.
            var btu                     = physicalChannel.BTU ?? (physicalChannel.BTU = new PhysicalChannelBTU());
            Btu                         = new Btu(btu, dataChangedHandler);
        }

        /// <summary>
        /// Each concrete channel reports its kind here; RefractometerChannel returns Refractometer.
        /// </summary>
        public abstract EPhysicalChannelType Type { get; }

        public IInputLinkage InputLinkageFluidTemp
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidTempAux
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidPressure
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidPressureAux
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidDensity
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidViscosity
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageFluidViscosityDyn
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageGasCompFactor
        {
            get;
            private set;
        }

        public IInputLinkage InputLinkageCommon1
        {
            get;
            private set;
        }
        
        public IInputLinkage InputLinkageCommon2
        {
            get;
            private set;
        }
        
        public IInputLinkage InputLinkageCommon3
        {
            get;
            private set;
        }
        
        public IInputLinkage InputLinkageCommon4
        {
            get;
            private set;
        }
        
        public IInputLinkage InputLinkageFluidSelection
        {
            get;
            private set;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IAnalyticResult SelectedAnalytics
        {
            get 
            {
                // Compares the stored uint with each available result cast to uint. Returns null
                // when none matches, including a stored selection that is not in this fluid's
                // list. SingleOrDefault throws InvalidOperationException if two available results
                // share that value.
                return m_AvailiableAnalytics.SingleOrDefault (a => (uint)a.Result == GeneratedPhysicalChannel.Fluid.SelectedAnalytics);
            }

            set
            {
                // Null is stored as 0. Example: assigning a result whose Result casts to 3 stores
                // 3, and the getter finds it again only if such a result is in the available list.
                SetValue(ref GeneratedPhysicalChannel.Fluid.SelectedAnalytics, value == null ? (uint)0 : (uint)value.Result);
                // The specified flag is set after the value, on every assignment including null.
                GeneratedPhysicalChannel.Fluid.SelectedAnalyticsSpecified = true;
            }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IBtu Btu
        {
            private set;
            get;
        }

        public IFluxusProperty<EWaveInjectorType> WaveInjectorTypeEnum
        {
            private set;
            get;
        }

        public IFluxusProperty<bool> HasTransducerBox
        {
            private set;
            get;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IFluid Fluid
        {
            private set;
            get;
        }
        
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IWorkingPoint WorkingPoint
        {
            private set;
            get;
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IHpiChannelSettings Hpi
        {
            private set;
            get;
        }
        
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IOverrideUsage OverrideUsage
        {
            private set;
            get;
        }
    }
}
