/*
 * Defines value-type layouts for setup records. Explicit-layout structs place two fields at offset
 * 0, so the same bytes can be read through either view. Writing one field changes what the other
 * reads, and nothing records which view is current. Sequential structs use Pack = 1, so fields
 * follow each other with no padding and each struct's size is just the sum of its field sizes.
 */
using System.Runtime.InteropServices;


namespace LordeNo.DataSource.ArmFluxus.Raw
{
    /// <summary>
    /// Reading one field after writing the other reinterprets the same bytes with no conversion or
    /// validation. A raw AsInt16YY value that is not a defined member of com_databits_t still comes
    /// back through Actual as that number. The other pairs below that set a typed field beside a
    /// ushort behave the same way.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_00a28340_f7cd_4905_8c78_da08eefc28d5
    {
        [FieldOffset(0)]
        internal com_databits_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_00bd5c86_bb89_4d7d_8f39_abe9b4dec8a7
    {
        [FieldOffset(0)]
        internal com_parity_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }

    /// <summary>
    /// With Pack = 1 the float follows the byte directly: Enabled sits at offset 0 and Offset at 1,
    /// for a total of 5 bytes instead of the 8 that default alignment would give.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_04ef5b8f_e74c_4abf_9b0d_8a56a8ea31f4
    {
        internal byte Enabled;
        internal float Offset;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_053e59d6_de96_4c72_8f9a_545b4955ec81
    {
        [FieldOffset(0)]
        internal UnitHeat_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_08deecf9_0671_4e72_88ff_a139fa34dc10
    {
        internal uint TimeConst;
        internal float Threshold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_0fca4fae_73f4_4990_9cad_a06a9a6b23a0
    {
        internal float FluidTemperatureMin;
        internal float FluidTemperatureMax;
        internal float FluidPressureMin;
        internal float FluidPressureMax;
        internal float FluidKNZMin;
        internal float FluidKNTMax;
        internal PrimaryMeasResult_t ExpectedFlowIs;
        internal float ExpectedFlowMin;
        internal float ExpectedFlowNom;
        internal float ExpectedFlowMax;
    }

    /// <summary>
    /// Both blocks start at offset 0, so the struct is as large as the bigger of the two. Writing
    /// through one view overwrites the start of the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_111e1fbd_c66e_446f_a49c_caba6aa1b540
    {
        [FieldOffset(0)]
        internal sAllLiquidBI_t AsAllLiquids;
        [FieldOffset(0)]
        internal sHPIFluidBI_t AsHPIFluid;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_15690cd2_dee2_483b_b2c6_937e00670b1d
    {
        [FieldOffset(0)]
        internal tFactoryDefaultUsages FactoryDefaultUsages;
        [FieldOffset(0)]
        internal ushort AsInt16;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_1798f741_57d8_4776_be66_f33147657462
    {
        [FieldOffset(0)]
        internal LTI_TypeOfInterpolation_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_1a03251f_6bd2_4faa_8cf9_a6fa27cbb447
    {
        internal ClipMode_t Mode;
        internal float Value;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_245799b9_121c_476d_944d_e244d1413667
    {
        [FieldOffset(0)]
        internal UnitVolume_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_26849a50_7fad_4cad_9703_49c33a38486a
    {
        [FieldOffset(0)]
        internal com_baudrate_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_333f976f_4ea7_41c1_872b_b19f34313b65
    {
        internal float Dispersion;
        internal tEnumUsage Usage;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_33957afd_3c22_4595_9635_742ea95ed235
    {
        internal tBI_DescAndHash DescAndHash;
        /// <summary>
        /// ByValArray with SizeConst 16 marshals Name as 16 bytes stored inline after DescAndHash.
        /// In managed memory it is an array reference, which is null in a default-initialized
        /// struct until assigned.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] Name;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_373fa3ab_4b6d_405d_8b8e_126eaba64b04
    {
        [FieldOffset(0)]
        internal com_baudrate_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct Anonymous_488628cd_914e_408d_9858_9d6d763269cf
    {
        internal tBI_SensorFallbackValues FallbackValues;
        internal float GapWidth;
        internal float HalfPeriod;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_53f41ecc_136e_4d27_83fb_64ef183652cb
    {
        [FieldOffset(0)]
        internal UnitMass_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_54d6dc0a_a5c6_463d_ac1f_953f759835f3
    {
        /// <summary>
        /// The two bound views share storage, so reading AsInt after writing AsFloat yields the raw
        /// bits rather than a numeric conversion. Which view applies is not stored in this struct.
        /// </summary>
        [FieldOffset(0)]
        internal tBI_ExMinMaxBoundsAsFloat AsFloat;
        [FieldOffset(0)]
        internal tBI_ExMinMaxBoundsAsInt AsInt;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_567329aa_9745_4cd6_830e_28b2bc9b93a9
    {
        [FieldOffset(0)]
        internal com_parity_t Set;
        [FieldOffset(0)]
        internal ushort AsInt16XX;
    }

    [StructLayout(LayoutKind.Explicit)]
    struct Anonymous_58ae76dc_7a0e_456e_a659_d0bcd4e347ab
    {
        [FieldOffset(0)]
        internal com_handshake_t Actual;
        [FieldOffset(0)]
        internal ushort AsInt16YY;
    }
}
