/*
 * Derives from UI and adds only an empty public parameterless constructor.
 */
namespace LordeNo.Localization.UI
{
    public class UIBase : UI
    {
        public UIBase()
        {
        }
    }
}
