/*
 * Wraps a generated BTU channel record. Three boolean flags are exposed as property objects that
 * default to BoolFalse. The temperature-difference low cut is wrapped in a TempDiffLowCut that
 * gets the same change handler, so edits to the flags and to the low cut all report to one
 * callback.
 */
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;
using LordeNo.DataSource.ArmFluxus ;

namespace LordeNo.DataSource.Common
   {
   internal class Btu : ModelBase , IBtu
      {
      private readonly LordeNo.DataSource.Common.Generated.PhysicalChannelBTU m_Btu ;
      private readonly TempDiffLowCut m_TempDiffLowCut ;
      public Btu ( LordeNo.DataSource.Common.Generated.PhysicalChannelBTU btu , DataChangedHandler dataChangedHandler ) : base ( dataChangedHandler )
         {
         m_Btu = btu ;
         // A missing low-cut section is replaced by a fresh object that is attached to btu, so
         // edits to it are stored in the channel settings.
         var lTempDiffLowCut = btu.TempDiffLowCut ?? ( btu.TempDiffLowCut = new Generated.PhysicalChannelBTUTempDiffLowCut ( ) ) ;
         // The wrapper is built once here, and the TempDiffLowCut property returns this same
         // instance on every read.
         m_TempDiffLowCut = new TempDiffLowCut ( lTempDiffLowCut , dataChangedHandler ) ;
         // Each flag setter writes its record field through SetValue, so only a value that differs
         // raises ChangedCurrentSetup.
         IsTransducerAtSupply = new Models.FluxusProperty < bool > ( "IsTransducerAtSupply" ,
            v => SetValue ( ref m_Btu.isTransducerAtSupply , v ) ,
            ( ) => m_Btu.isTransducerAtSupply ,
            ArmFluxusDefaults.Values.User.BoolFalse ) ;
         IsCoolingSystem = new Models.FluxusProperty < bool > ( "IsCoolingSystem" ,
            v => SetValue ( ref m_Btu.isCoolingSystem , v ) ,
            ( ) => m_Btu.isCoolingSystem ,
            ArmFluxusDefaults.Values.User.BoolFalse ) ;
         IsKeepSign = new Models.FluxusProperty < bool > ( "IsKeepSign" ,
            v => SetValue ( ref m_Btu.isKeepSign , v ) ,
            ( ) => m_Btu.isKeepSign ,
            ArmFluxusDefaults.Values.User.BoolFalse ) ;
         }
      public IFluxusProperty < bool > IsTransducerAtSupply
         {
         get ;
         private set ;
         }
      public IFluxusProperty < bool > IsCoolingSystem
         {
         get ;
         private set ;
         }
      public IFluxusProperty < bool > IsKeepSign
         {
         get ;
         private set ;
         }
      public IThermalLowCut TempDiffLowCut
         {
         get { return m_TempDiffLowCut ; }
         }
      }
   }
