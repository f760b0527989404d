/*
 * Lists the analytic results a user fluid makes available.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Common
{
    public interface IUserAnalytics
    {
        IEnumerable<IAnalyticResult> AvailiableResults { get; }

    }
}
