/*
 * A pin acting as a process output, with its output kind, source and scaling.
 */
using LordeNo.Contracts.DataSource;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicProcessOutput : ILogicPin
	{
		EProcessOutputType ProcessOutputKind { get; }
		IProcessOutputSource Source { get; }
		IProcessOutputScaling Scaling { get; }
	}
}
