using System;
using GardeVik.Contracts.Tools;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal static class ArmFluxusCodec
    {
        private static readonly Source s_Log = new Source("DataProvider.ArmFluxus.ArmFluxusCodec");

        /// <summary>
        /// Reply header length: compression, result, info bits and argument, one byte each, as read
        /// by BlobHeader.
        /// </summary>
        public const int AnswerHeaderSize = 4;

        /// <summary>
        /// Command header length: compression, command, sub command and two arguments, one byte
        /// each, as written by CommandHeader.
        /// </summary>
        public const int CommandHeaderSize = 5;

        /// <summary>
        /// Four bytes original size, two bytes CRC, one info byte and one reserved byte.
        /// </summary>
        public const int CompressedBlobHeaderSize = 8;

        static public Byte[] EncodeCommand(FluxusCommandCompression compression, FluxusCommand command, FluxusSubCommand subCommand,
            EFluxusArgument arg0 = EFluxusArgument.Dummy, EFluxusArgument arg1 = EFluxusArgument.Dummy, Byte[] blob = null)
        {
            var commandBlob = new CommandBlob(compression, command, subCommand, arg0, arg1, blob);

            return commandBlob.GetBytes();
        }
    }
}
