/*
 * Combines the on-connect and snap auto-read choices. Initialize takes another instance as its
 * source.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IAutoReadSettings
    {
        EAutoReadOnConnect AutoReadConnect { get; set; }
        EAutoReadSnaps AutoReadSnaps { get; set; }
        void Initialize(IAutoReadSettings master);
    }
}
