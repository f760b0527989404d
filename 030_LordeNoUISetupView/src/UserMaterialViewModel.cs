/*
 * Pairs a user material from the logic layer with its position in the list and exposes the
 * material's name for display. When removing, the parent matches the selected index against Index.
 */
namespace LordeNo.UI.SetupView
{
    using Contracts.Logic;

    /// <summary>
    /// ViewModel of user media.
    /// </summary>
    public class UserMaterialViewModel
    {
        public UserMaterialViewModel(ILogicUserMaterial userMaterial, int index)
        {
            UserMaterial = userMaterial;

            Index = index;
        }

        public ILogicUserMaterial UserMaterial
        {
            get;
            private set;
        }

        public string Name
        {
            get
            {
                return UserMaterial.Name;
            }
        }

        public int Index
        {
            get;
            private set;
        }
    }
}
