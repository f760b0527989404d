/*
 * Declares an empty class whose members all come from Setup.
 */
using System.Resources;

namespace LordeNo.Localization.Setup
{
    /// <summary>
    /// Declaring no constructor requires Setup to have an accessible parameterless one.
    /// </summary>
    public class SetupBase : Setup
    {
    }
}
