/*
 * Gives a measuring point a name and links it to one channel string.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IMeasuringPoint
	{
        string Channel { get; set; }
        string Name { get; set; }
        void Initialize(IMeasuringPoint master);
	}
}
