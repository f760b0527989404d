/*
 * A send-setup target that carries an ILogicConnection.
 */
namespace LordeNo.Contracts.Logic
{
	public interface ISendSetupOpenConnectionTarget : ISendSetupTarget
	{
		ILogicConnection Connection { get; }
	}
}
