/*
 * Plain native stand-in for the meter maker's ArmFluxV25Importer.dll (V25 .flx import and the V25 download over a
 * COM port), for running under Mono off Windows (mapped with <dllmap> in LordeNo.DataProvider.dll.config).
 * It holds no importer and opens no port: every call reports failure with the codes the callers know
 * (FlxFileToFluxusFileResults.ErrUnspec, FluxDataV25ReceiveFileResults.ErrComPortFail) and writes no file.
 */

#define FLX_ERR_UNSPEC 1
#define V25_ERR_COM_PORT_FAIL 2

int FlxFileToFluxusFile(const void *flxFileName, const void *binOutfileName, int options)
{
    (void)flxFileName;
    (void)binOutfileName;
    (void)options;
    return FLX_ERR_UNSPEC;
}

int FluxDataV25ReceiveFileEx(const void *flxFileName, int comNr, int options, int baudrate, int parity, int stopBits,
                             int blockSize)
{
    (void)flxFileName;
    (void)comNr;
    (void)options;
    (void)baudrate;
    (void)parity;
    (void)stopBits;
    (void)blockSize;
    return V25_ERR_COM_PORT_FAIL;
}
