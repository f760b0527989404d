using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  /// <summary>
  /// Represents a SignalSnap in logic view - it is basically a wrapper over the datasource SignalSnap
  /// giving additional information about the snap pane list.
  /// </summary>
  public class SignalSnap : ILogicSignalSnap
  {
    
    #region Members

    private ISignalSnap m_SourceSnap;

    #endregion

    #region Life Cycle
    
    /// <summary>
    /// Initializes a new instance of the <see cref="SignalSnap"/> class.
    /// </summary>
    /// <param name="id">The unique identifier within the full signal snap list.</param>
    /// <param name="signalSnap">The signal snap represented by this object.</param>
    /// <param name="unitSelector">The unit selector object.</param>
    public SignalSnap(int id, ISignalSnap signalSnap, UnitSelector unitSelector)
    {
      Id = id;
      m_SourceSnap = signalSnap;
      // Properties must be set before InitializeSignalData, which reads WindowStart and
      // SamplingRate from them.
      Properties = new SnapProperties(signalSnap, unitSelector); 
      InitializeSignalData();
    }


    #endregion


    #region Methods

    /// <summary>
    /// Sets the transmitter unit selector.
    /// </summary>
    public void SetTransmitterUnitSelector(ITransmitterUnitSelector transmitterUnitSelector)
    {
      (Properties as SnapProperties).SetTransmitterUnitSelector(transmitterUnitSelector);
    }


    #endregion

    #region ISignalSnap

    /// <summary>
    /// Gets the unique identifier within the full signal snap list.
    /// </summary>
    public int Id { get; private set; }

    /// <summary>
    /// Gets the channel id of the signal snap.
    /// </summary>
    public string Channel
    {
      get { return m_SourceSnap.Channel; }
    }

    /// <summary>
    /// Gets the measuring point name related to the signal snap.
    /// </summary>
    public string MeasuringPointName
    {
      get { return m_SourceSnap.MeasuringPointName; }
    }

    /// <summary>
    /// Gets the date and time the signal snap was taken.
    /// </summary>
    public DateTime Time
    {
      get { return m_SourceSnap.Time; }
    }

    /// <summary>
    /// Gets the scaling factor for the signal snap signal.
    /// </summary>
    public double ScalingFactor
    {
      get { return m_SourceSnap.ScalingFactor; }
    }

    /// <summary>
    /// Gets the calling code/method of the signal snap.
    /// </summary>
    public ESignalSnapCaller Caller
    {
      get
      {
        return m_SourceSnap.Caller;
      }
    }

    /// <summary>
    /// The status of the measurement data acquisition.
    /// </summary>
    public ESignalSnapStatus Status
    {
      get
      {
        return m_SourceSnap.Status;
      }
    }

    /// <summary>
    /// Gets the signals containing its samples.
    /// </summary>
    public IEnumerable<IEnumerable<ISignalSample>> Signals 
    {
      get; private set;
    }

    
    /// <summary>
    /// Gets the properties of the signal snap.
    /// </summary>
    public ISnapProperties Properties 
    { 
      get; private set;
    } 
    
    #endregion

    /// <summary>
    /// Initializes the the signals based the signal data
    /// </summary>
    private void InitializeSignalData()
    {            
      ISnapProperty windowStartProp = Properties.Measure.WindowStart;
      // If the window start, the sampling rate or a nonzero scaling factor is missing, Signals
      // stays null instead of empty.
      if (!windowStartProp.IsAvailable) { return; }

      ISnapProperty samplingRateProp = Properties.Measure.SamplingRate;
      if (!samplingRateProp.IsAvailable) { return; }

      if (this.ScalingFactor == 0.0) { return; }

      double windowStart = ((ISnapProperty<double>)Properties.Measure.WindowStart).Value;
      double samplingRate = ((ISnapProperty<double>)samplingRateProp).Value;      

      List<IEnumerable<ISignalSample>> signals = new List<IEnumerable<ISignalSample>>();

      foreach (IEnumerable<double> signal in this.m_SourceSnap.Signals)
      {
        List<ISignalSample> measurePoints = new List<ISignalSample>();
        // Sample n gets the time windowStart + n·samplingRate; for example start 0.5 and step
        // 0.001 give 0.5, 0.501, 0.502. The value is added as a step, so it works as an interval
        // despite its name.
        double time = windowStart;
        foreach(double val in signal)
        {
          // The raw value is multiplied by the snap scaling factor; for example raw 200 with
          // factor 0.01 gives 2.0.
          measurePoints.Add(new SignalSample(time, val * this.ScalingFactor)); 
          time += samplingRate;
        }

        // One sample list is made per source signal, keeping the source order.
        signals.Add(measurePoints);
      }

      this.Signals = signals;
    }
    
  }
}
