namespace LordeNo.Logic
{
  /// <summary>
  /// Holds a start and end time, both starting at DateTime.MinValue.
  /// </summary>
  internal class Range : LordeNo.Contracts.Logic.ILogicRange
  {
    private System.DateTime m_StartTime;
    private System.DateTime m_EndTime;

    public Range()
    {
      m_StartTime = System.DateTime.MinValue;
      m_EndTime = System.DateTime.MinValue;
    }

    /// <summary>
    /// When setSilent is false this is the same as Set. When it is true, a real change raises only
    /// RangeInternalChanged and not RangeChanged.
    /// </summary>
    public void SetInternal(System.DateTime startTime, System.DateTime endTime, bool setSilent)
    {
      if (!setSilent)
      {
        Set(startTime, endTime);
        return;
      }

      if (m_StartTime == startTime && m_EndTime == endTime)
        return;

      m_StartTime = startTime;
      m_EndTime = endTime;

      // Copying the handler to a local first means a handler removed between the null check and
      // the call cannot cause a null invocation.
      var handler = RangeInternalChanged;
      if (handler == null)
        return;

      handler();
    }

    public event System.Action RangeInternalChanged;
   
    public System.DateTime StartTime
    {
      get
      {
        return m_StartTime;
      }
      set
      {
        if (m_StartTime == value)
          return;

        m_StartTime = value;
        SignalChanged();
      }
    }

    public System.DateTime EndTime
    {
      get
      {
        return m_EndTime;
      }
      set 
      {
        if (m_EndTime == value)
          return;

        m_EndTime = value;
        SignalChanged();
      }
    }

    public void Set(System.DateTime startTime, System.DateTime endTime)
    {
      if (m_StartTime == startTime && m_EndTime == endTime)
        return;

      m_StartTime = startTime;
      m_EndTime = endTime;
      SignalChanged();
    }
    
    public event System.EventHandler RangeChanged;

    /// <summary>
    /// Called after every non-silent change, including a single StartTime or EndTime assignment.
    /// RangeInternalChanged subscribers are notified before RangeChanged subscribers.
    /// </summary>
    private void SignalChanged()
    {
      var internalHandler = RangeInternalChanged;
      if (internalHandler != null)
        internalHandler();

      var handler = RangeChanged;
      if (handler != null)
        handler(this, System.EventArgs.Empty);
    }
  }
};
