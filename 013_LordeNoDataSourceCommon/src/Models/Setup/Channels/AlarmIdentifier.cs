/*
 * Names one alarm slot together with its logger column, and finds that slot's alarm in a channel.
 */
using System ;
using System.Linq ;
using LordeNo.Contracts.Common ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;

namespace LordeNo.DataSource.Common.Models.Setup.Channels
   {
   internal class AlarmIdentifier : IAlarmIdentifier
      {
      public AlarmIdentifier ( string name , ELoggerCol loggerCol )
         {
         m_LoggerCol = loggerCol ;
         Name = name ;
         }
      public string Name
         {
         get ;
         private set ;
         }
      private bool FilterPredicate ( IAlarm alarm )
         {
         // == on interface types compares references, so only alarms built with this very instance
         // match.
         return alarm.Identifier == this ;
         }
      public IAlarm GetAlarm ( IChannel channel )
         {
         // Single throws InvalidOperationException if the channel holds no matching alarm or more
         // than one.
         return channel.Alarms.Single ( FilterPredicate ) ;
         }
      private readonly ELoggerCol m_LoggerCol;
      public ELoggerCol LoggerCol
         {
         get { return m_LoggerCol ; }
         }

      public override string ToString ( )
         {
         return Name ;
         }
      }
   }
