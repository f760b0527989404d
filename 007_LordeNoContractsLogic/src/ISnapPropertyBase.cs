namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// Check IsAvailable before reading a value.
	/// </summary>
	public interface ISnapPropertyBase
	{
		bool IsAvailable { get; }

		/// <summary>
		/// Gets localized name of the property
		/// </summary>
		string LocalizedName { get; }
	}
}
