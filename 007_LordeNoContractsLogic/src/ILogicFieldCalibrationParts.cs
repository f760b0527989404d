namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// Flow velocity low cut: usage with separate positive and negative values.
	/// </summary>
	public interface ILogicFlowVelocityLowCut : IUsagePosiveNegativeValues
	{
	}

	/// <summary>
	/// Maximum velocity limit: usage with separate positive and negative values.
	/// </summary>
	public interface ILogicMaxVelocityLimit : IUsagePosiveNegativeValues
	{
	}

	/// <summary>
	/// Window stretch: usage and factor.
	/// </summary>
	public interface ILogicWindowStretch : IFurtherSettingsUsageFactorValue
	{
	}

	/// <summary>
	/// Lamb wave dispersion: usage and factor.
	/// </summary>
	public interface ILogicLwtDispersion : IFurtherSettingsUsageFactorValue
	{
	}

	/// <summary>
	/// The weighting factor of one channel.
	/// </summary>
	public interface ILogicWeightingFactor : IEditState
	{
		string ChannelId { get; }
		ITransmitterValue Factor { get; }
	}

	/// <summary>
	/// A binary output that can be used for several functions.
	/// </summary>
	public interface ILogicMultiFunctionalOutput : ILogicBinaryOutput
	{
	}

	/// <summary>
	/// A measurement point made of refractometer channels; it adds nothing to the measurement point.
	/// </summary>
	public interface ILogicRefractometerMeasurementPoint : ILogicMeasurementPoint
	{
	}
}
