/*
 * Wraps one user material offered for import and flags a conflict when it is marked for import and
 * equals a material already in use. The conflict is recomputed only when Import changes, by
 * comparing with IsEqual against the materials given at construction. Clearing Import clears the
 * conflict.
 */
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common.Helper;


namespace LordeNo.UI.Common
{
    using System.Collections.Generic;

    public class ImportUserMaterialViewModel : ImportUserSubstanceViewModel
    {
        /// <summary>
        /// Stored as given and enumerated anew on each check.
        /// </summary>
        readonly IEnumerable<ILogicUserMaterial> m_UsedUserMaterials;
        bool m_Import;
        public ILogicUserMaterial UserMaterial { get; private set; }

        public ImportUserMaterialViewModel(ILogicUserMaterial userMaterial, IEnumerable<ILogicUserMaterial> usedUserMaterials)
            : base(userMaterial)
        {
            m_UsedUserMaterials = usedUserMaterials;
            this.UserMaterial = userMaterial;
        }

        #region Properties

        public bool Import
        {
            get
            {
                return this.m_Import;
            }

            set
            {
                if (value == this.m_Import)
                {
                    return;
                }

                this.m_Import = value;
                // Runs only on a real change, so setting the same value again does not recheck.
                this.CheckUserMaterial();
            }
        }

        #endregion

        void CheckUserMaterial()
        {
            if (!this.Import)
            {
                this.HasConflict = false;
                return;
            }

            // Compares with IsEqual rather than by reference, and the first match is enough to
            // flag the conflict.
            var materialWithSameName = this.m_UsedUserMaterials.FirstOrDefault(uf => uf.IsEqual(this.UserMaterial));
            this.HasConflict = null != materialWithSameName;
        }
    }
}
