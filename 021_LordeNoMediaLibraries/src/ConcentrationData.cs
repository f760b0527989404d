/*
 * Mutable record for one concentration entry: result name, unit and digits, option and property
 * bit masks, validity bounds, a final calculation container and hash values, with no logic of its
 * own.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    internal class ConcentrationData
    {
        public uint                   InfoOptBits;
        public double                 FluidDescriptionAndHash;
        public string                 ResName;
        public string                 ResUnit;
        public uint                   ResDigits;
        public uint                   InfoBits;
        public uint                   PropertyBits;
        public uint                   AlgorithId;
        public ConcentrationResultIs  ResIs;
        public ValidBounds            ValidBounds = null;
        public bool                   FinalCalcValid;
        public ConcentrationFinalCalcId FinalCalcId;
        public CoefficientsContainer  FinalContainer;
        /// <summary>
        /// The array is allocated with four slots, but every slot starts null until a container is
        /// assigned to it.
        /// </summary>
        public CoefficientsContainer[] Coeffs = new CoefficientsContainer[4];
        public uint                   MyDataHash;
        public uint                   DataHash4Coeffs;
    }
}
