using System;
using LordeNo.Contracts.Logic;
using System.Runtime.CompilerServices;

namespace LordeNo.Logic
{
  /// <summary>
  /// Contract for collecting named boolean conditions, some tied to transmitter values and some
  /// constant, evaluating them to a single bool and rendering them as text; predicateName defaults
  /// to the caller's member name.
  /// </summary>
  internal interface ISourcePredicateContainer
  {
    event EventHandler SourceChanged;

    void AddCondition(ITransmitterValueBase value, Func<bool> condition, [CallerMemberName] string predicateName = "");
    void AddRelevanceCondition(ITransmitterValueBase value, Func<bool> condition, [CallerMemberName] string predicateName = "");
    void AddConstantCondition(Func<bool> condition, [CallerMemberName] string predicateName = "");

    bool IsConditionTrue();

    string GetTextOutput();
  }
}
