/*
 * Exposes a generated analytics correction record as four property objects. Each setter first sets
 * the matching ...Specified flag to true and then writes through ModelBase.SetValue. Because the
 * flag is set before the equality check, writing a value equal to the current one still turns the
 * flag on, but raises no change notification. Getters read the record fields directly and ignore
 * the flags.
 */
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;
using Generated = LordeNo.DataSource.Common.Generated ;
using Units = LordeNo.Definitions.Units ;
using LordeNo.DataSource.ArmFluxus ;

namespace LordeNo.DataSource.Common
   {
   internal class AnalyticsCorrection : ModelBase , IAnalyticsCorrection
      {

      private readonly Generated.AnalyticsCorrection m_Correction ;

      public AnalyticsCorrection ( Generated.AnalyticsCorrection correction , DataChangedHandler dataChangedHandler ) : base ( dataChangedHandler )
         {
         m_Correction = correction ;
         // Both sound-speed coefficients take the WithoutBounds range, the MeterPerSecond2Prec
         // sound-speed unit and a zero default.
         SoundspeedCalibrationCoeff0 = new Models.QualifiedFluxusProperty < double > ( "SoundspeedCalibrationCoeff0" ,
            v => { m_Correction.SoundSpeedCoeff0Specified = true ;  SetValue ( ref m_Correction.SoundSpeedCoeff0 , v ) ; } ,
            ( ) => m_Correction.SoundSpeedCoeff0 ,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble ,
            Units.SoundSpeed.MeterPerSecond2Prec ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         SoundspeedCalibrationCoeff1 = new Models.QualifiedFluxusProperty < double > ( "SoundspeedCalibrationCoeff1" ,
            v => { m_Correction.SoundSpeedCoeff1Specified = true ; SetValue ( ref m_Correction.SoundSpeedCoeff1 , v ) ; } ,
            ( ) => m_Correction.SoundSpeedCoeff1 ,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble ,
            Units.SoundSpeed.MeterPerSecond2Prec ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         // ResultOffset is a bounded rather than qualified property. It takes the unbounded range
         // and a zero default but, unlike the coefficients, no unit.
         ResultOffset = new Models.BoundedFluxusProperty < double > ( "ResultOffset" ,
            v => { m_Correction.ResultOffsetSpecified = true; SetValue ( ref m_Correction.ResultOffset , v ) ; } ,
            ( ) => m_Correction.ResultOffset ,
            ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         // The setter stores the enum as a raw uint, while the getter turns the stored uint back
         // into an EUsage through EUsg.From. The default is the AnalyticCorrection usage.
         UsageEnum = new Models.FluxusProperty < EUsage > ( "UsageEnum" ,
           v => { m_Correction.Usage_enumSpecified = true ; SetValue ( ref m_Correction.Usage_enum , (uint)v ) ; } ,
           ( ) => EUsg.From ( m_Correction.Usage_enum ) ,
           ArmFluxusDefaults.Usages.AnalyticCorrection.AsEUsage ) ;
         }


      public IQualifiedFluxusProperty < double > SoundspeedCalibrationCoeff0
         {
         get ;
         private set ;
         }
      public IQualifiedFluxusProperty < double > SoundspeedCalibrationCoeff1
         {
         get ;
         private set ;
         }
      public IBoundedFluxusProperty < double > ResultOffset
         {
         get ;
         private set ;
         }
      public IFluxusProperty < EUsage > UsageEnum
         {
         get ;
         private set ;
         }
      }
   }
