/*
 * Builds catalogues of measurement units, one nested class per physical quantity, each filled
 * entirely in its constructor. Every concrete template calls a CreateAndAdd overload, which
 * constructs a GPPUnit, GPPFlowUnit or GPPTotalUnit bound to the template's GPP value and hands it
 * to AddAndReturn. That method rejects a repeated Id or a second default unit, stores the unit,
 * and returns it so the constructor can keep it in a typed property. Flow templates take the
 * matching total template as a constructor argument and link each flow unit to one of its total
 * units, so VolumeTotal, MassTotal and HeatTotal must be built before VolumeFlow, MassFlow and
 * HeatFlow. Within a constructor, a unit passed as another's unscaled unit has to be created
 * first, and All then exposes the collected units in creation order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public static class UnitTemplates
    {
        /// <summary>
        /// Single-precision constants, so each holds only about seven significant digits, fewer
        /// than the double factors written out in the constructors below.
        /// </summary>
        private const float US_Gallon_l = 3.7854118f;
        private const float US_BblOIL_l = 158.9873f;
        private const float US_BlWINE_l = 119.24047f;
        private const float US_BlBEER_l = 117.34776f;
        private const float UK_Barrel_l = 163.65924f;

        /// <summary>
        /// Owns the unit list of one quantity; subclasses add to it only through AddAndReturn
        /// during construction, and the GPP given to the base constructor is passed into each unit
        /// the CreateAndAdd overloads create.
        /// </summary>
        public abstract class UnitTemplateBase<TGPPUnit> where TGPPUnit : IUnit
        {
            #region Fields

            /// <summary>
            /// Kept in insertion order; readonly fixes only the reference, while the list itself
            /// grows with each AddAndReturn call.
            /// </summary>
            private readonly List<TGPPUnit> m_Units = new List<TGPPUnit>();
            /// <summary>
            /// Handed to the unit constructors by the CreateAndAdd overloads, so all units of one
            /// template share the same GPP value.
            /// </summary>
            protected readonly GPP m_GPP;

            #endregion

            #region CTor

            protected UnitTemplateBase(GPP gpp)
            {
                m_GPP = gpp;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Checks in two phases: the Id test runs before the unit is stored, but the default
            /// test counts after Add, so a second default unit is already in m_Units when the
            /// exception is thrown. Because the callers are constructors, either exception aborts
            /// construction of the whole template. Only Id and IsDefaultUnit are checked: names,
            /// Modbus ids and Modbus default flags may repeat, and gaps between Ids are allowed.
            /// Each call scans the whole list, so building n units costs O(n²) comparisons.
            /// </summary>
            protected TGPPUnit AddAndReturn(TGPPUnit gppUnit)
            {
                // Example: a second unit with id 5 in the same template throws here even if its
                // name differs; the same id in a different template is accepted because each
                // instance has its own list.
                if (m_Units.Any(u => u.Id == gppUnit.Id))
                    throw new InvalidOperationException("ID cannot be assigned twice");

                m_Units.Add(gppUnit);

                // A template with no default unit passes this check; it fails only once a second
                // unit with IsDefaultUnit set arrives.
                if (m_Units.Count(u => u.IsDefaultUnit) > 1)
                    throw new InvalidOperationException("Not more than one default GPPUnit allowed");

                return gppUnit;
            }

            #endregion

            #region Properties

            /// <summary>
            /// Yields units in the order the constructor added them, not sorted by Id: Lengths
            /// yields ids 1, 2, 0, 3, and HeatTotal yields BTU (id 17) before KiloBTU (id 9).
            /// </summary>
            public IEnumerable<TGPPUnit> All
            {
                get { return m_Units; }
            }

            #endregion
        }

        /// <summary>
        /// Base for rate units; each overload needs the total unit the rate belongs to, and the
        /// three differ only in whether one, none or two Modbus id/default pairs are forwarded.
        /// </summary>
        public abstract class FlowUnitTemplate : UnitTemplateBase<GPPFlowUnit>
        {
            #region CTor

            protected FlowUnitTemplate(GPP gpp)
                : base(gpp)
            {

            }

            #endregion

            #region Methods

            protected GPPFlowUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId, bool isDefaultUnitModbus, GPPTotalUnit correspondingTotalUnit)
            {
                return AddAndReturn(new GPPFlowUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId, isDefaultUnitModbus, correspondingTotalUnit));
            }

            /// <summary>
            /// Forwards no Modbus arguments; VolumeFlow uses it for ids 29 to 42, and HeatFlow for
            /// TOND, KiloTOND and the kcal and kBTU/d, BTU/min rates.
            /// </summary>
            protected GPPFlowUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, GPPTotalUnit correspondingTotalUnit)
            {
                return AddAndReturn(new GPPFlowUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, correspondingTotalUnit));
            }

            /// <summary>
            /// Used where one unit has two Modbus ids, e.g. m3/h with Modbus id 0 flagged as Modbus
            /// default plus Modbus id 2.
            /// </summary>
            protected GPPFlowUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId1, bool isDefaultUnitModbus1, int modbusId2, bool isDefaultUnitModbus2, GPPTotalUnit correspondingTotalUnit)
            {
                return AddAndReturn(new GPPFlowUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId1, isDefaultUnitModbus1, modbusId2, isDefaultUnitModbus2, correspondingTotalUnit));
            }

            #endregion
        }

        /// <summary>
        /// Volume rates relative to m3/s, the only default unit and the one at factor 1, so each
        /// factor is how many of that unit make one m3/s. Per-second factors match the linked total
        /// unit's factor and longer intervals multiply it, e.g. bl/s (US-wine) 8.386414248215296 ×
        /// 60 = 503.18 bl/m and × 86400 = 724586.19 bl/d.
        /// </summary>
        public class VolumeFlow : FlowUnitTemplate
        {
            public IUnit CubicMetersPerHour { get; private set; }
            public IUnit CubicMetersPerMinute { get; private set; }
            public IUnit CubicMetersPerSecond { get; private set; }
            public IUnit LitersPerHour { get; private set; }
            public IUnit LitersPerMinute { get; private set; }
            public IUnit LitersPerSecond { get; private set; }

            public IUnit GallonPerHour { get; private set; }
            public IUnit GallonPerMinute { get; private set; }
            public IUnit GallonPerSecond { get; private set; }

            public IUnit BarrelPerDay { get; private set; }
            public IUnit BarrelPerHour { get; private set; }
            public IUnit BarrelPerMinute { get; private set; }

            public IUnit GallonPerDay { get; private set; }

            public IUnit MegaLiterPerDay { get; private set; }

            public IUnit CubicMeterPerDay { get; private set; }

            public IUnit HectoLiterPerHour { get; private set; }
            public IUnit HectoLiterPerMinute { get; private set; }
            public IUnit HectoLiterPerSecond { get; private set; }

            public IUnit MegaGallonsPerDay { get; private set; }

            public IUnit CubicFeetPerDay { get; private set; }
            public IUnit CubicFeetPerHour { get; private set; }
            public IUnit CubicFeetPerMinute { get; private set; }
            public IUnit CubicFeetPerSecond { get; private set; }

            public IUnit MilliLiterPerMinute { get; private set; }
            public IUnit KiloGallonPerMinute { get; private set; }
            public IUnit MegaCubicFeetPerDay { get; private set; }
            public IUnit MegaCubicFeetPerHour { get; private set; }
            public IUnit KiloCubicFeetPerDay { get; private set; }
            public IUnit KiloCubicFeetPerHour { get; private set; }
            public IUnit KiloCubicMeterPerHour { get; private set; }
            public IUnit BarrelPerSecond { get; private set; }

            public IUnit USBarrelWinePerDay { get; private set; }
            public IUnit USBarrelWinePerHour { get; private set; }
            public IUnit USBarrelWinePerMinute { get; private set; }
            public IUnit USBarrelWinePerSecond { get; private set; }
            
            public IUnit USBarrelBeerPerDay { get; private set; }
            public IUnit USBarrelBeerPerHour { get; private set; }
            public IUnit USBarrelBeerPerMinute { get; private set; }
            public IUnit USBarrelBeerPerSecond { get; private set; }

            public IUnit UKBarrelPerDay { get; private set; }
            public IUnit UKBarrelPerHour { get; private set; }
            public IUnit UKBarrelPerMinute { get; private set; }
            public IUnit UKBarrelPerSecond { get; private set; }

            #region CTor

            /// <summary>
            /// Reads a property of the VolumeTotal argument for every unit, so passing null throws
            /// NullReferenceException on the first CreateAndAdd. Ids run 0 to 42 without gaps,
            /// while Modbus ids follow their own numbering.
            /// </summary>
            public VolumeFlow(VolumeTotal volume)
                : base(GPP.VolumeFlow)
            {
                // m3/h carries the only Modbus-default flag in this template while m3/s is the
                // default unit, so the plain and Modbus defaults are different units.
                CubicMetersPerHour = CreateAndAdd(0, "m3/h", 3600, 0, 2, false, 0, true, 2, false, volume.CubicMeters3Prec);
                CubicMetersPerMinute = CreateAndAdd(1, "m3/min", 60, 0, 2, false, 3, false, volume.CubicMeters3Prec);
                CubicMetersPerSecond = CreateAndAdd(2, "m3/s", 1, 0, 2, true, 4, false, volume.CubicMeters3Prec);
                LitersPerHour = CreateAndAdd(3, "l/h", 3600000, 0, 2, false, 7, false, volume.Liters3Prec);
                LitersPerMinute = CreateAndAdd(4, "l/min", 60000, 0, 2, false, 8, false, volume.Liters3Prec);
                LitersPerSecond = CreateAndAdd(5, "l/s", 1000, 0, 2, false, 9, false, volume.Liters3Prec);
                // Gallon rates trace from the per-second value 264.1721769: × 3600 = 951019.84
                // USgph, × 60 = 15850.33 USgpm, and × 86400 = 22824476.08 USgpd.
                GallonPerHour = CreateAndAdd(6, "USgph", 951019.8367, 0, 2, false, 12, false, volume.Gallons3Prec);
                GallonPerMinute = CreateAndAdd(7, "USgpm", 15850.33061, 0, 2, false, 13, false, volume.Gallons3Prec);
                GallonPerSecond = CreateAndAdd(8, "USgps", 264.1721769, 0, 2, false, 14, false, volume.Gallons3Prec);
                BarrelPerDay = CreateAndAdd(9, "bbl/d", 543439.6332, 0, 2, false, 15, false, volume.Barrels3Prec);
                BarrelPerHour = CreateAndAdd(10, "bbl/h", 22643.31805, 0, 2, false, 16, false, volume.Barrels3Prec);
                BarrelPerMinute = CreateAndAdd(11, "bbl/m", 377.3886342, 0, 2, false, 17, false, volume.Barrels3Prec);
                // Registered after the barrel units, yet its Modbus id 11 sits just before the
                // other gallon Modbus ids; Ids and Modbus ids are independent of each other.
                GallonPerDay = CreateAndAdd(12, "USgpd", 22824476.08, 0, 2, false, 11, false, volume.Gallons3Prec);
                MegaLiterPerDay = CreateAndAdd(13, "Ml/d", 86.4, 0, 2, false, 19, false, volume.MegaLiters3Prec);
                // 1 * 24 * 3600 is int arithmetic giving 86400, well inside int range, then
                // widened to double for the factor parameter.
                CubicMeterPerDay = CreateAndAdd(14, "m3/d", 1 * 24 * 3600, 0, 2, false, 1, false, volume.CubicMeters3Prec);
                HectoLiterPerHour = CreateAndAdd(15, "hl/h", 10 * 3600, 0, 2, false, 5, false, volume.HectoLiters3Prec);
                HectoLiterPerMinute = CreateAndAdd(16, "hl/min", 10 * 60, 0, 2, false, 6, false, volume.HectoLiters3Prec);
                HectoLiterPerSecond = CreateAndAdd(17, "hl/s", 10, 0, 2, false, 28, false, volume.HectoLiters3Prec);
                // Mega and kilo variants divide the base rate: MGD 22.82447608 is 22824476.08
                // USgpd / 10^6, and KGPM 15.85033061 below is 15850.33061 USgpm / 1000.
                MegaGallonsPerDay = CreateAndAdd(18, "MGD", 22.82447608, 0, 2, false, 10, false, volume.MegaGalons3Prec);
                CubicFeetPerDay = CreateAndAdd(19, "CFD", 3051187.161, 0, 2, false, 21, false, volume.CubicFeet3Prec);
                CubicFeetPerHour = CreateAndAdd(20, "CFH", 127132.7984, 0, 2, false, 22, false, volume.CubicFeet3Prec);
                CubicFeetPerMinute = CreateAndAdd(21, "CFM", 2118.879973, 0, 2, false, 23, false, volume.CubicFeet3Prec);
                CubicFeetPerSecond = CreateAndAdd(22, "CFS", 35.31466621, 0, 2, false, 24, false, volume.CubicFeet3Prec);
                // 1000000 * 60 = 60,000,000 is evaluated as int and stays below int.MaxValue
                // (about 2.1 × 10^9) before conversion to double.
                MilliLiterPerMinute = CreateAndAdd(23, "ml/min", 1000000 * 60, 0, 2, false, 20, false, volume.MilliLiters3Prec);
                KiloGallonPerMinute = CreateAndAdd(24, "KGPM", 15.85033061, 0, 2, false, 27, false, volume.KiloGalons3Prec);
                MegaCubicFeetPerDay = CreateAndAdd(25, "MMCFD", 3.051187161, 0, 2, false, 25, false, volume.MegaCubicFeet3Prec);
                MegaCubicFeetPerHour = CreateAndAdd(26, "MMCFH", 0.127132798, 0, 2, false, 26, false, volume.MegaCubicFeet3Prec);
                KiloCubicFeetPerDay = CreateAndAdd(27, "MCFD", 3051.187161, 0, 2, false, 29, false, volume.KiloCubicFeet3Prec);
                KiloCubicFeetPerHour = CreateAndAdd(28, "MCFH", 127.1327984, 0, 2, false, 30, false, volume.KiloCubicFeet3Prec);
                KiloCubicMeterPerHour = CreateAndAdd(29, "km3/h", 3.6, 0, 2, false, volume.KiloCubicMeters3Prec);
                // From here on the Modbus-free overload is used; bbl/s is about the bbl total
                // factor 6.28981, and bbl/d 543439.6332 above is that factor × 86400.
                BarrelPerSecond = CreateAndAdd(30, "bbl/s", 6.289810686161471, 0, 2, false, volume.Barrels3Prec);
                USBarrelWinePerDay = CreateAndAdd(31, "bl/d (US-wine)", 724586.1910458015, 0, 2, false, volume.USBarrelWine);
                USBarrelWinePerHour = CreateAndAdd(32, "bl/h (US-wine)", 30191.09129357506, 0, 2, false, volume.USBarrelWine);
                USBarrelWinePerMinute = CreateAndAdd(33, "bl/m (US-wine)", 503.1848548929177, 0, 2, false, volume.USBarrelWine);
                USBarrelWinePerSecond = CreateAndAdd(34, "bl/s (US-wine)", 8.386414248215296, 0, 2, false, volume.USBarrelWine);
                USBarrelBeerPerDay = CreateAndAdd(35, "bl/d (US-beer)", 736273.0650949273, 0, 2, false, volume.USBarrelBeer);
                USBarrelBeerPerHour = CreateAndAdd(36, "bl/h (US-beer)", 30678.044378955303, 0, 2, false, volume.USBarrelBeer);
                USBarrelBeerPerMinute = CreateAndAdd(37, "bl/m (US-beer)", 511.3007396492551, 0, 2, false, volume.USBarrelBeer);
                USBarrelBeerPerSecond = CreateAndAdd(38, "bl/s (US-beer)", 8.521678994154252, 0, 2, false, volume.USBarrelBeer);
                // UK barrel rates follow the same pattern from 6.110256604681329 per second: ×
                // 3600 = 21996.92 per hour and × 86400 = 527926.17 per day.
                UKBarrelPerDay = CreateAndAdd(39, "bbl/d (UK)", 527926.1706444669, 0, 2, false, volume.UKBarrel);
                UKBarrelPerHour = CreateAndAdd(40, "bbl/h (UK)", 21996.923776852786, 0, 2, false, volume.UKBarrel);
                UKBarrelPerMinute = CreateAndAdd(41, "bbl/m (UK)", 366.61539628087974, 0, 2, false, volume.UKBarrel);
                UKBarrelPerSecond = CreateAndAdd(42, "bbl/s (UK)", 6.110256604681329, 0, 2, false, volume.UKBarrel);
            }

            #endregion
        }

        /// <summary>
        /// Base for accumulated-quantity units; unscaledUnit is optional and defaults to null, so
        /// shorter calls link to nothing. The seventh argument's type picks the overload: an int
        /// selects a Modbus overload, a GPPTotalUnit or nothing selects the Modbus-free one.
        /// </summary>
        public abstract class TotalUnitTemplate : UnitTemplateBase<GPPTotalUnit>
        {
            #region CTor

            protected TotalUnitTemplate(GPP gpp)
                : base(gpp)
            {

            }

            #endregion

            #region Methods

            protected GPPTotalUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId, bool isDefaultUnitModbus, GPPTotalUnit unscaledUnit = null)
            {
                return AddAndReturn(new GPPTotalUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId, isDefaultUnitModbus, unscaledUnit));
            }

            protected GPPTotalUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, GPPTotalUnit unscaledUnit = null)
            {
                return AddAndReturn(new GPPTotalUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, unscaledUnit));
            }

            protected GPPTotalUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId1, bool isDefaultUnitModbus1, int modbusId2, bool isDefaultUnitModbus2, GPPTotalUnit unscaledUnit = null)
            {
                return AddAndReturn(new GPPTotalUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId1, isDefaultUnitModbus1, modbusId2, isDefaultUnitModbus2, unscaledUnit));
            }

            #endregion
        }

        /// <summary>
        /// Volume totals relative to m3 (factor 1, default and Modbus default). Scaled units name
        /// the unit they are a decimal multiple of as their unscaled unit: hl, Ml and ml point to
        /// l, Mg and Kgal to gal, MMCF and MCF to cft, km3 to m3; each target is created earlier so
        /// its property is already set when read.
        /// </summary>
        public class VolumeTotal : TotalUnitTemplate
        {
            public GPPTotalUnit CubicMeters3Prec { get; private set; }
            public GPPTotalUnit Liters3Prec { get; private set; }
            public GPPTotalUnit HectoLiters3Prec { get; private set; }
            public GPPTotalUnit Gallons3Prec { get; private set; }
            public GPPTotalUnit Barrels3Prec { get; private set; }
            public GPPTotalUnit MegaLiters3Prec { get; private set; }
            public GPPTotalUnit MegaGalons3Prec { get; private set; }
            public GPPTotalUnit Aft3Prec { get; private set; }
            public GPPTotalUnit CubicFeet3Prec { get; private set; }
            public GPPTotalUnit KiloGalons3Prec { get; private set; }
            public GPPTotalUnit MegaCubicFeet3Prec { get; private set; }
            public GPPTotalUnit KiloCubicFeet3Prec { get; private set; }
            public GPPTotalUnit KiloCubicMeters3Prec { get; private set; }
            public GPPTotalUnit MilliLiters3Prec { get; private set; }
            public GPPTotalUnit USBarrelWine { get; private set; }
            public GPPTotalUnit USBarrelBeer { get; private set; }
            public GPPTotalUnit UKBarrel { get; private set; }

            #region CTor

            public VolumeTotal()
                : base(GPP.VolumeTotal)
            {
                // (Auto) has id 0 and factor 1 but is not kept in a property; it is reachable only
                // through All.
                CreateAndAdd(0, "(Auto)", 1.0d, 0.0d, 3, false);
                CubicMeters3Prec = CreateAndAdd(1, "m3", 1.0d, 0.0d, 3, true, 0, true, 2, false);
                Liters3Prec = CreateAndAdd(2, "l", 1000, 0.0d, 3, false, 4, false);
                // Liters3Prec must already be assigned; if hl were created before l, this argument
                // would be null and the unit would have no unscaled link.
                HectoLiters3Prec = CreateAndAdd(3, "hl", 10, 0.0d, 3, false, 3, false, Liters3Prec);
                Gallons3Prec = CreateAndAdd(4, "gal", 264.1721769, 0.0d, 3, false, 5, false);
                Barrels3Prec = CreateAndAdd(5, "bbl", 6.28981057, 0.0d, 3, false, 6, false);
                // Factor 0.001 means 1 m3 = 0.001 Ml, i.e. 1000 l divided by 10^6.
                MegaLiters3Prec = CreateAndAdd(6, "Ml", 0.001, 0.0d, 3, false, 1, false, Liters3Prec);
                MegaGalons3Prec = CreateAndAdd(7, "Mg", 0.000264172, 0.0d, 3, false, 7, false, Gallons3Prec);
                Aft3Prec = CreateAndAdd(8, "aft", 0.000810708d, 0.0d, 3, false);
                CubicFeet3Prec = CreateAndAdd(9, "cft", 35.31466621, 0, 3, false);
                KiloGalons3Prec = CreateAndAdd(10, "Kgal", 0.264172177, 0.0d, 3, false, 8, false, Gallons3Prec);
                MegaCubicFeet3Prec = CreateAndAdd(11, "MMCF", 0.0000353, 0.0d, 3, false, 11, false, CubicFeet3Prec);
                KiloCubicFeet3Prec = CreateAndAdd(12, "MCF", 0.035314666, 0.0d, 3, false, 12, false, CubicFeet3Prec);
                KiloCubicMeters3Prec = CreateAndAdd(13, "km3", 0.001, 0.0d, 3, false, CubicMeters3Prec);
                MilliLiters3Prec = CreateAndAdd(14, "ml", 1000 * 1000, 0.0d, 3, false, Liters3Prec);
                // Wine and beer barrels share the name bl, and UKBarrel shares bbl with
                // Barrels3Prec; Id and factor tell them apart, since names are not checked.
                USBarrelWine = CreateAndAdd(15, "bl", 8.386414248215296, 0.0d, 3, false);
                USBarrelBeer = CreateAndAdd(16, "bl", 8.521678994154252, 0.0d, 3, false);
                UKBarrel = CreateAndAdd(17, "bbl", 6.110256604681329, 0.0d, 3, false);
            }

            #endregion
        }

        /// <summary>
        /// Mass totals relative to kg (factor 1, default and Modbus default); g is created first
        /// because kg passes Gram2Prec as its unscaled unit, and lb precedes klb for the same
        /// reason.
        /// </summary>
        public class MassTotal : TotalUnitTemplate
        {
            public GPPTotalUnit Gram2Prec { get; private set; }
            public GPPTotalUnit KiloGram2Prec { get; private set; }
            public GPPTotalUnit Ton2Prec { get; private set; }
            public GPPTotalUnit Pound2Prec { get; private set; }
            public GPPTotalUnit KiloPound2Prec { get; private set; }

            #region CTor

            public MassTotal()
                : base(GPP.MassTotal)
            {
                CreateAndAdd(0, "(Auto)", 1, 0, 3, false);
                Gram2Prec = CreateAndAdd(1, "g", 1000, 0, 3, false, 1, false);
                KiloGram2Prec = CreateAndAdd(2, "kg", 1, 0, 3, true, 0, true, 2, false, Gram2Prec);
                // 1 / 1000d divides by a double, giving 0.001; as 1 / 1000 it would be integer
                // division yielding 0.
                Ton2Prec = CreateAndAdd(3, "t", 1 / 1000d, 0, 3, false, 3, false);
                Pound2Prec = CreateAndAdd(4, "lb", 2.204622622, 0, 3, false, 4, false);
                KiloPound2Prec = CreateAndAdd(5, "klb", 0.002204623, 0, 3, false, 5, false, Pound2Prec);
            }

            #endregion
        }

        /// <summary>
        /// Mass rates relative to kg/s; each links to a MassTotal unit, so the MassTotal argument
        /// must be fully built first.
        /// </summary>
        public class MassFlow : FlowUnitTemplate
        {
            public GPPFlowUnit TonPerHour { get; private set; }
            public GPPFlowUnit KiloGramPerHour { get; private set; }
            public GPPFlowUnit KiloGramPerMinute { get; private set; }
            public GPPFlowUnit GramPerSecond { get; private set; }
            public GPPFlowUnit TonPerDay { get; private set; }
            public GPPFlowUnit KiloGramPerSecond { get; private set; }
            public GPPFlowUnit PoundPerDay { get; private set; }
            public GPPFlowUnit PoundPerHour { get; private set; }
            public GPPFlowUnit PoundPerMinute { get; private set; }
            public GPPFlowUnit PoundPerSecond { get; private set; }
            public GPPFlowUnit KiloPoundPerHour { get; private set; }
            public GPPFlowUnit KiloPoundPerMinute { get; private set; }

            #region CTor

            public MassFlow(MassTotal mass)
                : base(GPP.MassFlow)
            {
                // 3600 / 1000d = 3.6: one kg/s is 3600 kg/h, which is 3.6 t/h.
                TonPerHour = CreateAndAdd(0, "t/h", 3600 / 1000d, 0, 2, false, 3, false, mass.Ton2Prec);
                KiloGramPerHour = CreateAndAdd(1, "kg/h", 3600, 0, 2, false, 4, false, mass.KiloGram2Prec);
                KiloGramPerMinute = CreateAndAdd(2, "kg/min", 60, 0, 2, false, 5, false, mass.KiloGram2Prec);
                GramPerSecond = CreateAndAdd(3, "g/s", 1000, 0, 2, false, 1, false, mass.Gram2Prec);
                // The int product 86400 divided by 1000.0 gives 86.4 t/d per kg/s.
                TonPerDay = CreateAndAdd(4, "t/d", (3600 * 24) / 1000.0, 0, 2, false, 2, false, mass.Ton2Prec);
                // Default unit and Modbus default at Modbus id 0, with a second Modbus id 6.
                KiloGramPerSecond = CreateAndAdd(5, "kg/s", 1, 0, 2, true, 0, true, 6, false, mass.KiloGram2Prec);
                PoundPerDay = CreateAndAdd(6, "lb/d", 190479.3945, 0, 2, false, 7, false, mass.Pound2Prec);
                // Pound rates scale the lb total factor: 2.204622622 × 3600 = 7936.64 lb/h and ×
                // 86400 = 190479.39 lb/d.
                PoundPerHour = CreateAndAdd(7, "lb/h", 7936.641439, 0, 2, false, 8, false, mass.Pound2Prec);
                PoundPerMinute = CreateAndAdd(8, "lb/m", 132.2773573, 0, 2, false, 9, false, mass.Pound2Prec);
                PoundPerSecond = CreateAndAdd(9, "lb/s", 2.204622622, 0, 2, false, 10, false, mass.Pound2Prec);
                KiloPoundPerHour = CreateAndAdd(10, "klb/h", 7.936641439, 0, 2, false, 11, false, mass.KiloPound2Prec);
                KiloPoundPerMinute = CreateAndAdd(11, "klb/m", 0.132277357, 0, 2, false, 12, false, mass.KiloPound2Prec);
            }

            #endregion
        }

        /// <summary>
        /// Energy totals relative to the joule (factor 1, default), while MWh holds the
        /// Modbus-default flag. Factors are per joule: Wh 0.000277778 is 1/3600 and kWh
        /// 2.77777778E-7 is 1/(3.6 × 10^6).
        /// </summary>
        public class HeatTotal : TotalUnitTemplate
        {
            public GPPTotalUnit WattHours { get; private set; }
            public GPPTotalUnit KiloWattHours { get; private set; }
            public GPPTotalUnit MegaWattHours { get; private set; }
            public GPPTotalUnit GigaWattHours { get; private set; }
            public GPPTotalUnit Joule { get; private set; }
            public GPPTotalUnit KiloJoule { get; private set; }
            public GPPTotalUnit MegaJoule { get; private set; }
            public GPPTotalUnit GigaJoule { get; private set; }
            public GPPTotalUnit KiloBTU { get; private set; }
            public GPPTotalUnit MegaBTU { get; private set; }
            public GPPTotalUnit TONHours { get; private set; }
            public GPPTotalUnit TONDays { get; private set; }
            public GPPTotalUnit KiloTONHours { get; private set; }
            public GPPTotalUnit KiloTONDays { get; private set; }
            public GPPTotalUnit KiloCalories { get; private set; }
            public GPPTotalUnit GigaWattDays { get; private set; }
            public GPPTotalUnit BTU { get; private set; }

            #region CTor

            public HeatTotal()
                : base(GPP.HeatTotal)
            {
                CreateAndAdd(0, "(Auto)", 1, 0, 3, false);
                WattHours = CreateAndAdd(1, "Wh", 0.000277778, 0, 3, false, 1, false);
                KiloWattHours = CreateAndAdd(2, "kWh", 2.77777778E-7, 0, 3, false, 2, false, WattHours);
                MegaWattHours = CreateAndAdd(3, "MWh", 2.77777778E-10, 0, 3, false, 0, true, 3, false, WattHours);
                GigaWattHours = CreateAndAdd(4, "GWh", 2.77777778E-13, 0, 3, false, WattHours);
                Joule = CreateAndAdd(5, "J", 1, 0, 3, true, 4, false);
                KiloJoule = CreateAndAdd(6, "kJ", 0.001, 0, 3, false, 5, false, Joule);
                MegaJoule = CreateAndAdd(7, "MJ", 0.000001, 0, 3, false, 6, false, Joule);
                GigaJoule = CreateAndAdd(8, "GJ", 0.000000001, 0, 3, false, Joule);
                // Created out of Id order, before ids 9 and 10, because kBT and MBT pass BTU as
                // their unscaled unit; All therefore lists id 17 before 9.
                BTU = CreateAndAdd(17, "BTU", 0.00094781712, 0, 3, false);
                KiloBTU = CreateAndAdd(9, "kBT", 9.48E-7, 0, 3, false, 7, false, BTU);
                MegaBTU = CreateAndAdd(10, "MBT", 9.48E-10, 0, 3, false, 8, false, BTU);
                // TH and TD have no unscaled unit themselves; kTH and kTD below link to them, so
                // these two must come first.
                TONHours = CreateAndAdd(11, "TH", 7.9E-8, 0, 3, false, 9, false);
                TONDays = CreateAndAdd(12, "TD", 3.29E-9, 0, 3, false, 11, false);
                KiloTONHours = CreateAndAdd(13, "kTH", 7.9E-11, 0, 3, false, 12, false, TONHours);
                KiloTONDays = CreateAndAdd(14, "kTD", 3.29E-12, 0, 3, false, 10, false, TONDays);
                KiloCalories = CreateAndAdd(15, "kcal", 0.238846E-3, 0, 3, false);
                // GWd uses Wh as its unscaled unit, like the other watt-hour units: 2.778e-13 GWh
                // / 24 ≈ 1.1574e-14 GWd.
                GigaWattDays = CreateAndAdd(16, "GWd", 1.1574E-14, 0, 3, false, WattHours);
            }

            #endregion
        }

        /// <summary>
        /// Power units relative to the watt (default and Modbus default); each links to a HeatTotal
        /// unit, e.g. W to Wh and kW to kWh, so the HeatTotal argument must be constructed first.
        /// </summary>
        public class HeatFlow : FlowUnitTemplate
        {
            public GPPFlowUnit Watt { get; private set; }
            public GPPFlowUnit KiloWatt { get; private set; }
            public GPPFlowUnit MegaWatt { get; private set; }
            public GPPFlowUnit GigaWatt { get; private set; }
            public GPPFlowUnit KiloBTUPerMinute { get; private set; }
            public GPPFlowUnit KiloBTUPerHour { get; private set; }
            public GPPFlowUnit MegaBTUPerHour { get; private set; }
            public GPPFlowUnit MegaBTUPerDay { get; private set; }
            public GPPFlowUnit TONH { get; private set; }
            public GPPFlowUnit TOND { get; private set; }
            public GPPFlowUnit KiloTONH { get; private set; }
            public GPPFlowUnit KiloTOND { get; private set; }
            public GPPFlowUnit KiloCaloriesPerSecond { get; private set; }
            public GPPFlowUnit KiloCaloriesPerMinute { get; private set; }
            public GPPFlowUnit KiloCaloriesPerHour { get; private set; }
            public GPPFlowUnit KiloBTUPerDay { get; private set; }
            public GPPFlowUnit BTUPerMinute { get; private set; }

            #region CTor

            public HeatFlow(HeatTotal heat)
                : base(GPP.HeatFlow)
            {
                Watt = CreateAndAdd(0, "W", 1, 0, 2, true, 0, true, heat.WattHours);
                KiloWatt = CreateAndAdd(1, "kW", 0.001, 0, 2, false, 1, false, heat.KiloWattHours);
                MegaWatt = CreateAndAdd(2, "MW", 0.000001, 0, 2, false, 2, false, heat.MegaWattHours);
                GigaWatt = CreateAndAdd(3, "GW", 0.000000001, 0, 2, false, 9, false, heat.GigaWattHours);
                KiloBTUPerMinute = CreateAndAdd(4, "kBTU/min", 5.69E-5, 0, 2, false, 3, false, heat.KiloBTU);
                KiloBTUPerHour = CreateAndAdd(5, "kBTU/h", 0.003412142, 0, 2, false, 4, false, heat.KiloBTU);
                MegaBTUPerHour = CreateAndAdd(6, "MBTU/h", 3.41E-6, 0, 2, false, 5, false, heat.MegaBTU);
                MegaBTUPerDay = CreateAndAdd(7, "MBTU/day", 8.19E-5, 0, 2, false, 6, false, heat.MegaBTU);
                TONH = CreateAndAdd(8, "TON", 0.000284345, 0, 2, false, 7, false, heat.TONHours);
                // Same name and factor as TONH; the two differ only in Id, Modbus id presence and
                // linked total unit (TONHours vs TONDays), and the two kTON units differ the same
                // way.
                TOND = CreateAndAdd(9, "TON", 0.000284345, 0, 2, false, heat.TONDays);
                KiloTONH = CreateAndAdd(10, "kTON", 2.84E-7, 0, 2, false, 8, false, heat.KiloTONHours);
                KiloTOND = CreateAndAdd(11, "kTON", 2.84E-7, 0, 2, false, heat.KiloTONDays);
                // kcal rates scale the per-second factor: 0.000238846 × 60 = 0.01433076 kcal/min
                // and × 3600 = 0.8598456 kcal/h.
                KiloCaloriesPerSecond = CreateAndAdd(12, "kcal/s", 0.000238846, 0, 2, false, heat.KiloCalories);
                KiloCaloriesPerMinute = CreateAndAdd(13, "kcal/min", 0.01433076, 0, 2, false, heat.KiloCalories);
                KiloCaloriesPerHour = CreateAndAdd(14, "kcal/h", 0.8598456, 0, 2, false, heat.KiloCalories);
                KiloBTUPerDay = CreateAndAdd(15, "kBTU/d", 0.0818914, 0, 2, false, heat.KiloBTU);
                BTUPerMinute = CreateAndAdd(16, "BTU/min", 0.056869, 0, 2, false, heat.BTU);
            }

            #endregion
        }

        /// <summary>
        /// Base for quantities without a flow/total pairing; units are plain GPPUnit instances
        /// returned as IUnit, and the three overloads differ only in whether one, two or no Modbus
        /// id/default pairs are forwarded.
        /// </summary>
        public abstract class UnitTemplate : UnitTemplateBase<IUnit>
        {
            #region CTor

            protected UnitTemplate(GPP gpp)
                : base(gpp)
            {

            }

            #endregion

            #region Methods

            protected IUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId, bool isDefaultUnitModbus)
            {
                return AddAndReturn(new GPPUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId, isDefaultUnitModbus));
            }

            protected IUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit, int modbusId1, bool isDefaultUnitModbus1, int modbusId2, bool isDefaultUnitModbus2)
            {
                return AddAndReturn(new GPPUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit, modbusId1, isDefaultUnitModbus1, modbusId2, isDefaultUnitModbus2));
            }

            protected IUnit CreateAndAdd(int id, string name, double factor, double offset, int decimalPlaces, bool isDefaultUnit)
            {
                return AddAndReturn(new GPPUnit(m_GPP, id, name, factor, offset, decimalPlaces, isDefaultUnit));
            }

            #endregion
        }

        public class SlopesPerTime : UnitTemplate
        {
            public IUnit OnePerSecond3Prec { get; private set; }

            #region CTor

            public SlopesPerTime()
                : base(GPP.SlopePerTime)
            {
                // The only unit here, so it is both the default and the Modbus default.
                OnePerSecond3Prec = CreateAndAdd(0, "1/s", 1, 0, 3, true, 0, true);
            }

            #endregion
        }

        public class Concentration : UnitTemplate
        {
            public IUnit GramPerLiter2Prec { get; private set; }

            #region CTor

            public Concentration()
                : base(GPP.Concentration)
            {
                GramPerLiter2Prec = CreateAndAdd(0, "g/l", 1, 0, 2, true, 0, true);
            }

            #endregion
        }

        /// <summary>
        /// frac is the factor-1 default and mol% uses 100, so a fraction of 0.25 corresponds to 25
        /// mol%; no Modbus ids are assigned.
        /// </summary>
        public class FractionMol : UnitTemplate
        {
            public IUnit MolPercent3Prec { get; private set; }
            public IUnit Frac3Prec { get; private set; }

            #region CTor

            public FractionMol()
                : base(GPP.FractionMol)
            {
                MolPercent3Prec = CreateAndAdd(0, "mol%", 100, 0, 3, false);
                Frac3Prec = CreateAndAdd(1, "frac", 1, 0, 3, true);
            }

            #endregion
        }

        /// <summary>
        /// Ids 0, 1 and 3 are used; the gap at 2 is accepted because AddAndReturn rejects only
        /// repeated ids. ppmw factor 10^6 maps a fraction of 0.0005 to 500 ppmw.
        /// </summary>
        public class FractionMass : UnitTemplate
        {
            public IUnit MPercent3Prec { get; private set; }
            public IUnit Frac3Prec { get; private set; }
            public IUnit Ppmw3Prec { get; private set; }

            #region CTor

            public FractionMass()
                : base(GPP.FractionMass)
            {
                MPercent3Prec = CreateAndAdd(0, "wt%", 100, 0, 3, false);
                Frac3Prec = CreateAndAdd(1, "frac", 1, 0, 3, true);
                Ppmw3Prec = CreateAndAdd(3, "ppmw", 1000000, 0, 3, false);
            }

            #endregion
        }

        public class FractionVolume : UnitTemplate
        {
            public IUnit VolPercent3Prec { get; private set; }
            public IUnit Frac3Prec { get; private set; }
            public IUnit Ppmv3Prec { get; private set; }

            #region CTor

            public FractionVolume()
                : base(GPP.FractionVolume)
            {
                VolPercent3Prec = CreateAndAdd(0, "vol%", 100, 0, 3, false);
                Frac3Prec = CreateAndAdd(1, "frac", 1, 0, 3, true);
                Ppmv3Prec = CreateAndAdd(3, "ppmv", 1000000, 0, 3, false);
            }

            #endregion
        }

        public class NoiseRate : UnitTemplate
        {
            public IUnit Decibel2Prec { get; private set; }

            #region CTor

            /// <summary>
            /// Internal constructor, so only code in the same assembly can create this template.
            /// </summary>
            internal NoiseRate()
                : base(GPP.NoiseRate)
            {
                Decibel2Prec = CreateAndAdd(0, "dB", 1, 0, 2, true, 0, true);
            }

            #endregion
        }

        public class Gains : UnitTemplate
        {
            public IUnit Decibel2Prec { get; private set; }

            #region CTor

            internal Gains()
                : base(GPP.Gain)
            {
                // Same dB unit as NoiseRate but without a Modbus id and bound to GPP.Gain.
                Decibel2Prec = CreateAndAdd(0, "dB", 1, 0, 2, true);
            }

            #endregion
        }

        public class SoundSpeeds : UnitTemplate
        {
            #region Global

            public IUnit MeterPerSecond2Prec { get; private set; }
            public IUnit FPS2Prec { get; private set; }

            #endregion

            #region CTor

            internal SoundSpeeds()
                : base(GPP.SoundSpeed)
            {
                MeterPerSecond2Prec = CreateAndAdd(0, "m/s", 1, 0, 2, true, 0, true);
                // 1 m/s = 3.280839895 ft/s, so a sound speed of 1500 m/s corresponds to about 4921
                // fps.
                FPS2Prec = CreateAndAdd(1, "fps", 3.280839895, 0, 2, false, 3, false);
            }

            #endregion
        }

        public class Temperatures : UnitTemplate
        {


            #region Global

            public IUnit Celsius2Prec { get; private set; }
            public IUnit Fahrenheit2Prec { get; private set; }

            #endregion

            #region CTor

            internal Temperatures()
                : base(GPP.Temperature)
            {
                Celsius2Prec = CreateAndAdd(0, "°C", 1, 0, 2, true, 0, true);
                // 9 / 5d forces double division (1.8); 9 / 5 would be integer 1. With offset 32
                // the pair matches °F = °C × 1.8 + 32, e.g. 100 °C gives 212 °F.
                Fahrenheit2Prec = CreateAndAdd(1, "°F", 9 / 5d, 32, 2, false, 1, false);
            }

            #endregion
        }

        /// <summary>
        /// Pressures relative to bar(a); gauge units subtract one standard atmosphere of 1.01325
        /// bar, expressed in their own scaled unit.
        /// </summary>
        public class Pressures : UnitTemplate
        {
            #region Global

            public IUnit BarA3Prec { get; private set; }
            public IUnit PsiA3Prec { get; private set; }
            public IUnit BarG3Prec { get; private set; }
            public IUnit PsiG3Prec { get; private set; }
            public IUnit MilliBarA3Prec { get; private set; }
            public IUnit MilliBarG3Prec { get; private set; }
            public IUnit MegaPascal3Prec { get; private set; }
            public IUnit MilliMeterMercury3Prec { get; private set; }
            public IUnit MeterWater3Prec { get; private set; }
            public IUnit MeterH2O3Prec { get; private set; }

            #endregion

            #region CTor

            internal Pressures()
                : base(GPP.Pressure)
            {
                // Only bar(a) is the default and the Modbus default; from mbar(a) on the units
                // carry no Modbus id.
                BarA3Prec = CreateAndAdd(0, "bar(a)", 1, 0, 2, true, 0, true);
                PsiA3Prec = CreateAndAdd(1, "psi(a)", 14.50377, 0, 2, false, 3, false);
                BarG3Prec = CreateAndAdd(2, "bar(g)", 1, -1.01325, 2, false, 6, false);
                // Offset is in psi after scaling: 1.01325 bar × 14.50377 ≈ 14.696 psi, the same
                // atmosphere that bar(g) subtracts.
                PsiG3Prec = CreateAndAdd(3, "psi(g)", 14.50377, -1.01325 * 14.50377, 2, false, 7, false);
                MilliBarA3Prec = CreateAndAdd(4, "mbar(a)", 1000, 0, 0, false);
                // Offset -1013.25 is -1.01325 scaled by factor 1000, so 2.01325 bar(a) gives
                // 2013.25 - 1013.25 = 1000 mbar(g).
                MilliBarG3Prec = CreateAndAdd(5, "mbar(g)", 1000, -1013.25, 0, false);
                MegaPascal3Prec = CreateAndAdd(6, "MPa", 0.1, 0, 3, false);
                MilliMeterMercury3Prec = CreateAndAdd(7, "mmHg", 750.063755, 0, 0, false);
                MeterWater3Prec = CreateAndAdd(8, "mWS", 10.197162, 0, 2, false);
                MeterH2O3Prec = CreateAndAdd(9, "mH2O", 10.197162, 0, 2, false);
            }

            #endregion
        }

        public class Percentages : UnitTemplate
        {
            public IUnit Percent2Prec { get; private set; }
            public IUnit PercentNoPrec { get; private set; }

            #region CTor

            public Percentages()
                : base(GPP.Percent)
            {
                // Both units are % at factor 1; they differ only in decimal places (2 vs 0), Id
                // and Modbus id, and the first is the default.
                Percent2Prec = CreateAndAdd(0, "%", 1, 0, 2, true, 0, true);
                PercentNoPrec = CreateAndAdd(1, "%", 1, 0, 0, false, 1, false);
            }

            #endregion
        }
        
        public class Lengths : UnitTemplate
        {
            public IUnit Millimeters2Prec { get; private set; }
            public IUnit Inches3Prec { get; private set; }
            public IUnit MetersNoPrec { get; private set; }
            public IUnit FeetNoPrec { get; private set; }

            #region CTor

            internal Lengths()
                : base(GPP.Length)
            {
                // Created in the order inch, m, mm, foot, so All yields ids 1, 2, 0, 3; factors
                // are per metre, e.g. 1 m = 39.37007874 in = 1000 mm.
                Inches3Prec = CreateAndAdd(1, "inch", 39.37007874, 0, 3, false);
                MetersNoPrec = CreateAndAdd(2, "m", 1, 0, 0, true);
                Millimeters2Prec = CreateAndAdd(0, "mm", 1000, 0, 2, false);
                FeetNoPrec = CreateAndAdd(3, "foot", 3.280839895, 0, 0, false);
            }

            #endregion
        }

        public class Times : UnitTemplate
        {
            public IUnit Seconds0Prec { get; private set; }
            public IUnit Seconds3Prec { get; private set; }
            public IUnit MicroSeconds3Prec { get; private set; }

            #region CTor

            internal Times()
                : base(GPP.Time)
            {
                // The two s units differ only in decimal places and Id; us factor 10^6 means 1 s =
                // 1,000,000 us.
                Seconds0Prec = CreateAndAdd(0, "s", 1, 0, 0, true);
                Seconds3Prec = CreateAndAdd(1, "s", 1, 0, 3, false);
                MicroSeconds3Prec = CreateAndAdd(2, "us", 1000000, 0, 3, false);
            }

            #endregion
        }

        public class Densities : UnitTemplate
        {
            #region Global

            public IUnit GramsPerCentiMeterCubed3Prec { get; private set; }
            public IUnit KiloGramsPerMeterCubed2Prec { get; private set; }
            public IUnit PoundsPerFeedCubed3Prec { get; private set; }

            #endregion

            #region CTor

            internal Densities()
                : base(GPP.Density)
            {
                // g/cm3 carries the Modbus-default flag while kg/m3 below is the default unit, so
                // the two defaults differ; AddAndReturn does not check Modbus defaults. Factor
                // 0.001 means 1000 kg/m3 = 1 g/cm3.
                GramsPerCentiMeterCubed3Prec = CreateAndAdd(0, "g/cm3", 0.001, 0, 3, false, 0, true);
                KiloGramsPerMeterCubed2Prec = CreateAndAdd(1, "kg/m3", 1, 0, 2, true, 1, false);
                PoundsPerFeedCubed3Prec = CreateAndAdd(2, "lb/ft3", 0.062427961, 0, 3, false, 2, false);
            }

            #endregion
        }

        public class FlowVelocities : UnitTemplate
        {
            #region Global

            public IUnit MetersPerSecond2Prec { get; private set; }
            public IUnit CentiMetersPerSecond2Prec { get; private set; }
            public IUnit InchesPerSecond2Prec { get; private set; }
            public IUnit FeetsPerSecond2Prec { get; private set; }

            #endregion

            #region CTor

            public FlowVelocities()
                : base(GPP.FlowVelocity)
            {
                MetersPerSecond2Prec = CreateAndAdd(0, "m/s", 1, 0, 2, true, 0, true);
                // Factors are per m/s: 100 cm/s, 39.37007874 in/s and 3.280839895 fps.
                CentiMetersPerSecond2Prec = CreateAndAdd(1, "cm/s", 100, 0, 2, false, 1, false);
                InchesPerSecond2Prec = CreateAndAdd(2, "in/s", 39.37007874, 0, 2, false, 2, false);
                FeetsPerSecond2Prec = CreateAndAdd(3, "fps", 3.280839895, 0, 2, false, 3, false);
            }

            #endregion
        }

        public class Frequencies : UnitTemplate
        {
            public IUnit Hertz2Prec { get; private set; }
            public IUnit KiloHertz2Prec { get; private set; }

            #region CTor

            public Frequencies()
                : base(GPP.Frequency)
            {
                // The base is kHz, not Hz: kHz has factor 1 and is the default while Hz uses 1000,
                // so 2.5 kHz corresponds to 2500 Hz.
                Hertz2Prec = CreateAndAdd(0, "Hz", 1000, 0, 2, false);
                KiloHertz2Prec = CreateAndAdd(1, "kHz", 1, 0, 2, true);
            }

            #endregion
        }

        public class Angles : UnitTemplate
        {
            public IUnit Degrees2Prec { get; private set; }

            #region CTor

            public Angles()
                : base(GPP.Angle)
            {
                // Single degree unit at factor 1, the default, with no Modbus id.
                Degrees2Prec = CreateAndAdd(0, "°", 1, 0, 2, true);
            }

            #endregion
        }

    }
}
