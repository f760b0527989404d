/*
 * Carries up to four arguments for IDeviceControl.SendCommand: two byte-valued enum arguments and
 * two strings.
 */
namespace LordeNo.Contracts.DataProvider
{
    public class CommandParameters
    {
        /// <summary>
        /// Every property is settable, so arguments can also be filled in after construction.
        /// </summary>
        public EFluxusArgument Argument0 { get; set; }
        public EFluxusArgument Argument1 { get; set; }
        public string Argument2 { get; set; }
        public string Argument3 { get; set; }

        /// <summary>
        /// The first three constructors default any enum argument they are not given to None, and
        /// leave both strings null; only the four-argument constructor sets the strings.
        /// </summary>
        public CommandParameters()
        {
            Argument0 = EFluxusArgument.None;
            Argument1 = EFluxusArgument.None;
        }

        public CommandParameters(EFluxusArgument argument0)
        {
            Argument0 = argument0;
            Argument1 = EFluxusArgument.None;
        }

        public CommandParameters(
            EFluxusArgument argument0,
            EFluxusArgument argument1)
        {
            Argument0 = argument0;
            Argument1 = argument1;
        }

        public CommandParameters(
            EFluxusArgument argument0,
            EFluxusArgument argument1,
            string argument2,
            string argument3)
        {
            Argument0 = argument0;
            Argument1 = argument1;
            Argument2 = argument2;
            Argument3 = argument3;
        }
    }
}
