namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents a physical channel.
    /// </summary>
    public interface IPhysicalChannel : IChannel
    {
        /// <summary>
        /// Gets or sets the selected analytics.
        /// </summary>
        IAnalyticResult SelectedAnalytics { get; set; }

        /// <summary>
        /// Gets the input linkage fluid temp.
        /// </summary>
        IInputLinkage InputLinkageFluidTemp { get; }

        /// <summary>
        /// Gets the input linkage fluid temp aux.
        /// </summary>
        IInputLinkage InputLinkageFluidTempAux { get; }

        /// <summary>
        /// Gets the input linkage fluid pressure.
        /// </summary>
        IInputLinkage InputLinkageFluidPressure { get; }

        /// <summary>
        /// Gets the input linkage fluid pressure aux.
        /// </summary>
        IInputLinkage InputLinkageFluidPressureAux { get; }

        /// <summary>
        /// Gets the input linkage fluid density.
        /// </summary>
        IInputLinkage InputLinkageFluidDensity { get; }

        /// <summary>
        /// Gets the input linkage fluid viscosity.
        /// </summary>
        IInputLinkage InputLinkageFluidViscosity { get; }

        /// <summary>
        /// Gets the input linkage fluid viscosity dyn.
        /// </summary>
        IInputLinkage InputLinkageFluidViscosityDyn { get; }

        /// <summary>
        /// Gets the input linkage gas comp factor.
        /// </summary>
        IInputLinkage InputLinkageGasCompFactor { get; }

        /// <summary>
        /// Gets the input linkage common1.
        /// </summary>
        IInputLinkage InputLinkageCommon1 { get; }

        /// <summary>
        /// Gets the input linkage common2.
        /// </summary>
        IInputLinkage InputLinkageCommon2 { get; }

        /// <summary>
        /// Gets the input linkage common3.
        /// </summary>
        IInputLinkage InputLinkageCommon3 { get; }

        /// <summary>
        /// Gets the input linkage common4.
        /// </summary>
        IInputLinkage InputLinkageCommon4 { get; }

        /// <summary>
        /// Gets the input linkage fluid selection.
        /// </summary>
        IInputLinkage InputLinkageFluidSelection { get; }

        /// <summary>
        /// Gets the type of the physical channel.
        /// </summary>
        EPhysicalChannelType Type { get; }

        /// <summary>
        /// Gets the fluid.
        /// </summary>
        IFluid Fluid { get; }

        /// <summary>
        /// Gets the hpi channel settings.
        /// </summary>
        IHpiChannelSettings Hpi { get; }

        /// <summary>
        /// Gets the working point.
        /// </summary>
        IWorkingPoint WorkingPoint { get; }

        /// <summary>
        /// Gets the btu.
        /// </summary>
        IBtu Btu { get; }

        /// <summary>
        /// Gets the override usage.
        /// </summary>
        IOverrideUsage OverrideUsage { get; }

        /// <summary>
        /// Gets the type of the wave injector.
        /// </summary>
        IFluxusProperty<EWaveInjectorType> WaveInjectorTypeEnum { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has transducer box.
        /// </summary>
        IFluxusProperty<bool> HasTransducerBox { get; }
    }
}
