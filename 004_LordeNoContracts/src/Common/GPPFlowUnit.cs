/*
 * Unit of a flow quantity that also names its matching total unit. Its three constructors mirror
 * GPPUnit's quantity-based ones (no, one or two Modbus ids) and pass every unit argument through
 * unchanged. Each then stores the total unit, whose private setter fixes it after construction.
 */
namespace LordeNo.Contracts.Common
{
    public class GPPFlowUnit : GPPUnit
    {
        /// <summary>
        /// Variant without Modbus ids, so the inherited Modbus arrays stay empty. Nothing here
        /// checks totalUnit for null.
        /// </summary>
        public GPPFlowUnit(GPP gpp,
            int id,
            string name,
            double factor,
            double offset,
            int decimalPlaces,
            bool isDefaultUnit,
            GPPTotalUnit totalUnit)
            : base(gpp, id, name, factor, offset, decimalPlaces, isDefaultUnit)
        {
            // NOTE: <pure json> flow units don't know about total-units, but some <pure json> total-units refer to flow-units
            TotalUnit = totalUnit;
        }


        /// <summary>
        /// Two-id variant: the base fills the parallel Modbus id and default-flag arrays in
        /// argument order, index 0 first.
        /// </summary>
        public GPPFlowUnit(GPP gpp,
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
                           GPPTotalUnit correspondingTotalUnit)
            : base(gpp,
                   id,
                   name,
                   factor,
                   offset,
                   decimalPlaces,
                   isDefaultUnit,
                   modbusId1,
                   isDefaultUnitModbus1,
                   modbusId2,
                   isDefaultUnitModbus2)
        {
            TotalUnit = correspondingTotalUnit;
        }


        /// <summary>
        /// One-id variant: the base builds one-element Modbus arrays before the total unit is
        /// stored.
        /// </summary>
        public GPPFlowUnit(GPP gpp,
                           int id,
                           string name,
                           double factor,
                           double offset,
                           int decimalPlaces,
                           bool isDefaultUnit,
                           int modbusId,
                           bool isDefaultUnitModbus,
                           GPPTotalUnit correspondingTotalUnit)
            : base(gpp,
                   id,
                   name,
                   factor,
                   offset,
                   decimalPlaces,
                   isDefaultUnit,
                   modbusId,
                   isDefaultUnitModbus)
        {
            TotalUnit = correspondingTotalUnit;
        }

        // this might be null for pure json description entries
        public GPPTotalUnit TotalUnit { get; private set; }
    }
}
