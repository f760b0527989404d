/*
 * Holds profile correction settings: a usage, laminar and turbulent Reynolds bounds, the
 * interpolation type for the transition zone, a disturbance source distance, a laminar K factor
 * and eight coefficients numbered 0 to 7, kept as separate properties rather than an array.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicProfileCorrection : IEditState
	{
		ITransmitterValue<EUsage> Usage { get; }

		ITransmitterValue ReynoldBoundsLaminar { get; }
		ITransmitterValue ReynoldBoundsTurbolence { get; }

		ITransmitterValue<EInterpolationType> TransitionZoneInterpolationType { get; }

		ITransmitterValue DisturbSourceDistance { get; }

		ITransmitterValue FactorKLaminar { get; }

		ITransmitterValue CoefficientLt0 { get; }
		ITransmitterValue CoefficientLt1 { get; }
		ITransmitterValue CoefficientLt2 { get; }
		ITransmitterValue CoefficientLt3 { get; }
		ITransmitterValue CoefficientLt4 { get; }
		ITransmitterValue CoefficientLt5 { get; }
		ITransmitterValue CoefficientLt6 { get; }
		ITransmitterValue CoefficientLt7 { get; }
	}
}
