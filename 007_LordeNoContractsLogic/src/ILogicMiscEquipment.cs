/*
 * Reports optional equipment, with one boolean transmitter value for each of four items.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ILogicMiscEquipment : IEditState
	{
		ITransmitterValue<bool> IsWaveInjectorEquipped { get; }
		ITransmitterValue<bool> IsConcentrationEquipped { get; }
		ITransmitterValue<bool> IsNoiseTrekEquipped { get; }
		ITransmitterValue<bool> IsFastFoodEquipped { get; }
	}
}
