/*
 * Defines the eight first-segment codes as the only instances, since the constructor is private,
 * and flags codes whose second letter is R or T.
 */
using System.Collections.Generic;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    class TransducerModelCodePart1 : TransducerModelCodePart,ITransducerModelCodePart1
    {
        private TransducerModelCodePart1(string code) : base(code)
        {
        }

        private static readonly ITransducerModelCodePart1 CD = new TransducerModelCodePart1("CD");
        private static readonly ITransducerModelCodePart1 GD = new TransducerModelCodePart1("GD");
        private static readonly ITransducerModelCodePart1 CL = new TransducerModelCodePart1("CL");
        private static readonly ITransducerModelCodePart1 GL = new TransducerModelCodePart1("GL");
        private static readonly ITransducerModelCodePart1 CT = new TransducerModelCodePart1("CT");
        private static readonly ITransducerModelCodePart1 CR = new TransducerModelCodePart1("CR");
        private static readonly ITransducerModelCodePart1 GR = new TransducerModelCodePart1("GR");
        private static readonly ITransducerModelCodePart1 GT = new TransducerModelCodePart1("GT");

        /// <summary>
        /// Static initializers run in textual order, so All must stay below the fields it lists or
        /// it would hold nulls.
        /// </summary>
        internal static readonly IEnumerable<ITransducerModelCodePart1> All = new[] { CD, GD, CL, GL, CT, CR, GR, GT };

        public bool IsLambWave
        {
            get
            {
                // Code always has two characters here; CT, CR, GR and GT return true, while CD,
                // GD, CL and GL return false.
                return this.Code[1] == 'R' ||
                       this.Code[1] == 'T' ;
            }
        }
    }
}
