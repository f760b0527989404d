/*
 * Steam coefficient set in which boiling temperature, vaporization heat and enthalpy correction
 * each get their own default container at construction. Those three cannot be replaced from
 * outside, while BoilingRange starts at zero and can still be set.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.DataSource.Common.Models.Setup.Common
{
    internal class InvalidSteamCoefficient : ISteamCoefficient
    {
        public InvalidSteamCoefficient()
        {
            BoilingTemp = new InvalidCoefficientsContainer();
            VaporizationHeat = new InvalidCoefficientsContainer();
            EnthalpyCorr = new InvalidCoefficientsContainer();
        }

        public ICoefficientsContainer BoilingTemp { get; private set; }

        public float BoilingRange { get; set; }

        public ICoefficientsContainer VaporizationHeat { get; private set; }

        public ICoefficientsContainer EnthalpyCorr { get; private set; }
    }
}
