/*
 * Serialises a command's five header bytes in a fixed order: compression, command, sub-command and
 * the two arguments, each enum cast to a single byte.
 */
using System;
using System.IO;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class CommandHeader
    {
        internal CommandHeader(FluxusCommandCompression compression, FluxusCommand command, FluxusSubCommand subCommand,
            EFluxusArgument arg0 = EFluxusArgument.None, EFluxusArgument arg1 = EFluxusArgument.None)
        {
            Compression = compression;
            m_Command = command;
            m_SubCommand = subCommand;
            m_Arg0 = arg0;
            m_Arg1 = arg1;
        }

        private readonly FluxusCommand m_Command;

        private readonly FluxusSubCommand m_SubCommand;

        private readonly EFluxusArgument m_Arg0;

        private readonly EFluxusArgument m_Arg1;

        /// <summary>
        /// A writable field, unlike the others, because CommandBlob sets it to None when
        /// compressing the payload fails.
        /// </summary>
        internal FluxusCommandCompression Compression;

        internal Byte[] GetBytes()
        {
            var stream = new MemoryStream();

            // Casting to byte keeps only the low eight bits of each enum value.
            stream.WriteByte((byte)Compression);
            stream.WriteByte((byte)m_Command);
            stream.WriteByte((byte)m_SubCommand);
            stream.WriteByte((byte)m_Arg0);
            stream.WriteByte((byte)m_Arg1);
            return stream.ToArray();
        }
    }
}
