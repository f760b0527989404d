/*
 * A described disturbance on some channels, with its distance to the measuring point and whether
 * it lies in front of it.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IDisturbance
    {
        string Description { get; set; }
        bool IsInFrontOfMeasuringPoint { get; set; }
        string Channels { get; set; }
        double DistanceToMeasuringPoint { get; set; }
        void Initialize(IDisturbance master);
	}
}
