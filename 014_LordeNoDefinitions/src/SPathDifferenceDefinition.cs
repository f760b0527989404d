/*
 * Struct holding a path difference type together with a source logger column and a path difference
 * logger column, all set only through its constructor.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.Definitions
{
    public struct SPathDifferenceDefinition
    {   
        public EPathDifferenceType Type { get; private set; }
        public ELoggerCol SourceLoggerCol { get; private set; }
        public ELoggerCol PathDiffLoggerCol { get; private set; }

        /// <summary>
        /// Calling this() first initializes the auto-property backing fields, letting the struct
        /// constructor assign the properties.
        /// </summary>
        public SPathDifferenceDefinition(EPathDifferenceType type, ELoggerCol sourceLoggerCol, ELoggerCol pathDiffLoggerCol)
            : this()
        {
            Type = type;
            SourceLoggerCol = sourceLoggerCol;
            PathDiffLoggerCol = pathDiffLoggerCol;
        }
    }
}
