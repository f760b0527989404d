/*
 * Holds the four shared alarm identifiers. GetAlarm matches by reference, so alarms must be
 * created with these exact instances. All lists them in order, R1 to R4.
 */
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;

namespace LordeNo.DataSource.Common.Models.Setup.Channels
   {
   public static class AlarmIds
      {
      public static readonly IAlarmIdentifier R1 = new AlarmIdentifier ( "R1" , ELoggerCol.isR1 ) ;
      public static readonly IAlarmIdentifier R2 = new AlarmIdentifier ( "R2" , ELoggerCol.isR2 ) ;
      public static readonly IAlarmIdentifier R3 = new AlarmIdentifier ( "R3" , ELoggerCol.isR3 ) ;
      public static readonly IAlarmIdentifier R4 = new AlarmIdentifier ( "R4" , ELoggerCol.isR4 ) ;
      public static readonly IAlarmIdentifier[] All = new[] { R1 , R2 , R3 , R4 } ;
      }
   }
