/*
 * Exposes one generated profile-correction chunk as typed properties, each tied to exactly one
 * field of the chunk by a setter and a getter closure. Usage and interpolation type are enums held
 * as uint. The Reynolds limits, the laminar factor and eight LT coefficients are doubles with no
 * bounds, and the disturbance source distance carries a length unit. Unlike the physical-channel
 * corrections wrapper, this constructor fills in nothing: the chunk is used exactly as passed in,
 * and every closure reads it only when called.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common
{
   internal class PhysicalChannelProfileCorrections : ModelBase,
      IPhysicalChannelProfileCorrections
   {
      /// <summary>
      /// Chunk shared by all property closures; it is assigned once and never replaced.
      /// </summary>
      private readonly Generated.PhysicalChannelProfileCorr m_PhysicalChannelProfileCorrections;

#region CTor

      public PhysicalChannelProfileCorrections(Generated.PhysicalChannelProfileCorr physicalChannelProfileCorr, 
                                                DataChangedHandler dataChangedHandler)
         : base(dataChangedHandler)
      {
         m_PhysicalChannelProfileCorrections = physicalChannelProfileCorr;

         // The usage is written as uint and read back through EUsg.From, so the numeric values on
         // both sides must match the EUsage members.
         Usage = new FluxusProperty<EUsage>("Usage",
                                            v => SetValue(ref m_PhysicalChannelProfileCorrections.Usage_enum,
                                                          (uint) v),
                                            () => EUsg.From(m_PhysicalChannelProfileCorrections.Usage_enum),
                                            ArmFluxusDefaults.Usages.ProfileCorr.AsEUsage);

         // Read by a plain cast rather than a mapping helper, so a stored number that matches no
         // member still comes back as that numeric enum value; Linear is the default.
         TypeOfInterpolationEnum = new FluxusProperty<EInterpolationType>(
            "TypeOfInterpolationEnum",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.TypeOfInterpolation_ENUM, (uint) v),
            () => (EInterpolationType) m_PhysicalChannelProfileCorrections.TypeOfInterpolation_ENUM,
            new CustomDefaultContainer<EInterpolationType>(EInterpolationType.Linear));
         // Both Reynolds properties use WithoutBounds; the laminar one defaults to the lower
         // Reynolds limit and the turbulent one below to the upper limit.
         ReynoldLaminar = new BoundedFluxusProperty<double>(
            "ReynoldLaminar",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.Reynold_laminar, v),
            () => m_PhysicalChannelProfileCorrections.Reynold_laminar,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.ReynMinLimit.AsDouble);
         ReynoldTurbolent = new BoundedFluxusProperty<double>(
            "ReynoldTurbolent",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.Reynold_turbolent, v),
            () => m_PhysicalChannelProfileCorrections.Reynold_turbolent,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.ReynMaxLimit.AsDouble);
         // No bounds, with the laminar factor default from the defaults table.
         KLaminar = new BoundedFluxusProperty<double>(
            "KLaminar",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.K_Laminar, v),
            () => m_PhysicalChannelProfileCorrections.K_Laminar,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.LaminarKalfaktor.AsDouble);
         // LTCoeffs0 to LTCoeffs7 follow one pattern, each mapping to the LT_Coeffs field of the
         // same index with no bounds and a default of zero; adding a coefficient needs its own
         // chunk field, construction here and a declaration below.
         LTCoeffs0 = new BoundedFluxusProperty<double>(
            "LTCoeffs0",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_0_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_0_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs1 = new BoundedFluxusProperty<double>(
            "LTCoeffs1",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_1_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_1_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs2 = new BoundedFluxusProperty<double>(
            "LTCoeffs2",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_2_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_2_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs3 = new BoundedFluxusProperty<double>(
            "LTCoeffs3",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_3_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_3_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs4 = new BoundedFluxusProperty<double>(
            "LTCoeffs4",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_4_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_4_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs5 = new BoundedFluxusProperty<double>(
            "LTCoeffs5",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_5_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_5_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs6 = new BoundedFluxusProperty<double>(
            "LTCoeffs6",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_6_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_6_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         LTCoeffs7 = new BoundedFluxusProperty<double>(
            "LTCoeffs7",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.LT_Coeffs_7_, v),
            () => m_PhysicalChannelProfileCorrections.LT_Coeffs_7_,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
         // Qualified with a length unit in meters without a precision setting, no bounds and a
         // default of zero.
         DisturbSourceDistance = new QualifiedFluxusProperty<double>(
            "DisturbSourceDistance",
            v => SetValue(ref m_PhysicalChannelProfileCorrections.DisturbSourceDistance, v),
            () => m_PhysicalChannelProfileCorrections.DisturbSourceDistance,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
            Units.Length.MetersNoPrec,
            ArmFluxusDefaults.Values.User.DoubleZero);
      }

#endregion

      public IFluxusProperty<EUsage> Usage { get; private set; }

      /// <summary>
      /// Getter returns the raw cast of TypeOfInterpolation_ENUM, so its value may fall outside the
      /// declared EInterpolationType members.
      /// </summary>
      public IFluxusProperty<EInterpolationType> TypeOfInterpolationEnum { get; private set; }

      public IBoundedFluxusProperty<double> ReynoldLaminar { get; private set; }

      public IBoundedFluxusProperty<double> ReynoldTurbolent { get; private set; }

      public IBoundedFluxusProperty<double> KLaminar { get; private set; }

      /// <summary>
      /// The LT coefficient properties are declared in index order, matching the LT_Coeffs fields
      /// they wrap one to one.
      /// </summary>
      public IBoundedFluxusProperty<double> LTCoeffs0 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs1 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs2 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs3 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs4 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs5 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs6 { get; private set; }

      public IBoundedFluxusProperty<double> LTCoeffs7 { get; private set; }

      /// <summary>
      /// Qualified rather than bounded, so it carries a unit alongside its value.
      /// </summary>
      public IQualifiedFluxusProperty<double> DisturbSourceDistance { get; private set; }
   }
}
