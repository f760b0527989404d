namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Electrical mode of a current output.
  /// </summary>
  public enum ECurrentOutputType
  {
    Active = 0,
    Passive = 1,
    Switchable = 2,
    // Current output without measurement (main modes).
    j_E8os_WithoutMeasure = 3,
  }
}
