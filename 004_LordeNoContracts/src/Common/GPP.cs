namespace LordeNo.Contracts.Common
{
    /// <summary>
    /// Physical or technical quantity of a value, which decides which units apply. The trailing
    /// comments give typical units.
    /// </summary>
    public enum GPP : uint
    {
        Undef = 0,
        ////////// numbers
        UserValue = 1,    // variablen Wert
        Bit = 2,    // 0,1
        Current = 3,    // mA, A
        Voltage = 4,    // mV, V
        Frequency = 5,    // Hz, KHz, MHz
        Length = 6,    // mm, m, inch
        Angle = 7,    // deg
        Damping = 8,    // dB/MHz
        Gain = 9,    // dB
        Amplitude = 10,    // %
        Quality = 11,    // %
        NoiseRate = 12,    // %
        Variation = 13,    // µs
        DetectionRate = 14,    // %
        Bits = 15,    // 0000000 - FFFFFFF
        CorellKoeff = 16,
        Percent = 17,    // %
        ////////// physics
        Temperature = 18,    // °C, K, °F
        Pressure = 19,    // bar, psi, mbar, hPa
        Density = 20,    // kg/m³ , g/cm³, lb/in³, g/l, kg/dm³
        ViscosityKIN = 21,    // cSt, St
        ViscosityDYN = 22,    // cP, P
        GasCompFactor = 23,    // 1.23456
        Conductance = 24,    // µS/cm, mS/cm
        pHValue = 25,    // pH
        SoundSpeed = 26,    // m/s, ft/s, in/s
        FlowVelocity = 27,    // m/s, ft/s, in/s
        VolumeFlow = 28,    // m³/h, ft³/h, m³/d, l/h, m³/min, l/min, ft³/min 
        VolumeTotal = 29,    // m³, ft³, l
        MassFlow = 30,    // kg/min, kg/h, kg/d, lb/min, lb/h, lb/d
        MassTotal = 31,    // kg, lb
        HeatFlow = 32,    // kW, kBTU/h, kJ/h, kcal/h
        HeatTotal = 33,    // kW·h, kBTU, MJ, kcal
        Concentration = 34,    // %, n\%
        SpecificGravity = 35,    // kg/dm³, g/l, g/ml, °Bx
        API = 36,    // °API
        VCF = 37,    // VCF38
        VCP = 38,    // VCP47

        ////////// calculating
        SlopePerTime = 39,    // 1/s
        Descriptor = 40,    // [1]E7ED5A87
        Time = 41,    // s
        FractionMol = 42,    // mol/mol
        FractionMass = 43,    // g/g
        FractionVolume = 44,    // m³/m³
        AnalyticsUndef = 45,
        /// <summary>
        /// Implicit values from here on follow AnalyticsUndef (46, 47, ...). Inserting an entry
        /// above shifts all of them.
        /// </summary>
        CPL,
        FluidIndex,
        ViscGrade,
        Sanility,
        DryMatter,
        Humidity,
        Symmetry,
        RefractionIndex,
        GPP_58 = 58,
        GPP_59 = 59,
        GPP_60 = 60,
        GPP_61 = 61,
        GPP_62 = 62,
        GPP_63 = 63,
        GPP_87 = 87,
        // Quantities the data source code names; no table in the tree gives their numbers.
        GPP_USERVALUE1 = 88,
        GPP_USERVALUE2 = 89,
        GPP_USERVALUE3 = 90,
        CalcResult = 91,
        MeaResult = 92,
        AdjustRefl = 93,
        AdjustTrans = 94,
        ScreeningClass = 95,
        FrictionFactor = 96,
        DiffFreqM1 = 97,
        DiffFreqM2 = 98,
        IGPP = 99,
        HarmonizedOutput1 = 100,
        uON = 101,
        AbrasiveParticleSize = 102,
        DynSpectrumComp = 103,
        DynSpectrumProfile = 104,
        SymmetryQuotient = 105,
        SignalStrength = 106,
        SignalQualityQ = 107,
        SignalQualitySCNR = 108,
        SignalQualityInnerThreshold = 109,
        UserGain = 110,
        Delta0 = 111,
        SimCha7And8 = 112,
        SharpnessY = 113,
        Sharpness = 114,
        SymmetryQuotientPercent = 115,
        // Measure of a current or voltage input that carries an external temperature or pressure
        // (setup view); no table in the tree gives its number.
        LogicalExternal = 116,
        PGA,
    }
}
