namespace LordeNo.Contracts.DataSource
{
  /// <summary>
  /// Signal kind of a process input; zero means unknown.
  /// </summary>
  public enum EProcessInputType
  {
    Unknown = 0,
    Temperature = 1,
    Current = 2,
    Voltage = 3,
    Binary = 4,
    // Input kinds for the user-value quantities of generic inputs.
    CombinedError = 5,
    AnalogOutput = 6,
    Pressure,
  }
}
