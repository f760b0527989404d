/*
 * Report header fields: station, company, meter, location tag and technician strings, plus the
 * number ComputedSOS.
 */
namespace LordeNo.Configuration.Contracts
{
	public interface IHeaderDetails
	{
        string StationName { get; set; }
        string Company { get; set; }
        string MeterName { get; set; }
        string LocationTag { get; set; }
        double ComputedSOS { get; set; }
        string Technician { get; set; }
        void Initialize(IHeaderDetails master);
	}
}
