namespace LordeNo.Contracts.Logic
{
	/// <summary>
	/// <para>An object implementing the <see cref="IRule"/> interface can be validated by a corresponding application.</para>
	/// <para>For details how a <see cref="IRule"/> is validated see documentation for recent application.</para>
	/// </summary>
	public interface IRule
	{
		/// <summary>
		/// <para>Creates and returns an object which internal state corresponds with
		/// the external state of the object implementing the <see cref="IRule"/> interface at the time designated
		/// by the time of the call to DebugMe.</para>
		/// <para>This can be used to log the external state of any <see cref="IRule"/> to find out
		/// for which state a rule was fulfilled or violated.</para>
		/// </summary>
		/// <returns>
		/// <para>Returns an object which internal state corresponds with the external state of the object
		/// implementing the <see cref="IRule"/> interface at the time designated by the time of the call to
		/// DebugMe.</para>
		/// </returns>
		IRule DebugMe();
	}
}
