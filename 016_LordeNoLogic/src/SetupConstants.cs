namespace LordeNo.Logic
{
  /// <summary>
  /// Fallback limits used when no device-specific limits are available. Each min must not exceed
  /// its max.
  /// </summary>
  public static class SetupConstants
  {
    #region CONSTANTS FOR LORDENO

    /// <summary>
    /// value used to multiply changes on the Scaling Pulse in L/p
    /// </summary>
    public const double ScalingPulseFactor = 1000;

    /// <summary>
    /// The minimal valid value for the roughness of the material in mm.
    /// </summary>
    public const double MaterialFallbackValuesRoughnessMin = 0;
    /// <summary>
    /// The maximal valid value for the roughness of the material in mm.
    /// </summary>
    public const double MaterialFallbackValuesRoughnessMax = 5.0E-3;

    /// <summary>
    /// The minimal valid value for the gas compressibility factor.
    /// </summary>
    public const double FluidFallbackValuesGasCompFactorMin = 1.0E-3;
    /// <summary>
    /// The maximal valid value for the gas compressibility factor.
    /// </summary>
    public const double FluidFallbackValuesGasCompFactorMax = 2.0;

    /// <summary>
    /// The minimal valid value for the sound speed of the material in m/s.
    /// </summary>
    public const double MaterialFallbackValuesSoundSpeedMin = 600.0;
    /// <summary>
    /// The maximal valid value for the sound speed of the material in m/s.
    /// </summary>
    public const double MaterialFallbackValuesSoundSpeedMax = 1.0E+4;

    /// <summary>
    /// The minimal valid value for the sound speed of the fluid in m/s.
    /// </summary>
    public const double FluidFallbackValuesSoundSpeedMin = 25.0;
    /// <summary>
    /// The maximal valid value for the sound speed of the fluid in m/s.
    /// </summary>
    public const double FluidFallbackValuesSoundSpeedMax = 3.5E+3;

    /// <summary>
    /// The minimal valid value for the damping coefficient.
    /// </summary>
    public const double FallbackDampingMin = double.MinValue;
    /// <summary>
    /// The maximal valid value for the damping coefficient.
    /// </summary>
    public const double FallbackDampingMax = double.MaxValue;

    /// <summary>
    /// The minimal valid value for the density of the fluid in kg/m3.
    /// </summary>
    public const double FluidFallbackValuesDensityMin = 1.0E-3;
    /// <summary>
    /// The maximal valid value for the density of the fluid in kg/m3.
    /// </summary>
    public const double FluidFallbackValuesDensityMax = 2.0E+4;

    /// <summary>
    /// The minimal valid value for the kinematic viscosity of the fluid in mm2/s.
    /// </summary>
    public const double FluidFallbackValuesViscosityKinMin = 1.0E-2;
    /// <summary>
    /// The maximal valid value for the kinematic viscosity of the fluid in mm2/s.
    /// </summary>
    public const double FluidFallbackValuesViscosityKinMax = 3.0E+4;
    #endregion

    #region CONSTANT FOR USB AXIOM

    /// <summary>
    /// The minimum number of calibration points Usb-Axiom supports
    /// </summary>
    public const int CalibrationPointsMinimum = 2;

    /// <summary>
    /// The maximum number of calibration points Usb-Axiom supports
    /// </summary>
    public const int CalibrationPointsMaximum = 12;

    #endregion
  }
}
