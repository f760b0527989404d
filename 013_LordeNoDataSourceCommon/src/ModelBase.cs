/*
 * Base class for the setup wrappers. It holds an optional change callback and gives subclasses
 * SetValue and SetBitValue, which write a field by reference and report ChangedCurrentSetup
 * through FireChanged. It also offers static bit helpers for uint flag words, and a reflection
 * helper that builds an object with its public fields filled in.
 */
using System ;
using System.Collections.Generic ;
using System.Reflection ;
using LordeNo.Contracts.DataSource ;
using LordeNo.DataSource.Common.Models ;

namespace LordeNo.DataSource.Common
   {
   internal abstract class ModelBase
      {
      protected DataChangedHandler m_DataChangedHandler ;
      public ModelBase ( )
         {
         m_DataChangedHandler = null ;
         }
      public ModelBase ( DataChangedHandler dataChangedHandler )
         {
         m_DataChangedHandler = dataChangedHandler ;
         }
      /// <summary>
      /// Bits count from 0 at the least significant end. C# takes uint shift counts modulo 32, so
      /// bit 32 addresses bit 0. Example: IsBitOn(6, 1) shifts 0b110 down to 0b11 and tests the low
      /// bit, giving true.
      /// </summary>
      public static bool IsBitOn ( uint value , byte bit )
         {
         return ( ( value >> bit ) & 0x1 ) == 1 ;
         }
      public static bool IsBitOff ( uint value , byte bit )
         {
         return ( ( value >> bit ) & 0x1 ) == 0 ;
         }
      public static uint SetBit ( uint value , byte bit )
         {
         return SetBit ( value , bit , true ) ;
         }
      /// <summary>
      /// Example: SetBit(4, 0) gives 4 | 1 = 5, and SetBit(5, 2, false) goes to ClearBit, giving 5
      /// &amp; ~4 = 1.
      /// </summary>
      public static uint SetBit ( uint value , byte bit , bool isOn )
         {
         if ( !isOn )
            {
            return ClearBit ( value , bit ) ;
            }
         else
            {
            return value | ( (uint)( 1 << bit ) ) ;
            }
         }
      public static uint ClearBit ( uint value , byte bit )
         {
         return value & ( ~( (uint)( 1 << bit ) ) ) ;
         }

      protected static string CheckNullString ( string s )
         {
         if ( s == null )
            {
            return string.Empty ;
            }
         return s ;
         }

      /// <summary>
      /// Unlike SetValue, this raises the change notification even when the bit already had the
      /// requested state.
      /// </summary>
      protected void SetBitValue ( ref uint propertyField , byte bit , bool on )
         {
         propertyField = ModelBase.SetBit ( propertyField , bit , on ) ;
         FireChanged ( EDeviceDataChangeAction.ChangedCurrentSetup ) ;
         }

      protected void SetValue < T > ( ref T xmlValue , T newValue )
         {
         // Equal values return before any assignment or notification, so setting a property to its
         // current value is silent.
         if ( EqualityComparer < T > .Default.Equals ( xmlValue , newValue ) )
            {
            return ;
            }
         xmlValue = newValue ;
         FireChanged ( EDeviceDataChangeAction.ChangedCurrentSetup ) ;
         }
      protected virtual void FireChanged ( EDeviceDataChangeAction action )
         {
         if ( m_DataChangedHandler == null )
            {
            return ;
            }
         m_DataChangedHandler ( action ) ;
         }
      /// <summary>
      /// Strings become empty and arrays zero-length. Other types are created with
      /// Activator.CreateInstance, and value types are returned as built. For classes, every public
      /// field, including static ones since GetFields is called without flags, is replaced by a
      /// recursively built value, so nested class fields end up non-null.
      /// </summary>
      public static object CreateInstanceAndInitFields ( Type type )
         {
         if ( type == typeof ( string ) )
            {
            return string.Empty ;
            }
         if ( type.IsArray )
            {
            var array = Array.CreateInstance ( type.GetElementType ( ) , 0 ) ;
            return array ;
            }
         var arg = Activator.CreateInstance ( type ) ;
         if ( !type.IsClass )
            {return arg;
            }
         var lFields = arg.GetType ( ).GetFields ( ) ;
         if ( lFields.Length == 0 )
            {
            return arg;
            }
         foreach ( var lFieldInfo in lFields )
            {
            var fieldValue = CreateInstanceAndInitFields ( lFieldInfo.FieldType ) ;
            lFieldInfo.SetValue ( arg , fieldValue ) ;
            }
         return arg ;
         }
      }
   }
