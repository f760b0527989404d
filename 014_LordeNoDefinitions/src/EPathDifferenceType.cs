namespace LordeNo.Definitions
{
	/// <summary>
	/// Indicates what difference function is used to compute difference of structures.
	/// </summary>
	public enum EPathDifferenceType
	{
		/// <summary>
		/// The difference is computed with sum of absolute difference |a_i-b_i|
		/// </summary>
		Absolute,
		/// <summary>
		/// The difference is computed with sum of relative difference |a_i-b_i|/(|a_i|+|b_i|)
		/// </summary>
		Relative,
		/// <summary>
		/// The difference is computed weighted arithmetic mean (a_1*w_1+a_2*w_2+...+a_n*w_n)/(w_1+..+w_n)
		/// </summary>
		Mean,
	};
}
