/*
 * Wraps one generated physical-channel corrections chunk as named, typed properties whose setters
 * and getters read and write the chunk's fields in place. The constructor first replaces each
 * missing sub-object of the chunk with a new one. It then builds the multi-point calibration and
 * analytics correction sub-components over those sub-objects. Last, it creates the properties for
 * pre-profile calibration, channel weighting and pipe-wall calibration. Every closure reaches
 * through m_PhysicalChannelCorrections when it is called, so the chunk is state shared by this
 * wrapper and both sub-components.
 */
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common
{
   internal class PhysicalChannelCorrections : ModelBase,
      IPhysicalChannelCorrections
   {
      /// <summary>
      /// Generated chunk that all property closures and both sub-components read and write; the
      /// constructor itself changes it by filling in null sub-objects.
      /// </summary>
      private readonly Generated.PhysicalChannelCorrections m_PhysicalChannelCorrections;
      private readonly IMultiPointCalibration m_MultiPointCalibration;
      private readonly IAnalyticsCorrection m_AnalyticsCorrection;
#region CTor
      /// <summary>
      /// globalMeasuring goes only to the multi-point calibration, while dataChangedHandler goes to
      /// the base class and to both sub-components.
      /// </summary>
      public PhysicalChannelCorrections(Generated.PhysicalChannelCorrections physicalChannelCorrections,
                                                IMeasuring globalMeasuring, DataChangedHandler dataChangedHandler)
         : base(dataChangedHandler)
      {
         m_PhysicalChannelCorrections = physicalChannelCorrections;

         // Defensive programming: Kernel seems to not deliver complete chunk at the moment
         if (m_PhysicalChannelCorrections.MultiPointCalibration == null)
         {
            m_PhysicalChannelCorrections.MultiPointCalibration = new PhysicalChannelCorrectionsMultiPointCalibration();
         }

         // Built straight after its own null check, so the sub-component is always handed a
         // non-null sub-object of the chunk.
         m_MultiPointCalibration = new MultiPointCalibration(m_PhysicalChannelCorrections.MultiPointCalibration,
                                                             globalMeasuring, dataChangedHandler);

         if (m_PhysicalChannelCorrections.PreProfileCalibration == null)
         {
            m_PhysicalChannelCorrections.PreProfileCalibration = new PhysicalChannelCorrectionsPreProfileCalibration();
         }

         if (m_PhysicalChannelCorrections.ChannelWeighting == null)
         {
            m_PhysicalChannelCorrections.ChannelWeighting = new PhysicalChannelCorrectionsChannelWeighting();
         }

         if (m_PhysicalChannelCorrections.LwtPipeWallCalibration == null)
         {
            m_PhysicalChannelCorrections.LwtPipeWallCalibration = new PhysicalChannelCorrectionsLwtPipeWallCalibration();
         }

         if (m_PhysicalChannelCorrections.AnalyticsCorrection == null)
         {
            m_PhysicalChannelCorrections.AnalyticsCorrection = new Generated.AnalyticsCorrection();
         }

         // This check must stay below the LwtPipeWallCalibration check, because a chunk without
         // that sub-object would throw a NullReferenceException here; a missing material becomes
         // descriptor 0 and hash 0.
         if (m_PhysicalChannelCorrections.LwtPipeWallCalibration.WallMaterial == null)
         {
            m_PhysicalChannelCorrections.LwtPipeWallCalibration.WallMaterial = new DescAndHash {Desc = 0, Hash = 0};
         }

         //Sub-components (must be initialized first!)
         m_AnalyticsCorrection = new AnalyticsCorrection(m_PhysicalChannelCorrections.AnalyticsCorrection,
                                                         dataChangedHandler);

         // Own Properties
         CorrectionsPreProfileCalibrationUsageEnum =
            new FluxusProperty<EUsage>("CorrectionsPreProfileCalibrationUsageEnum",
                                       v => SetValue(ref m_PhysicalChannelCorrections.PreProfileCalibration.
                                                         Usage_enum, (uint) v),
                                       () => EUsg.From(m_PhysicalChannelCorrections.PreProfileCalibration.Usage_enum),
                                       ArmFluxusDefaults.Usages.PreProfileCalibration.AsEUsage);
         // The slope unit is repackaged as a GPPUnit with an empty name but the same factor,
         // offset and decimal places, whereas the offset property below uses its predefined
         // velocity unit directly.
         var unit = Units.SlopePerTime.OnePerSecond3Prec;
         CorrectionsPreProfileCalibrationSlope =
            new QualifiedFluxusProperty<double>(
               "CorrectionsPreProfileCalibrationSlope",
               v => SetValue(ref m_PhysicalChannelCorrections.PreProfileCalibration.Slope, v),
               () => m_PhysicalChannelCorrections.PreProfileCalibration.Slope,
               ArmFluxusDefaults.MinMax.CalPreProfileSlope.AsDouble,
               new GPPUnit(string.Empty, unit.Factor, unit.Offset, unit.DecimalPlaces),
               ArmFluxusDefaults.Values.User.DoubleOne);
         CorrectionsPreProfileCalibrationOffset =
            new QualifiedFluxusProperty<double>(
               "CorrectionsPreProfileCalibrationOffset",
               v => SetValue(ref m_PhysicalChannelCorrections.PreProfileCalibration.Offset, v),
               () => m_PhysicalChannelCorrections.PreProfileCalibration.Offset,
               ArmFluxusDefaults.MinMax.CalPreProfileOffset.AsDouble,
               Units.FlowVelocity.MetersPerSecond2Prec,
               ArmFluxusDefaults.Values.User.DoubleZero);
         // Like the pre-profile usage, the enum is stored as uint on write and turned back through
         // EUsg.From on read, so both directions must agree on the numeric values.
         ChannelWeightingUsageEnum =
            new FluxusProperty<EUsage>("ChannelWeightingUsageEnum",
                                       v => SetValue(ref m_PhysicalChannelCorrections.ChannelWeighting.Usage_enum,
                                                     (uint) v),
                                       () => EUsg.From(m_PhysicalChannelCorrections.ChannelWeighting.Usage_enum),
                                       ArmFluxusDefaults.Usages.ChannelWeighting.AsEUsage);
         // Bounded by the channel-weighting min/max and defaulting to one, so an unchanged factor
         // of 1 leaves the channel's weight as it is.
         ChannelWeightingFactor = new BoundedFluxusProperty<double>(
            "ChannelWeightingFactor",
            v => SetValue(ref m_PhysicalChannelCorrections.ChannelWeighting.Factor, v),
            () => m_PhysicalChannelCorrections.ChannelWeighting.Factor,
            ArmFluxusDefaults.MinMax.CalChannelWichtung.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleOne);
         LwtPipeWallCalibrationUsageEnum =
            new FluxusProperty<EUsage>("LwtPipeWallCalibrationUsageEnum",
                                       v => SetValue(ref m_PhysicalChannelCorrections.LwtPipeWallCalibration.Usage_enum,
                                                     (uint) v),
                                       () => EUsg.From(m_PhysicalChannelCorrections.LwtPipeWallCalibration.Usage_enum),
                                       ArmFluxusDefaults.Usages.LwtPipeWallCalibration.AsEUsage);
         // Same bounded pattern as the channel weighting factor, with its own min/max and a
         // default of one.
         LwtPipeWallCalibrationFactor = new BoundedFluxusProperty<double>(
            "LwtPipeWallCalibrationFactor",
            v => SetValue(ref m_PhysicalChannelCorrections.LwtPipeWallCalibration.Factor, v),
            () => m_PhysicalChannelCorrections.LwtPipeWallCalibration.Factor,
            ArmFluxusDefaults.MinMax.CalLwtPipeCalibration.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleOne);
         // Unlike the other properties, both accessors are the methods below, and the default
         // container is handed the getter itself rather than a fixed value.
         LwtPipeWallCalibrationMaterial = new FluxusProperty<IDescriptorAndHash>("LwtPipeWallCalibrationMaterial",
                                                                                 SetLwtPipeWallCalibrationMaterial,
                                                                                 GetLwtPipeWallCalibrationMaterial,
                                                                                 new CustomDefaultContainer<IDescriptorAndHash>(GetLwtPipeWallCalibrationMaterial));
      }
#endregion

      public IFluxusProperty<EUsage> CorrectionsPreProfileCalibrationUsageEnum { get; private set; }

      public IQualifiedFluxusProperty<double> CorrectionsPreProfileCalibrationSlope { get; private set; }

      public IQualifiedFluxusProperty<double> CorrectionsPreProfileCalibrationOffset { get; private set; }

      public IFluxusProperty<EUsage> ChannelWeightingUsageEnum { get; private set; }

      public IBoundedFluxusProperty<double> ChannelWeightingFactor { get; private set; }

      public IFluxusProperty<EUsage> LwtPipeWallCalibrationUsageEnum { get; private set; }

      public IBoundedFluxusProperty<double> LwtPipeWallCalibrationFactor { get; private set; }

      // Wall Material

      private void SetLwtPipeWallCalibrationMaterial(IDescriptorAndHash descAndHash)
      {
         // Descriptor and hash are written through two separate SetValue calls, so the stored
         // material is updated field by field rather than replaced as one object.
         SetValue(ref m_PhysicalChannelCorrections.LwtPipeWallCalibration.WallMaterial.Desc,
                  descAndHash.Descriptor);
         SetValue(ref m_PhysicalChannelCorrections.LwtPipeWallCalibration.WallMaterial.Hash, descAndHash.Hash);
      }

      /// <summary>
      /// Every call creates a new DescriptorAndHash over the chunk's current WallMaterial object
      /// and the shared change handler; the constructor guarantees WallMaterial is not null here.
      /// </summary>
      private IDescriptorAndHash GetLwtPipeWallCalibrationMaterial()
      {
         return
            new DescriptorAndHash(m_PhysicalChannelCorrections.LwtPipeWallCalibration.WallMaterial, m_DataChangedHandler);
      }

      public IFluxusProperty<IDescriptorAndHash> LwtPipeWallCalibrationMaterial { get; private set; }

#region Sub-Components

      /// <summary>
      /// ExpandableObjectConverter lets a property grid show the sub-component's own properties
      /// under an expandable node instead of a single text value.
      /// </summary>
      [TypeConverter(typeof (ExpandableObjectConverter))]
      public IMultiPointCalibration MultiPointCalibration
      {
         get { return m_MultiPointCalibration; }
      }

      /// <summary>
      /// Returns the wrapper built in the constructor over the chunk's AnalyticsCorrection
      /// sub-object, so both share the same data.
      /// </summary>
      [TypeConverter(typeof (ExpandableObjectConverter))]
      public IAnalyticsCorrection AnalyticsCorrection
      {
         get { return m_AnalyticsCorrection; }
      }

#endregion
   }
}
