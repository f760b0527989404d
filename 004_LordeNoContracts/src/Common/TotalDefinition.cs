/*
 * Immutable description of one totalizer: its total type and the logger columns for the flow value
 * and for the positive and negative totals, all fixed by the constructor.
 */
namespace LordeNo.Contracts.Common
{
    public class TotalDefinition
    {
        public ETotalType Type { get; private set; }

        public ELoggerCol FlowLoggerCol { get; private set; }

        public ELoggerCol PositivLoggerCol { get; private set; }

        public ELoggerCol NegativeLoggerCol { get; private set; }

        public TotalDefinition(ETotalType type,
                               ELoggerCol flowLoggerCol,
                               ELoggerCol positivLoggerCol,
                               ELoggerCol negativeLoggerCol)
        {
            Type = type;
            FlowLoggerCol = flowLoggerCol;
            PositivLoggerCol = positivLoggerCol;
            NegativeLoggerCol = negativeLoggerCol;
        }
    }
}
