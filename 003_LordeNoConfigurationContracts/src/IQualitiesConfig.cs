/*
 * Quality definitions kept in a list and managed by AddNewQualitie, DeleteQualitie and
 * ClearQualities. The add overload also accepts a master.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IQualitiesConfig
	{
		IList<IQuality> Qualities { get; }
        IQuality AddNewQualitie();
        IQuality AddNewQualitie(IQuality master);
        bool DeleteQualitie(IQuality quality);
        void ClearQualities();
        void Initialize(IQualitiesConfig master);
	}
}
