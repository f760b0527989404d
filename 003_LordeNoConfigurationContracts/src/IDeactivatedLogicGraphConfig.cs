/*
 * Names one deactivated logic graph by its logger column id and channel.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface IDeactivatedLogicGraphConfig
    {
        uint PropertyLoggerColId { get; set; }
        string Channel { get; set; }
        void Initialize(IDeactivatedLogicGraphConfig master);
    }
}
