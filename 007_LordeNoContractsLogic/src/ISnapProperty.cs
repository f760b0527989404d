using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// The double form of a snap property, adding unit and default value.
	/// </summary>
	public interface ISnapProperty : ISnapProperty<double>, ISnapPropertyBase
	{
		GPP Gpp { get; }
		IUnit Unit { get; }

		/// <summary>
		/// Gets the default value
		/// </summary>
		double DefaultValue { get; }
	}
}
