/*
 * Wraps the low-cut section of a BTU record as two property objects, a usage enum and a
 * temperature difference. Both write through SetValue, so only real changes are reported.
 */
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;
using LordeNo.DataSource.ArmFluxus ;

namespace LordeNo.DataSource.Common
   {
   internal class TempDiffLowCut : ModelBase , IThermalLowCut
      {
      private readonly Generated.PhysicalChannelBTUTempDiffLowCut m_TempDiffLowCut ;
      public TempDiffLowCut ( Generated.PhysicalChannelBTUTempDiffLowCut tempDiffLowCut , DataChangedHandler dataChangedHandler )
         : base ( dataChangedHandler )
         {
         m_TempDiffLowCut = tempDiffLowCut ;
         // The usage is stored as a raw uint and read back through EUsg.From. Its default is the
         // TempDiffLowCut usage.
         Usage = new Models.FluxusProperty < EUsage > ( "Usage" ,
            v => SetValue ( ref m_TempDiffLowCut.Usage_enum , (uint)v ) ,
            ( ) => EUsg.From ( m_TempDiffLowCut.Usage_enum ) ,
            ArmFluxusDefaults.Usages.TempDiffLowCut.AsEUsage ) ;
         // TempDiff's unit is a GPPUnit labelled K that is built here rather than taken from
         // Units. Its range and default come from the thermal low-cut entries of
         // ArmFluxusDefaults.
         TempDiff = new Models.QualifiedFluxusProperty < double > ( "TempDiff" ,
            v => SetValue ( ref m_TempDiffLowCut.TempDiff , v ) ,
            ( ) => m_TempDiffLowCut.TempDiff ,
            ArmFluxusDefaults.MinMax.FluidThermalLowCut.AsDouble ,
            new GPPUnit ( "K" , 1.0 , 0.0 , 2 ) ,
            ArmFluxusDefaults.Values.ThermalLowCut.AsDouble ) ;
         }
      public IFluxusProperty < EUsage > Usage
         {
         get ;
         private set ;
         }
      public IQualifiedFluxusProperty < double > TempDiff
         {
         get ;
         private set ;
         }
      }
   }
