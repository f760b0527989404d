/*
 * Manages the user fluid collection. It lists the fluids under a maximum count and removes one
 * with a result code. It checks and sets device binding with an unlock code, and loads fluids from
 * a named or default file or imports them.
 */
using System.Collections.Generic;

using LordeNo.Contracts.Common;

namespace LordeNo.Contracts.Logic
{
	public interface ILogicUserFluids : IEditState
	{
		IEnumerable<ILogicUserFluid> UserFluids { get; }

		uint MaxUserFluidsCount { get; }

		ERemoveUserSubstanceResult Remove(ILogicUserFluid userFluid);

		/// <return>True if SetDeviceBinding method function should be localled</return>
		bool IsSetDataBindingSupported(ILogicUserFluid userFluid);
		bool SetDeviceBinding(ILogicUserFluid userFluid, string unlockCode);

		IEnumerable<ILogicUserFluid> LoadFromFile(string fileName);
		IEnumerable<ILogicUserFluid> LoadFromDefaultFile();
        bool Import(IEnumerable<ILogicUserFluid> userFluids);
    }
}
