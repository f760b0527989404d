/*
 * Wraps one generated channel alarm record and exposes each of its settings as a property object
 * that holds a setter and a getter over the record's fields. Every setter goes through
 * ModelBase.SetValue. Writing an unchanged value does nothing, while a real change is written into
 * the shared record and reported to the constructor's handler as ChangedCurrentSetup. Getters read
 * the record directly, so changes made to the same record elsewhere show up at once. Identifier is
 * the value AlarmIdentifier.GetAlarm compares by reference to find this alarm in a channel.
 */
using LordeNo.Contracts.Common ;
using LordeNo.DataSource.Common.Generated ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;
using LordeNo.DataSource.ArmFluxus ;
using Units = LordeNo.Definitions.Units ;

namespace LordeNo.DataSource.Common
   {
   internal class Alarm : ModelBase , IAlarm
      {
      private readonly Generated.ChannelAlarmsAlarm m_Alarm ;
      /// <summary>
      /// The record is kept by reference, not copied, so every property reads and writes the
      /// caller's object. alarmIdentifier is stored exactly as given, because GetAlarm only matches
      /// this alarm through that same instance.
      /// </summary>
      public Alarm ( IAlarmIdentifier alarmIdentifier , Generated.ChannelAlarmsAlarm channelAlarm , DataChangedHandler dataChangedHandler ) : base ( dataChangedHandler )
         {
         m_Alarm = channelAlarm ;
         Identifier = alarmIdentifier ;
         IsEnabled = new Models.FluxusProperty < bool > ( "IsEnabled" ,
            v => SetValue ( ref m_Alarm.Enabled , v ) ,
            ( ) => m_Alarm.Enabled ) ;
         SourceItemId = new Models.FluxusPropertyWithString ( "SourceItemId" ,
            v => SetValue ( ref m_Alarm.SourceItemRID , v ) ,
            ( ) => m_Alarm.SourceItemRID ,
            4 ) ;
         // Function is stored as a uint. The getter keeps only the low byte before converting, so
         // a stored 0x105 reads back as enum value 5. The setter widens the enum back to uint.
         Function = new Models.FluxusProperty < EAlarmFunction > ( "Function" ,
            v => SetValue ( ref m_Alarm.Function_ENUM , (uint)v ) ,
            ( ) => (EAlarmFunction)(byte)m_Alarm.Function_ENUM ) ;
         // Unlike the other properties, Mode's last argument is a CustomDefaultContainer holding
         // EAlarmMode.ABS rather than a value from ArmFluxusDefaults.Values.
         Mode = new Models.FluxusProperty < EAlarmMode > ( "Mode" ,
            v => SetValue ( ref m_Alarm.Mode_ENUM , (uint)v ) ,
            ( ) => (EAlarmMode)(byte)m_Alarm.Mode_ENUM ,
            new CustomDefaultContainer < EAlarmMode > ( EAlarmMode.ABS ) ) ;
         Trigger = new Models.FluxusProperty < double > ( "Trigger" ,
            v => SetValue ( ref m_Alarm.Trigger , v ) ,
            ( ) => m_Alarm.Trigger ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         Hysterese = new Models.FluxusProperty < double > ( "Hysterese" ,
            v => SetValue ( ref m_Alarm.Hysterese , v ) ,
            ( ) => m_Alarm.Hysterese ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         // The three interval properties also take a MinMax range from ArmFluxusDefaults and the
         // Seconds0Prec time unit, besides the same zero default that Trigger and Hysterese use.
         HoldInterval = new Models.QualifiedFluxusProperty < double > ( "HoldInterval" ,
            v => SetValue ( ref m_Alarm.HoldInterval , v ) ,
            ( ) => m_Alarm.HoldInterval ,
            ArmFluxusDefaults.MinMax.AlarmHoldInterval.AsDouble ,
            Units.Time.Seconds0Prec ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         GlitchInterval = new Models.QualifiedFluxusProperty < double > ( "GlitchInterval" ,
            v => SetValue ( ref m_Alarm.GlitchInterval , v ) ,
            ( ) => m_Alarm.GlitchInterval ,
            ArmFluxusDefaults.MinMax.AlarmGlitchInterval.AsDouble ,
            Units.Time.Seconds0Prec ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         FailDelay = new Models.QualifiedFluxusProperty < double > ( "FailDelay" ,
            v => SetValue ( ref m_Alarm.FailDelay , v ) ,
            ( ) => m_Alarm.FailDelay ,
            ArmFluxusDefaults.MinMax.AlarmFailDelay.AsDouble ,
            Units.Time.Seconds0Prec ,
            ArmFluxusDefaults.Values.User.DoubleZero ) ;
         }
      public IAlarmIdentifier Identifier
         {
         get ;
         private set ;
         }
      public IFluxusProperty < bool > IsEnabled
         {
         get ;
         private set ;
         }
      public IFluxusPropertyWithString SourceItemId
         {
         get ;
         private set ;
         }
      public IFluxusProperty < EAlarmFunction > Function
         {
         get ;
         private set ;
         }
      public IFluxusProperty < EAlarmMode > Mode
         {
         get ;
         private set ;
         }
      public IFluxusProperty < double > Trigger
         {
         get ;
         private set ;
         }
      public IFluxusProperty < double > Hysterese
         {
         get ;
         private set ;
         }
      public IQualifiedFluxusProperty < double > HoldInterval
         {
         get ;
         private set ;
         }
      public IQualifiedFluxusProperty < double > GlitchInterval
         {
         get ;
         private set ;
         }
      public IQualifiedFluxusProperty < double > FailDelay
         {
         get ;
         private set ;
         }
      }
   }
