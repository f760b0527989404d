/*
 * Estimates how long each (command, subcommand) pair takes, learning from observed durations.
 * ValueEstimator keeps one running value per key, seeds it lazily from a caller-supplied table or
 * the default 10, and refines it with a moving average that gives each observation 200/1000
 * weight. CommandDurationEstimator supplies a static table of initial durations and one start
 * timestamp. StartCommand must come before CompleteCommand or GetRemainingTime, because both
 * measure elapsed time from that single timestamp, so an instance tracks only one running command
 * at a time. The units of `now` are whatever the caller passes, and the table values must be in
 * the same units.
 */
using System.Collections.Generic;
using LordeNo.DataProvider.ArmFluxus.Commands;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataProvider.ArmFluxus
{
    class ValueEstimator
    {
        /// <summary>
        /// The old estimate keeps 800/1000 of its weight and each new observation contributes
        /// 200/1000.
        /// </summary>
        const int TotalWeight = 1000;
        const int ObservationWeight = 200;

        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ValueEstimator");
        private Dictionary<int, int> m_Values;

        /// <summary>
        /// Puts the command byte in bits 16-23 and the subcommand byte in bits 0-7; for example,
        /// command byte 0x02 with subcommand 0x05 gives 0x00020005.
        /// </summary>
        protected static int ToKey(FluxusCommand command, FluxusSubCommand subCommand)
        {
            return ((byte)command << 16) + (byte)subCommand;
        }

        public ValueEstimator()
        {
            m_Values = new Dictionary<int, int>();
        }

        public void Dump(string pretext)
        {
            s_Log.LogInformation(pretext);

            foreach (int key in m_Values.Keys)
            {
                // Reverses ToKey; masking with 0xffff and then casting to byte keeps only the low
                // 8 bits, the subcommand.
                FluxusCommand command = (FluxusCommand)(byte)(key >> 16);
                FluxusSubCommand subCommand = (FluxusSubCommand)(byte)(key & 0xffff);
                int value = m_Values[key];
                s_Log.LogInformation(string.Format("  {0}/{1} = {2}", command.ToString(), subCommand.ToString(), value));
            }
        }

        /// <summary>
        /// Reading an estimate also caches it, so a key's first lookup stores its initial value in
        /// m_Values.
        /// </summary>
        protected int GetEstimatedValue(CommandBase command, Dictionary<int, int> initialValues)
        {
            int key = ToKey(command.Command, command.SubCommand);
            return GetEstimatedValue(key, initialValues);
        }

        protected void UpdateValue(CommandBase command, Dictionary<int, int> initialValues, int observedValue)
        {
            int key = ToKey(command.Command, command.SubCommand);
            int value = GetEstimatedValue(key, initialValues);

            // Uses long math because value * 800 would overflow int above about 2.68 million.
            // Example: an estimate of 500 and an observation of 1000 give (500*800 + 1000*200) /
            // 1000 = 600. Integer division truncates the result.
            int newValue = (int)((((long)value) * (long)(TotalWeight - ObservationWeight) + (long)observedValue * (long)ObservationWeight) / (long)TotalWeight);

            m_Values[key] = newValue;
        }

        private int GetEstimatedValue(int key, Dictionary<int, int> initialValues)
        {
            int value;
            bool found = m_Values.TryGetValue(key, out value);
            if (!found)
            {
                int initialValue;
                found = initialValues.TryGetValue(key, out initialValue);
                // A key missing from both dictionaries falls back to 10 and is stored, so Dump and
                // later lookups show that 10.
                value = found ? initialValue : 10;
                m_Values[key] = value;
            }
            return value;
        }
    }

    class CommandDurationEstimator : ValueEstimator
    {
        /// <summary>
        /// Shared by all instances and filled once by the static constructor; pairs not listed here
        /// start at 10.
        /// </summary>
        protected static Dictionary<int, int> s_InitialValues;
        /// <summary>
        /// Overwritten by each StartCommand call.
        /// </summary>
        private long m_CommandoStartTime;

        static CommandDurationEstimator()
        {
            s_InitialValues = new Dictionary<int, int>();

            s_InitialValues[ToKey(FluxusCommand.Setup, FluxusSubCommand.WriteCurrentSetup)] = 500;
            s_InitialValues[ToKey(FluxusCommand.Setup, FluxusSubCommand.ReadCurrentSetup)] = 10;
            s_InitialValues[ToKey(FluxusCommand.Setup, FluxusSubCommand.SetDeviceLock)] = 10;
            s_InitialValues[ToKey(FluxusCommand.Setup, FluxusSubCommand.GetDeviceLock)] = 10;

            s_InitialValues[ToKey(FluxusCommand.Logger, FluxusSubCommand.ReadCurrentSetup)] = 1000;
            s_InitialValues[ToKey(FluxusCommand.Logger, FluxusSubCommand.GetSnaps)] = 200;
            s_InitialValues[ToKey(FluxusCommand.Logger, FluxusSubCommand.DeleteComplete)] = 200;
            s_InitialValues[ToKey(FluxusCommand.Logger, FluxusSubCommand.DeleteOldDatasets)] = 200;
            s_InitialValues[ToKey(FluxusCommand.Logger, FluxusSubCommand.Info)] = 200;

            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.WriteCurrentSetup  )] = 1000;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.ReadCurrentSetup  )] = 1500;

            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.GetResults        )] =  100;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.MeasureHold       )] = 1500;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.MeasureResume     )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.DeleteComplete    )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.DeleteOldDatasets )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.ResetTotalizer    )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.ChangeFastFood    )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.GetDeviceLock     )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.StopTotalizing    )] =  200;
            s_InitialValues[ToKey(FluxusCommand.Measure, FluxusSubCommand.ResetTotals       )] =  200;

            s_InitialValues[ToKey(FluxusCommand.Info   , FluxusSubCommand.DeleteOldDatasets )] =   10;
            s_InitialValues[ToKey(FluxusCommand.Info   , FluxusSubCommand.ReadCurrentSetup  )] =   10;

            s_InitialValues[ToKey(FluxusCommand.System , FluxusSubCommand.MeasureHold      )] = 1500;
        }

        public int GetEstimatedValue(CommandBase command)
        {
            return GetEstimatedValue(command, s_InitialValues);
        }

        public void StartCommand(long now)
        {
            m_CommandoStartTime = now;
        }

        public void CompleteCommand(CommandBase command, long now)
        {
            // The long difference is cast to int; in an unchecked context, differences outside int
            // range wrap.
            int observedValue = (int)(now - m_CommandoStartTime);

            UpdateValue(command, s_InitialValues, observedValue);
        }

        /// <summary>
        /// Example: an estimate of 200 with 150 spent returns 50; with 250 spent it returns 0.
        /// Equal values take the else branch and also return 0.
        /// </summary>
        public int GetRemainingTime(CommandBase command, long now)
        {
            int spentTime = (int)(now - m_CommandoStartTime);
            int estimatedTime = GetEstimatedValue(command, s_InitialValues);
            if (spentTime > estimatedTime)
            {
                return 0;
            }
            else
            {
                return estimatedTime - spentTime;
            }
        }
    }
}
