/*
 * Maps a raw device usage code to the contract's EUsage. Only the plain off and on codes become
 * Off and On; every other code, listed or not, becomes FactoryDefault.
 */
using System;

using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus.Raw;


namespace LordeNo.DataSource.ArmFluxus
{
    internal class EUsg
    {
        /// <summary>
        /// The wider overloads keep only the low eight bits, so 257 is handled the same way as 1.
        /// </summary>
        public static EUsage From(int i) => From((byte)i);
        public static EUsage From(UInt32 i) => From((byte)i);
        public static EUsage From(byte i)
        {
            switch ((tEnumUsage)i)
            {
                case tEnumUsage.EnumUsageDefault: return EUsage.FactoryDefault;      
                case tEnumUsage.EnumUsageOff: return EUsage.Off;            
                case tEnumUsage.EnumUsageOn: return EUsage.On;             
                case tEnumUsage.EnumUsageAuto: return EUsage.FactoryDefault;          
                case tEnumUsage.EnumUsageOffDefault: return EUsage.FactoryDefault;   
                case tEnumUsage.EnumUsageOnDefault: return EUsage.FactoryDefault;  
                default: return EUsage.FactoryDefault;
            }
        }
    }
}
