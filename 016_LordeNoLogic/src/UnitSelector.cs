/*
 * Chooses the display unit for a physical property (GPP) from the units configuration. The main
 * lookup tries the global unit list first, then the per-channel list matched by GPP and channel,
 * then analytics GPPs, and finally falls back to the GPP's default unit. Entries flagged
 * UseUnitAsSelectedInXML take the unit from the transmitter selector instead. The other overloads
 * wrap this lookup: they keep undefined and user-value units, carry over extra decimal places, or
 * swap length and density units between fine and coarse forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Common;
using LordeNo.Logic.Common;
using GardeVik.Tools.TraceLog;


namespace LordeNo.Logic
{
    public class UnitSelector
    {
        private static readonly Source s_Log = new Source(typeof(UnitSelector).ToString());
        private readonly IConfigurationManager m_ConfigManager;
        
        public UnitSelector(IConfigurationManager configManager)
        {
            m_ConfigManager = configManager;
        }


        /// <summary>
        /// Undef and UserValue units come back unchanged; otherwise the configured unit is adjusted
        /// by the decimal places the given unit has beyond its base unit with the same Id, e.g. 3
        /// against a base of 2 gives a diff of 1, and 1 against 2 gives a diff of -1.
        /// </summary>
        public IUnit GetLordeNoUnit(ITransmitterUnitSelector transmitterUnitSelector, IUnit unit)
        {
            if (unit.GPP == GPP.Undef || unit.GPP == GPP.UserValue)
            {
                return unit;
            }

            var retUnit = GetLordeNoUnit(transmitterUnitSelector, unit.GPP);
            IUnit baseUnit = Definitions.Units.GetGPPUnit(unit.GPP, unit.Id);
            int decimalPlacesDiff = (unit.DecimalPlaces - baseUnit.DecimalPlaces);
            if (decimalPlacesDiff != 0)
            {
                return UnitDecorator.AddDecimalPlaces(retUnit, decimalPlacesDiff);
            }
            return retUnit;
        }

        /// <summary>
        /// Same as the overload above, but the configured unit is looked up for the given channel.
        /// </summary>
        public IUnit GetLordeNoUnit(ITransmitterUnitSelector transmitterUnitSelector, IUnit unit, string channel)
        {
            if (unit.GPP == GPP.Undef || unit.GPP == GPP.UserValue)
            {
                return unit;
            }

            var retUnit = GetLordeNoUnit(transmitterUnitSelector, unit.GPP, channel);
            IUnit baseUnit = Definitions.Units.GetGPPUnit(unit.GPP, unit.Id);
            int decimalPlacesDiff = (unit.DecimalPlaces - baseUnit.DecimalPlaces);
            if (decimalPlacesDiff != 0)
            {
                return UnitDecorator.AddDecimalPlaces(retUnit, decimalPlacesDiff);
            }
            return retUnit;
        }

        /// <summary>
        /// Length is turned into its finer form: meters without decimals become millimeters with 2,
        /// feet without decimals become inches with 3; other length units and all other GPPs pass
        /// through.
        /// </summary>
        public IUnit GetLordeNoUnit(ITransmitterUnitSelector transmitterUnitSelector, GPP gpp)
        {
            if (gpp == GPP.Length)
            {
                IUnit gcu = GetLordeNoUnit(transmitterUnitSelector, GPP.Length, string.Empty);

                if (gcu == Definitions.Units.Length.MetersNoPrec)
                {
                    return Definitions.Units.Length.Millimeters2Prec;
                }
                if (gcu == Definitions.Units.Length.FeetNoPrec)
                {
                    return Definitions.Units.Length.Inches3Prec;
                }
                return gcu;
            }
            else
            {
                return GetLordeNoUnit(transmitterUnitSelector, gpp, string.Empty);
            }
        }

        /// <summary>
        /// Returns null for any mode other than CableLength and DensityForGasMeasure.
        /// </summary>
        public IUnit GetLordeNoUnit(ITransmitterUnitSelector transmitterUnitSelector, EUnitSelectionMode mode)
        {
            switch (mode)
            {
                case EUnitSelectionMode.CableLength:
                {

                    // Reverse of the length mapping in the GPP overload: millimeters with 2
                    // decimals go back to meters without decimals, inches with 3 back to feet
                    // without decimals.
                    IUnit gcu = GetLordeNoUnit(transmitterUnitSelector, GPP.Length, string.Empty);

                    if (gcu == Definitions.Units.Length.Millimeters2Prec)
                    {
                        return Definitions.Units.Length.MetersNoPrec;
                    }
                    if (gcu == Definitions.Units.Length.Inches3Prec)
                    {
                        return Definitions.Units.Length.FeetNoPrec;
                    }
                    return gcu;
                }
                case EUnitSelectionMode.DensityForGasMeasure:
                {
                    // Gas density is shown in kilograms per cubic meter with 2 decimals when the
                    // configured density unit is grams per cubic centimeter with 3.
                    IUnit gcu = GetLordeNoUnit(transmitterUnitSelector, GPP.Density, string.Empty);
                    if (gcu == Definitions.Units.Density.GramsPerCentiMeterCubed3Prec)
                    {
                        return Definitions.Units.Density.KiloGramsPerMeterCubed2Prec;
                    }
                    return gcu;
                }
                default:
                {
                    return null;
                }
            }
        }

        public IUnit GetLordeNoUnit(ITransmitterUnitSelector transmitterUnitSelector, GPP gpp, string channel)
        {
            try
            {
                var unitConfig = m_ConfigManager.CurrentConfiguration.GlobalConfig.UnitsConfig;

                IList<IUnitConfig> units = unitConfig.Units;
                // The first global entry for the GPP wins and ends the lookup, so for a GPP listed
                // globally any per-channel entry is never reached.
                IUnitConfig unitsConfigLayout = units.FirstOrDefault(oneElem => oneElem.GlobalPhysicalProperty == (uint)gpp);
                if (unitsConfigLayout != null)
                {
                    var unitsLayoutGpp = (GPP)unitsConfigLayout.GlobalPhysicalProperty;
                    int unitId = unitsConfigLayout.SelectedUnitId;
                    if (unitsConfigLayout.UseUnitAsSelectedInXML)
                    {
                        // Without a transmitter selector the GPP's default unit is used instead of
                        // the transmitter's.
                        return transmitterUnitSelector != null
                                   ? transmitterUnitSelector.GetUnit(unitsLayoutGpp)
                                   : GetDefaultGPPUnit(gpp);
                    }

                    return GetGPPUnit(gpp, unitId);
                }

                IList<IChannelUnitConfig> channelUnits = unitConfig.ChannelUnits;
                // Channel entries must match both GPP and channel; the GPP-only overloads pass an
                // empty channel.
                IChannelUnitConfig channelUnitsConfigLayout =
                    channelUnits.FirstOrDefault(
                        oneElem => oneElem.GlobalPhysicalProperty == (uint)gpp && oneElem.Channel == channel);

                if (channelUnitsConfigLayout != null)
                {
                    var unitsLayoutGpp = (GPP)channelUnitsConfigLayout.GlobalPhysicalProperty;
                    int unitId = channelUnitsConfigLayout.SelectedUnitId;
                    if (channelUnitsConfigLayout.UseUnitAsSelectedInXML)
                    {
                        return transmitterUnitSelector != null
                                   ? transmitterUnitSelector.GetUnit(unitsLayoutGpp, channel)
                                   : GetDefaultGPPUnit(gpp);
                    }

                    // A total replacement unit is resolved through the matching flow GPP, and the
                    // total unit attached to that flow unit is returned.
                    if (Definitions.Units.IsTotalReplacementUnit(unitsLayoutGpp, unitId))
                    {
                        var flowGpp = Definitions.Units.GetFlowGppFromTotalGpp(unitsLayoutGpp);
                        var flowUnit = GetLordeNoUnit(transmitterUnitSelector, flowGpp, channel) as GPPFlowUnit;
                        return flowUnit.TotalUnit;
                    }

                    return GetGPPUnit(gpp, unitId);
                }

                if(IsAnalyticsGpp(gpp))
                {
                    // Only the concrete TransmitterUnitSelector can give analytics units; any
                    // other selector or none yields the default unit.
                    return transmitterUnitSelector != null && transmitterUnitSelector is TransmitterUnitSelector
                               ? ((TransmitterUnitSelector) transmitterUnitSelector).GetAnalyticsUnit(gpp, channel)
                               : GetDefaultGPPUnit(gpp);
                }

                if (gpp == GPP.UserValue)
                {
                    string msg = string.Format("GetLordeNoUnit of GPP {0} requested. Thats not valid.", gpp);
                    s_Log.LogError(msg);
                }

                return GetDefaultGPPUnit(gpp);
            }
            catch (Exception err)
            {
                // Any exception in the lookup, including from a flow unit that is not a
                // GPPFlowUnit, is logged as a warning and yields null, so callers must handle
                // null.
                s_Log.LogWarning("GetLordeNoUnit - Failed with exception " + err);
                return null;
            }
        }

        /// <summary>
        /// Never returns null: an unknown id gives a placeholder unit named Unknown.
        /// </summary>
        private static IUnit GetGPPUnit(GPP gpp, Int32 unitId)
        {
            IList<IUnit> units = Definitions.Units.GetGPPUnits(gpp);
            IUnit retUnit = units.FirstOrDefault(oneElem => oneElem.Id == unitId);

            if (retUnit == null)
            {
                retUnit = new GPPUnit("Unknown", 1.0, 0.0, 2);
            }

            return retUnit;
        }

        /// <summary>
        /// Picks the first unit marked as default for the GPP, with the same Unknown placeholder
        /// when none is marked.
        /// </summary>
        private static IUnit GetDefaultGPPUnit(GPP gpp)
        {
            IList<IUnit> units = Definitions.Units.GetGPPUnits(gpp);
            IUnit retUnit = units.FirstOrDefault(oneElem => oneElem.IsDefaultUnit);

            if (retUnit == null)
            {
                retUnit = new GPPUnit("Unknown", 1.0, 0.0, 2);
            }

            return retUnit;
        }

        // this is a workaround to ignore a bad configuration setup in XML - Analytics GPPS have to be 
        // part of channel configurations (like etc and staggeredetc)
        private static bool IsAnalyticsGpp(GPP gpp)
        {
            // True for five GPPs, UserValue among them, which routes them through the analytics
            // branch of the main lookup.
            return GPP.Concentration == gpp ||
                   GPP.FractionMol == gpp ||
                   GPP.FractionMass == gpp ||
                   GPP.UserValue == gpp || 
                   GPP.FractionVolume == gpp;

        }
    }
}
