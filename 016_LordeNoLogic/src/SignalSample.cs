using LordeNo.Contracts.Logic;

  
namespace LordeNo.Logic
{
  /// <summary>
  /// Represents a signal sample.
  /// </summary>
  /// <remarks>
  /// Due to deserialization this is an immutable class.
  /// </remarks>
  public class SignalSample : ISignalSample
  {
     #region Life Cycle
     
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="time">The time in seconds.</param>
    /// <param name="signal">The sample signal amplitude.</param>
    public SignalSample(double time, double signal)
    {
      // Both values are set only here; the setters are private, so the sample cannot change after
      // it is built.
      Time = time;
      Signal = signal;
    } 
    
    #endregion


    #region Properties
    
    /// <summary>
    /// Gets the sample signal amplitude.
    /// </summary>
    public double Signal { get; private set; }

    /// <summary>
    /// Gets the sample time in seconds.
    /// </summary>
    public double Time { get; private set; }      
    
    #endregion
  }
}
