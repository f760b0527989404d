/*
 * Estimates how many bytes a command's answer will take. It starts from fixed sizes for three
 * command/subcommand pairs and passes observed answer sizes on to the ValueEstimator base. Both
 * methods hand the same static table to the base class, so every instance works on one shared
 * table.
 */
using System.Collections.Generic;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace LordeNo.DataProvider.ArmFluxus
{
    class ReceiveSizeEstimator: ValueEstimator
    {
        #region Static initialization

        /// <summary>
        /// Filled once by the static constructor before any instance is used; keys come from
        /// ValueEstimator.ToKey.
        /// </summary>
        protected static Dictionary<int, int> s_InitialValues;

        static ReceiveSizeEstimator()
        {
            s_InitialValues = new Dictionary<int, int>();

            // Keys combine command and subcommand, so the same subcommand under different
            // commands, as here for Setup and Logger, gets a separate start value.
            s_InitialValues[
                ValueEstimator.ToKey(
                    FluxusCommand.Setup,
                    FluxusSubCommand.ReadCurrentSetup)] = 50000;

            s_InitialValues[
                ValueEstimator.ToKey(
                    FluxusCommand.Logger,
                    FluxusSubCommand.ReadCurrentSetup)] = 10000000;

            s_InitialValues[
                ValueEstimator.ToKey(
                    FluxusCommand.Measure,
                    FluxusSubCommand.GetResults)] = 1000;
        }
        #endregion

        /// <summary>
        /// Estimate the size of receive data
        /// </summary>
        public int GetEstimatedValue(CommandBase command)
        {
            // Delegates to the base overload with the shared table; pairs without an entry are
            // left to the base class.
            return GetEstimatedValue(command, s_InitialValues);
        }

        /// <summary>
        /// Updates the expected size of the answer with the size of the answer received.
        /// </summary>
        public void UpdateValue(CommandBase command, uint observedReceiveSize)
        {
            // The observed size is cast from uint to int before it is passed on.
            UpdateValue(command, s_InitialValues, (int)observedReceiveSize);
        }
    }
}
