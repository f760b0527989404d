using System;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;
using LordeNo.DataProvider.ArmFluxus.Contracts;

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
            EFluxusArgument arg0 = EFluxusArgument.None, EFluxusArgument arg1 = EFluxusArgument.None, Byte[] blob = null)
        {
            var commandBlob = new CommandBlob(compression, command, subCommand, arg0, arg1, blob);

            return commandBlob.GetBytes();
        }

        /// <summary>
        /// Splits a reply into the device result, the reply argument and the payload, unzipped if the
        /// reply is zipped. blob is null when the reply carries no payload. A reply shorter than its
        /// header, or a zipped one that is too short or fails its CRC, gives ProtocolViolation.
        /// </summary>
        static public ArmFluxusResult DecodeAnswer(Byte[] data, out FluxusResult result, out EFluxusArgument argument, out Byte[] blob)
        {
            result = FluxusResult.UnspecifiedError;
            argument = EFluxusArgument.None;
            blob = null;

            if (data == null || data.Length < AnswerHeaderSize)
            {
                s_Log.LogError("The answer is shorter than its header.");
                return ArmFluxusResult.ProtocolViolation;
            }

            var reply = new BlobReply(data);
            if (reply.Payload == null)
            {
                return ArmFluxusResult.ProtocolViolation;
            }

            result = reply.Header.Result;
            argument = reply.Header.Argument;
            if (reply.Payload.Length != 0)
            {
                blob = reply.Payload;
            }

            return ArmFluxusResult.Success;
        }
    }
}
