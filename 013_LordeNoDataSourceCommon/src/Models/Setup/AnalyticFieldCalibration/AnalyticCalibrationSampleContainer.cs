/*
 * Builds a read-only view of one stored analytic calibration run. Plain fields are copied at
 * construction. The used correction is wrapped with no change handler, so edits to it notify
 * nobody. The fluid is looked up by descriptor among the supplied user fluids.
 */
using System ;
using System.Collections.Generic ;
using System.Linq ;
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;
using LordeNo.DataSource.Common.Generated ;
using static LordeNo.Definitions.Units ;

namespace LordeNo.DataSource.Common.Models.Setup.AnalyticFieldCalibration
   {
   internal class AnalyticCalibrationSampleContainer : IAnalyticCalibrationSampleContainer
      {
      public AnalyticCalibrationSampleContainer ( Generated.AnalyticCalibrationSampleContainer generated , IEnumerable < IUserFluid > availiableUserFluids )
         {
         MeasurementStart = generated.MeasurementStart ;
         MeasurementPointName = generated.MeasurementPointName ;
         MeasurementPointId = generated.MeasurementPointID ;
         PhysicalChannel = generated.Channel ;
         UsedCorrection = new AnalyticsCorrection ( generated.UsedCorrection , null ) ;

         // The first fluid whose descriptor equals the stored Desc wins. With no match, Fluid is
         // an empty Optional and each sample is built with a null fluid.
         var foundFluid = availiableUserFluids.FirstOrDefault ( f => f.DescriptorAndHash.Descriptor == generated.Fluid.Desc ) ;
         Fluid = new Optional < IUserFluid > ( foundFluid , foundFluid != null ) ;
         // ToArray builds every sample once, here, rather than on each enumeration of Samples.
         Samples = generated.Samples.Select ( s => new AnalyticCalibrationSample ( s , foundFluid ) ).ToArray ( ) ;
         }
      public DateTime MeasurementStart
         {
         get ;
         private set ;
         }
      public string MeasurementPointName
         {
         get ;
         private set ;
         }
      public string MeasurementPointId
         {
         get ;
         private set ;
         }
      public string PhysicalChannel
         {
         get ;
         private set ;
         }
      public Optional < IUserFluid > Fluid
         {
         get ;
         private set ;
         }
      public IAnalyticsCorrection UsedCorrection
         {
         get ;
         private set ;
         }
      public IEnumerable < IAnalyticCalibrationSample > Samples
         {
         get ;
         private set ;
         }
      }
   }
