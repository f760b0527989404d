/*
 * A color scheme held as a list of per-channel color entries. Entries can be added fresh or from a
 * master, deleted, or cleared.
 */
using System.Collections.Generic;

namespace LordeNo.Configuration.Contracts
{
	public interface IColorSchemeConfig
	{
		IList<IColorConfig> Colors { get; }
        IColorConfig AddNewColor();
        IColorConfig AddNewColor(IColorConfig master);
        bool DeleteColor(IColorConfig colorConfig);
		void ClearColors();
        void Initialize(IColorSchemeConfig master);
	}
}
