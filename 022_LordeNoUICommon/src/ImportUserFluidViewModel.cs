/*
 * Wraps one fluid offered for import as a selectable row. Toggling Import reruns the conflict
 * check. A selected fluid is flagged HasConflict when any fluid in the current collection IsEqual
 * to it, and deselecting clears the flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    public class ImportUserFluidViewModel : ImportUserSubstanceViewModel
    {
        public ImportUserFluidViewModel(ILogicUserFluid userFluid, IEnumerable<ILogicUserFluid> currentUserFluids) : base(userFluid)
        {
            m_CurrentUserFluids = currentUserFluids;
            UserFluid = userFluid;
            Type = userFluid.UserFluidType;
            m_Import = false;
        }

        public ILogicUserFluid UserFluid { get; private set; }

        public EUserFluidType Type { get; private set; }

        public bool Import
        {
            get { return m_Import; }
            set
            {
                // Setting the current value again returns early, so the check and its warning
                // notification run only on a real change.
                if(value == m_Import)
                {
                    return;
                }

                m_Import = value;
                CheckUserFluid();
            }
        }

        private void CheckUserFluid()
        {
            if (!Import)
            {
                HasConflict = false;
                return;
            }
            // ReferenceEquals against null tells whether FirstOrDefault found a match.
            var userFluid = m_CurrentUserFluids.FirstOrDefault(uf => uf.IsEqual(UserFluid));
            HasConflict = !ReferenceEquals(null, userFluid);
        }

        private readonly IEnumerable<ILogicUserFluid> m_CurrentUserFluids;
        private bool m_Import;
    }
}
