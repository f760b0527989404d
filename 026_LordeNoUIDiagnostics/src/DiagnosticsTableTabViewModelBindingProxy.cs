/*
 * Closes GenericBindingProxy over DiagnosticsTableTabViewModel as a non-generic class with a
 * parameterless constructor, adding no members of its own.
 */
namespace LordeNo.UI.Diagnostics
{
    #region USING DIRECTIVES

    using LordeNo.UI.Common;

    #endregion // USING DIRECTIVES

    public class DiagnosticsTableTabViewModelBindingProxy : GenericBindingProxy<DiagnosticsTableTabViewModel>
    {
        #region INTERFACE

        public DiagnosticsTableTabViewModelBindingProxy()
        {
        }

        #endregion // INTERFACE
    }
}
