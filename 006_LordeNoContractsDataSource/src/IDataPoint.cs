/*
 * One logged sample: a timestamp, a trigger flag, a FastFood channel, and lists of value states
 * and values.
 */
namespace LordeNo.Contracts.DataSource
{
  using System;
  using System.Collections.Generic;

  public interface IDataPoint
  {
    DateTime DateTime { get; }

    bool IsTrigger { get; }

    IChannel FastFoodChannel { get; }

    IList<ELogValueState> States { get; }

    IList<double> Values { get; }
  }
}
