/*
 * Defines the eleven second-segment codes as the only instances and maps each code's first letter
 * to a main frequency in hertz.
 */
using System.Collections.Generic;
using LordeNo.Contracts.MediaLibraries;

namespace LordeNo.MediaLibraries.TransducerModel
{
    class TransducerModelCodePart2 : TransducerModelCodePart,ITransducerModelCodePart2
    {
        private TransducerModelCodePart2(string code) : base(code)
        {
        }

        /// <summary>
        /// The private constructor keeps these shared instances unique, so reference equality in
        /// Distinct and the builder's lookups sees one object per code.
        /// </summary>
        private static readonly ITransducerModelCodePart2 F1 = new TransducerModelCodePart2("F1");
        private static readonly ITransducerModelCodePart2 G1 = new TransducerModelCodePart2("G1");
        private static readonly ITransducerModelCodePart2 H1 = new TransducerModelCodePart2("H1");
        private static readonly ITransducerModelCodePart2 K1 = new TransducerModelCodePart2("K1");
        private static readonly ITransducerModelCodePart2 M1 = new TransducerModelCodePart2("M1");
        private static readonly ITransducerModelCodePart2 M2 = new TransducerModelCodePart2("M2");
        private static readonly ITransducerModelCodePart2 Q1 = new TransducerModelCodePart2("Q1");
        private static readonly ITransducerModelCodePart2 Q2 = new TransducerModelCodePart2("Q2");
        private static readonly ITransducerModelCodePart2 P1 = new TransducerModelCodePart2("P1");
        private static readonly ITransducerModelCodePart2 P2 = new TransducerModelCodePart2("P2");
        private static readonly ITransducerModelCodePart2 S1 = new TransducerModelCodePart2("S1");

        /// <summary>
        /// This must follow the fields above: static initializers run in textual order, and an
        /// earlier All would capture null entries.
        /// </summary>
        internal static readonly IEnumerable<ITransducerModelCodePart2> All =
            new[] { F1, G1, H1, K1, M1, M2, Q1, Q2, P1, P2, S1 };

        public double MainFrequencyHz
        {
            get
            {
                // Only the letter counts, so M1 and M2 both give 1e6 Hz, and Q1 and Q2 both give
                // 4e6 Hz; every listed code has a case, so the default 0 is never returned for
                // these instances.
                switch (Code[0])
                {
                    case 'F':
                        return 150e3;
                    case 'G':
                        return 200e3;
                    case 'H':
                        return 300e3;
                    case 'K':
                        return 500e3;
                    case 'M':
                        return 1e6;
                    case 'P':
                        return 2e6;
                    case 'Q':
                        return 4e6;
                    case 'S':
                        return 8e6;
                    default: return 0;
                }
            }
        }
    }
}
