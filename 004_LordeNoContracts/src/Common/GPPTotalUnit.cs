/*
 * Unit of an accumulated total that links to its unscaled counterpart. Its three constructors
 * mirror GPPUnit's quantity-based ones. Each falls back to the unit itself when no unscaled unit
 * is passed, so a freshly built unit never has a null link, and an unscaled unit points at itself.
 */
namespace LordeNo.Contracts.Common
{
    public class GPPTotalUnit : GPPUnit
    {
        public GPPTotalUnit(GPP gpp,
                            int id,
                            string name,
                            double factor,
                            double offset,
                            int decimalPlaces,
                            bool isDefaultUnit,
                            GPPTotalUnit unscaledUnit = null)
        :
            base(gpp, id, name, factor, offset, decimalPlaces, isDefaultUnit)
        {
            // A self-reference marks this unit as its own unscaled base; passing another unit
            // links to that unit instead.
            UnscaledUnit = unscaledUnit ?? this;
        }

        public GPPTotalUnit(GPP gpp,
                            int id,
                            string name,
                            double factor,
                            double offset,
                            int decimalPlaces,
                            bool isDefaultUnit,
                            int modbusId1,
                            bool isDefaultUnitModbus1,
                            int modbusId2,
                            bool isDefaultUnitModbus2,
                            GPPTotalUnit unscaledUnit = null)
        :
            base(gpp, id, name, factor, offset, decimalPlaces, isDefaultUnit,
                modbusId1, isDefaultUnitModbus1, modbusId2, isDefaultUnitModbus2)
        {
            UnscaledUnit = unscaledUnit ?? this;
        }

        public GPPTotalUnit(
            GPP gpp,
            int id,
            string name,
            double factor,
            double offset,
            int decimalPlaces,
            bool isDefaultUnit,
            int modbusId,
            bool isDefaultUnitModbus,
            GPPTotalUnit unscaledUnit = null
            ) : base(
                gpp,
                id,
                name,
                factor,
                offset,
                decimalPlaces,
                isDefaultUnit,
                modbusId,
                isDefaultUnitModbus)
        {
            UnscaledUnit = unscaledUnit ?? this;
        }

        /// <summary>
        /// Publicly settable, unlike the other unit properties, so the link can be rewired after
        /// construction, even to null.
        /// </summary>
        public GPPTotalUnit UnscaledUnit { get; set; }
    }
}
