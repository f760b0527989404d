using System.Linq;

namespace LordeNo.UI.Common
{
    public partial class StatisticsTableViewModel
    {
        /// <summary>
        /// True when every flag has the same value (also for none or one flag).
        /// </summary>
        private static bool AllAreEqual(bool[] values)
        {
            return values.Distinct().Count() <= 1;
        }
    }
}
