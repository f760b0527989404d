/*
 * A Green, Yellow or Red band given by a lower and an upper limit.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IQualityRange
	{
        EQualityRangeType Type { get; set; }
        double LowerLimit { get; set; }
        double UpperLimit { get; set; }
        void Initialize(IQualityRange master);
	}
}
