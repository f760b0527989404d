namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Byte-sized kind of calculation; zero is the special function form.
  /// </summary>
  public enum ECalculationType : byte
  {
    SpecialCalculation = 0, // f(a, b, ...)
    MeanWithAnd = 1, // (a+b) and
    MeanWithOr = 2 // (a+b) or
  }
}
