/*
 * Reads the four-byte reply header into its properties, one byte each, in order: compression,
 * device result, info bits and argument.
 */
using System;
using LordeNo.Contracts.DataProvider;
using LordeNo.DataProvider.ArmFluxus.Commands;

namespace LordeNo.DataProvider.ArmFluxus
{
    internal class BlobHeader
    {
        /// <summary>
        /// Needs at least four bytes; DecodeAnswer checks the reply length before BlobReply builds
        /// this header.
        /// </summary>
        internal BlobHeader(Byte[] header)
        {
            Compression = (FluxusAnswerCompression)header[0];
            Result = (FluxusResult)header[1];
            InfoBits =  header[2];
            Argument = (EFluxusArgument)header[3];
        }

        internal FluxusAnswerCompression Compression { get; private set; }

        internal FluxusResult Result { get; private set; }

        internal Byte InfoBits { get; private set; }

        internal EFluxusArgument Argument { get; private set; }
    }
}
