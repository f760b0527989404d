/*
 * Maps named transducer fallback values onto the fields of a PhysicalChannelTransducerFallBacks
 * held by reference. Each property reads its field directly and writes it through the inherited
 * SetValue.
 */
#region Namespaces

using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

#endregion

namespace LordeNo.DataSource.Common
{
  internal class TransducerFallbackValues : ModelBase, ITransducerFallbackValues
  {
    public TransducerFallbackValues(PhysicalChannelTransducerFallBacks fallbacks, DataChangedHandler dataChangedHandler) :
      base(dataChangedHandler)
    {
      m_Fallbacks = fallbacks;
    }


    #region Data

    private readonly PhysicalChannelTransducerFallBacks m_Fallbacks;

    #endregion

    #region ITransducerFallbackValues Members

    public uint TransDesc
    {
      get { return m_Fallbacks.Desc; }
      set { SetValue<uint>(ref m_Fallbacks.Desc, value); }
    }

    /// <summary>
    /// Data_1 to Data_6 hold, in order, the piezo angle, the minimum and maximum sound speed, the
    /// path length, the edge offset and the tolerance.
    /// </summary>
    public double PiezoAngle_deg
    {
      get { return m_Fallbacks.Data_1; }
      set { SetValue(ref m_Fallbacks.Data_1, value); }
    }

    public double SoundSpeedMin
    {
      get { return m_Fallbacks.Data_2; }
      set { SetValue(ref m_Fallbacks.Data_2, value); }
    }

    public double SoundSpeedMax
    {
      get { return m_Fallbacks.Data_3; }
      set { SetValue(ref m_Fallbacks.Data_3, value); }
    }

    public double SoundPathLength
    {
      get { return m_Fallbacks.Data_4; }
      set { SetValue(ref m_Fallbacks.Data_4, value); }
    }

    public double EdgeOffset
    {
      get { return m_Fallbacks.Data_5; }
      set { SetValue(ref m_Fallbacks.Data_5, value); }
    }

    public uint Tolerance_ns
    {
      get { return m_Fallbacks.Data_6; }
      set { SetValue(ref m_Fallbacks.Data_6, value); }
    }


    /// <summary>
    /// Unlike the others, this is a plain auto-property. Its value lives in this object rather than
    /// in the fallback structure, and setting it does not go through SetValue.
    /// </summary>
    public double MainFrequencyKhz { get; set; }

    #endregion
  }
}
