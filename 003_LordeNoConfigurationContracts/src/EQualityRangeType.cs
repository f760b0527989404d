/*
 * Three traffic-light grades for a quality range. Green is zero and the default.
 */
namespace LordeNo.Configuration.Contracts
{
	public enum EQualityRangeType
	{
		Green,
		Yellow,
		Red
	}
}
