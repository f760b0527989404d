/*
 * A channel whose values come from a list of calculations.
 */
namespace LordeNo.Contracts.DataSource
{
  using System.Collections.Generic;

  public interface ICalculationChannel : IChannel
  {
    IList<ICalculation> Calculations { get; }
  }
}
