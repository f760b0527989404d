using System;
using System.Runtime.InteropServices;

namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// The offset comments assume packing with no padding; inserting or resizing any field moves
    /// every later offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    internal struct tGS_MainDeviceModeBI
    {
        // GS_MainDeviceMode: global setup to enable and disable playing
        internal UInt32 InfoOptBits;
        // programm protection code
        internal byte ProgProtectEnabled;       // 14
        /// <summary>
        /// The protection code is six bytes at offsets 16 to 21, with one byte held on each side of
        /// it.
        /// </summary>
        internal byte PPC_ByteBefore;           // 15
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        internal byte[] ProgProtectCode;        // 16 .. 21
        internal byte PPC_ByteAfter;            // 22

        // measure systems:
        internal byte GasMeasureEnabled;        // 23
        internal byte HPIMeasureEnabled;        // 24
        internal byte ConcentrationMeasEnabled; // 25
        internal byte Reserved_0;               // 26
        // pig systems:
        internal byte PigDetectionEnabled;      // 27
        // flow direction
        internal byte FlowDirectionModeEnabled; // 28
        // special injector
        internal byte WaveInjectorEnabled;      // 29
        internal byte FastFoodEnabled;          // 30
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        internal byte[] Reserved_1;             // 31..62
        // != 0: start measuring when power is on
        internal byte MeasureOnPowerOnEnabled;  // 63
        // != 0: ask the BMS to start trace and ==0: send BMS offline immediately
        internal byte AskForBMSWaitEnabled;     // 64
        // Gasnorm Temperatur und Druck
        internal tNormConditionsBI NormConditionsGas;     //  65
        // during Error will the currentloops been active
        internal byte CurrentLoopsActiveEnabled;// 73
        internal byte AutoLightOffEnabled;      // 74
        internal tNormConditionsBI NormConditionsHPI;       // 75
        internal tNormConditionsBI NormConditionsAnalytics; // 83
        /// <summary>
        /// The reserved bytes run from 91 to 137, which is 47 bytes, matching SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 47)]
        internal byte[] Reserved;               // 91 .. 137
    }
}
