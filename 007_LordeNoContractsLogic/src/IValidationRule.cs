/*
 * A rule that adds a message string to the DebugMe contract of IRule.
 */
namespace LordeNo.Contracts.Logic
{
	public interface IValidationRule : IRule
	{
		string Message { get; }
	}
}
