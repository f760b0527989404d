/*
 * Per-channel unit setting: a physical-property number, a flag for using the unit selected in XML,
 * and a unit id.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IChannelUnitConfig
	{
        uint GlobalPhysicalProperty { get; set; }
        string Channel { get; set; }
        bool UseUnitAsSelectedInXML { get; set; }
        int SelectedUnitId { get; set; }
        void Initialize(IChannelUnitConfig master);
	}
}
