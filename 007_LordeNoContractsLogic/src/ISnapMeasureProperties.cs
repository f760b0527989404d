/*
 * Measurement snapshot: transit time as text with expected and measured numbers, gain, SNR, SCNR
 * with up and down variants, window start and sampling rate.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapMeasureProperties
	{
		ISnapProperty<string> TransitTime { get; }
		ISnapProperty TransitTimeExpected { get; }
		ISnapProperty TransitTimeMeasured { get; }
		ISnapProperty Gain { get; }
		ISnapProperty SNR { get; }
		ISnapProperty SCNR { get; }
		ISnapProperty SCNRUp { get; }
		ISnapProperty SCNRDown { get; }
		ISnapProperty WindowStart { get; }
		ISnapProperty SamplingRate { get; }
	}
}
