/*
 * Exposes one transducer's setup, used and mounting values as property objects over a shared
 * PhysicalChannelTransducer. The constructor gives each property a name, a setter lambda that
 * writes a structure field through the inherited SetValue, and a getter lambda that reads the same
 * field. The properties therefore hold no value of their own. The fallback values wrap the
 * structure's FallBacks part and get the same change handler as this object.
 */
#region Namespaces

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

#endregion

namespace LordeNo.DataSource.Common
{
  internal class Transducer : ModelBase, ITransducer
  {
    #region Constructors

    public Transducer(PhysicalChannelTransducer physicalChannelTransducer, DataChangedHandler dataChangedHandler) :
      base(dataChangedHandler)
    {
      m_Transducer = physicalChannelTransducer;
      // The sensor choice below is stored in the uint field Use_ENUM and is cast to and from
      // ETransducerSensorToUse on every write and read.
      FallbackValues = new TransducerFallbackValues(physicalChannelTransducer.FallBacks, dataChangedHandler);

      //setup
      SetupSensorToUse = new FluxusProperty<ETransducerSensorToUse>(
        "SetupSensorToUse",
        v => SetValue<uint>(ref m_Transducer.Setup.Use_ENUM, (uint) v),
        () => (ETransducerSensorToUse) m_Transducer.Setup.Use_ENUM, new CustomDefaultContainer<ETransducerSensorToUse>(default(ETransducerSensorToUse)));

      SetupName = new FluxusPropertyWithString(
        "SetupName",
        v => SetValue<string>(ref m_Transducer.Setup.Name, v),
        () => m_Transducer.Setup.Name, 16);

      //used
      UsedSerialNumber = new FluxusPropertyWithString(
        "UsedSerialNumber",
        v => SetValue<string>(ref m_Transducer.Used.SerialNumber, v),
        () => m_Transducer.Used.SerialNumber, 16);

      // This property is read-only. It gets the NomFrequency value read once here rather than a
      // getter lambda, and it has no setter, so nothing written through it reaches the structure.
      UsedNominalFrequency = new QualifiedReadOnlyFluxusProperty<double>("UsedNominalFrequency",
        m_Transducer.Used.NomFrequency, Frequency.KiloHertz2Prec,new CustomDefaultContainer<double>(1000)   );

      UsedTransDesc = new FluxusProperty<uint>(
          "UsedTransDesc",
          v => SetValue<uint>(ref m_Transducer.Used.Desc, v),
          () => m_Transducer.Used.Desc, ArmFluxusDefaults.Values.User.UnsignedIntZero);

      // Qualified properties also take a min/max pair from ArmFluxusDefaults and a unit from
      // LordeNo.Definitions.Units. For the Used values they also get a custom default container.
      UsedPiezoAngle = new QualifiedFluxusProperty<double>("UsedPiezoAngle",
        v => SetValue<double>(ref m_Transducer.Used.Angle, v),
        () => m_Transducer.Used.Angle, ArmFluxusDefaults.MinMax.SensEinstrahlwinkel.AsDouble,
        Angle.Degrees2Prec, new CustomDefaultContainer<double>(39));

      UsedSoundspeed = new QualifiedFluxusProperty<double>(
        "UsedSoundspeed",
        v => SetValue(ref m_Transducer.Used.Soundspeed, v),
        () => m_Transducer.Used.Soundspeed, ArmFluxusDefaults.MinMax.SensSoundspeed.AsDouble,SoundSpeed.MeterPerSecond2Prec,new CustomDefaultContainer<double>(2550));

      UsedSoundPathLength = new QualifiedFluxusProperty<double>(
        "UsedSoundPathLength",
        v => SetValue(ref m_Transducer.Used.PathLength, v),
        () => m_Transducer.Used.PathLength, ArmFluxusDefaults.MinMax.SensSchallweglaenge.AsDouble,
        Length.MetersNoPrec, new CustomDefaultContainer<double>(0.01455));

      UsedEdgeOffset = new QualifiedFluxusProperty<double>("UsedEdgeOffset",
        v => SetValue(ref m_Transducer.Used.EdgeOffset, v),
        () => m_Transducer.Used.EdgeOffset, ArmFluxusDefaults.MinMax.SensKantenoffset.AsDouble,
        Length.MetersNoPrec, new CustomDefaultContainer<double>(0.02816));

      //mounting
      MountingDistance = new QualifiedFluxusProperty<double>("MountingDistance",
        v => SetValue(ref m_Transducer.Mounting.Distance, v),
        () => m_Transducer.Mounting.Distance, ArmFluxusDefaults.MinMax.SensMountigDistance.AsDouble,
        Length.MetersNoPrec);      

      // The mounting properties pass no default container. The sound path count is a bounded uint
      // property that takes limits but no unit.
      MountingSoundPathsNumber = new BoundedFluxusProperty<uint>("MountingSoundPathsNumber",
        v => SetValue(ref m_Transducer.Mounting.SoundPathsNumber, v),
        () => m_Transducer.Mounting.SoundPathsNumber, ArmFluxusDefaults.MinMax.SensSoundpathNumber.AsUInt);      

      MountingCableLength = new QualifiedFluxusProperty<double>("MountingCableLength",
        v => SetValue(ref m_Transducer.Mounting.AddCableLength, v),
        () => m_Transducer.Mounting.AddCableLength, ArmFluxusDefaults.MinMax.SensAddCableLength.AsDouble,
        Length.MetersNoPrec);      

    }

    #endregion

    public ITransducerFallbackValues FallbackValues { get; private set; }

    public IFluxusProperty<ETransducerSensorToUse> SetupSensorToUse { get; private set; }
    public IFluxusPropertyWithString SetupName { get; private set; }

    public IFluxusPropertyWithString UsedSerialNumber { get; private set; }
    public IQualifiedReadOnlyFluxusProperty<double> UsedNominalFrequency { get; private set; }
    public IFluxusProperty<uint> UsedTransDesc { get; private set; }
    public IQualifiedFluxusProperty<double> UsedPiezoAngle { get; private set; }
    public IQualifiedFluxusProperty<double> UsedSoundspeed { get; private set; }
    public IQualifiedFluxusProperty<double> UsedSoundPathLength { get; private set; }
    public IQualifiedFluxusProperty<double> UsedEdgeOffset { get; private set; }

    public IQualifiedFluxusProperty<double> MountingDistance { get; private set; }
    public IBoundedFluxusProperty<uint> MountingSoundPathsNumber { get; private set; }
    public IQualifiedFluxusProperty<double> MountingCableLength { get; private set; }

    #region Data

    /// <summary>
    /// This is the structure every property lambda reads and writes. It is set once in the
    /// constructor, and because the lambdas reach it through this field, writes change the same
    /// instance the caller passed in.
    /// </summary>
    private readonly PhysicalChannelTransducer m_Transducer;

    #endregion
  }
}
