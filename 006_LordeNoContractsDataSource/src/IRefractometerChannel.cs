namespace LordeNo.Contracts.DataSource
{
    /// <summary>
    /// A physical channel of refractometer type; it adds nothing to the physical channel.
    /// </summary>
    public interface IRefractometerChannel : IPhysicalChannel, IChannel
    {
    }
}
