/*
 * Defines the thirty-two third-segment codes, the three characters at offsets 4–6 of a model code,
 * as the only instances of this type. The codes begin with E, L, N or W followed by two more
 * characters. They carry no extra data; the builder uses All to parse raw codes and to map each
 * known model to its third segment.
 */
using System.Collections.Generic;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    class TransducerModelCodePart3 : TransducerModelCodePart,ITransducerModelCodePart3
    {
        /// <summary>
        /// The constructor is private so that no code outside this class can add segments; All
        /// below is the complete set the builder can ever match or return.
        /// </summary>
        private TransducerModelCodePart3(string code)
            : base(code)
        {
        }

        /// <summary>
        /// Each code must be unique in All: the builder's Single and SingleOrDefault calls throw if
        /// two entries share a code, and for the parser this includes codes that differ only in
        /// case.
        /// </summary>
        private static readonly ITransducerModelCodePart3 E45 = new TransducerModelCodePart3("E45");
        private static readonly ITransducerModelCodePart3 E51 = new TransducerModelCodePart3("E51");
        private static readonly ITransducerModelCodePart3 E52 = new TransducerModelCodePart3("E52");
        private static readonly ITransducerModelCodePart3 E53 = new TransducerModelCodePart3("E53");
        private static readonly ITransducerModelCodePart3 E85 = new TransducerModelCodePart3("E85");
        private static readonly ITransducerModelCodePart3 EH5 = new TransducerModelCodePart3("EH5");
        private static readonly ITransducerModelCodePart3 EW5 = new TransducerModelCodePart3("EW5");
        private static readonly ITransducerModelCodePart3 EZ7 = new TransducerModelCodePart3("EZ7");
        private static readonly ITransducerModelCodePart3 LI1 = new TransducerModelCodePart3("LI1");
        private static readonly ITransducerModelCodePart3 LI3 = new TransducerModelCodePart3("LI3");
        private static readonly ITransducerModelCodePart3 LI8 = new TransducerModelCodePart3("LI8");
        private static readonly ITransducerModelCodePart3 LK1 = new TransducerModelCodePart3("LK1");
        private static readonly ITransducerModelCodePart3 LZ7 = new TransducerModelCodePart3("LZ7");
        private static readonly ITransducerModelCodePart3 N31 = new TransducerModelCodePart3("N31");
        private static readonly ITransducerModelCodePart3 N33 = new TransducerModelCodePart3("N33");
        private static readonly ITransducerModelCodePart3 N41 = new TransducerModelCodePart3("N41");
        private static readonly ITransducerModelCodePart3 N43 = new TransducerModelCodePart3("N43");
        private static readonly ITransducerModelCodePart3 N51 = new TransducerModelCodePart3("N51");
        private static readonly ITransducerModelCodePart3 N52 = new TransducerModelCodePart3("N52");
        private static readonly ITransducerModelCodePart3 N53 = new TransducerModelCodePart3("N53");
        private static readonly ITransducerModelCodePart3 N62 = new TransducerModelCodePart3("N62");
        private static readonly ITransducerModelCodePart3 N71 = new TransducerModelCodePart3("N71");
        private static readonly ITransducerModelCodePart3 N73 = new TransducerModelCodePart3("N73");
        private static readonly ITransducerModelCodePart3 N81 = new TransducerModelCodePart3("N81");
        private static readonly ITransducerModelCodePart3 N83 = new TransducerModelCodePart3("N83");
        private static readonly ITransducerModelCodePart3 NC3 = new TransducerModelCodePart3("NC3");
        private static readonly ITransducerModelCodePart3 NH1 = new TransducerModelCodePart3("NH1");
        private static readonly ITransducerModelCodePart3 NH3 = new TransducerModelCodePart3("NH3");
        private static readonly ITransducerModelCodePart3 NW1 = new TransducerModelCodePart3("NW1");
        private static readonly ITransducerModelCodePart3 NW3 = new TransducerModelCodePart3("NW3");
        private static readonly ITransducerModelCodePart3 NZ7 = new TransducerModelCodePart3("NZ7");
        private static readonly ITransducerModelCodePart3 WH3 = new TransducerModelCodePart3("WH3");

        /// <summary>
        /// Declared after the fields because static initializers run in textual order. A field left
        /// out of this array can never be parsed, and a known model that uses it would make the
        /// builder's GetPart3 throw.
        /// </summary>
        internal static readonly IEnumerable<ITransducerModelCodePart3> All =
            new[]
                {
                    E45, E51, E52, E53, E85, EH5, EW5, EZ7, LI1, LI3, LI8, LK1, LZ7, N31, N33, N41, N43, N51, N52,
                    N53, N62, N71, N73, N81, N83, NC3, NH1, NH3, NW1, NW3, NZ7, WH3
                };
    }
}
