/*
 * Transducer snapshot: serial number text, distance, two mispositioning values, an integer sound
 * path count, KeilTemperature and KoppelTemperature.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISnapTransducerProperties
	{
		ISnapProperty<string> SerialNumber { get; }
		ISnapProperty Distance { get; }
		ISnapProperty MisPositioning { get; }
		ISnapProperty GeomMisPositioning { get; }
		ISnapProperty<int> SoundPaths { get; }
		ISnapProperty KeilTemperature { get; }
		ISnapProperty KoppelTemperature { get; }
	}
}
