namespace LordeNo.Contracts.DataSource
{
    using LordeNo.Contracts.Common;

    /// <summary>
    /// Represents the contract for global units.
    /// </summary>
    public interface IGlobalUnits
    {
        /// <summary>
        /// Sets the unit id for the specified GPP.
        /// </summary>
        /// <param name="gpp">The GPP.</param>
        /// <param name="unitId">The unit id.</param>
        void SetUnitId(LordeNo.Contracts.Common.GPP gpp, uint unitId);

        /// <summary>
        /// Gets unit temperature.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitTemperature { get; }

        /// <summary>
        /// Gets unit pressure.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitPressure { get; }

        /// <summary>
        /// Gets unit length.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitLength { get; }

        /// <summary>
        /// Gets unit soundspeed.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitSoundspeed { get; }

        /// <summary>
        /// Gets unit density.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitDensity { get; }

        /// <summary>
        /// Gets unit viscosity kin.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitViscosityKIN { get; }

        /// <summary>
        /// Gets unit viscosity dyn.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitViscosityDYN { get; }

        /// <summary>
        /// Gets unit damping.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitDamping { get; }

        /// <summary>
        /// Gets unit conductance.
        /// </summary>
        IBoundedFluxusProperty<uint> UnitsUnitConductance { get; }

        /// <summary>
        /// Gets or sets the units volume flow unit prefix.
        /// </summary>
        IFluxusProperty<EVolumeFlowUnitPrefix> UnitsVolumeFlowUnitPrefix { get; set; }
    }
}
