/*
 * Plain native stand-in for the meter maker's ArmFluxSubstanceCalc.dll (setup fix-ups, fluid binding and the
 * optimal transducer distance), for running under Mono off Windows (mapped with <dllmap> in
 * LordeNo.DataProvider.dll.config). It answers as a library that fixes nothing: setups pass through unchanged
 * (only their length is reported), no fluid is bound and no distance is known.
 */

#include <string.h>

#define BLOB_HEADER_SIZE 32
#define BLOB_MAGIC 0xDA7ABABEu

#define VERSION_INFO_NO_BINDING 3 /* GetVersionInfoResults / SetVersionInfoResults.NoBinding */
#define CALCULATE_STRECKE_OK 1    /* CalcuateStreckeResults.Ok */

static unsigned int read_uint32(const unsigned char *p)
{
    return (unsigned int)p[0] | (unsigned int)p[1] << 8 | (unsigned int)p[2] << 16 | (unsigned int)p[3] << 24;
}

/* Length of the blobs at the start of the buffer: blob after blob (size, then magic number) while a header fits. */
static int blobs_length(const unsigned char *setup, int size)
{
    int offset = 0;
    while (offset + BLOB_HEADER_SIZE <= size && read_uint32(setup + offset + 4) == BLOB_MAGIC)
    {
        unsigned int blobSize = read_uint32(setup + offset);
        if (blobSize < BLOB_HEADER_SIZE || blobSize > (unsigned int)(size - offset))
            break;
        offset += (int)blobSize;
    }
    return offset;
}

int Setup_AdjustDescAndHashes(int currentFwVersion, unsigned char *setupBytes, int sizeOfSetup, int *sizeOfBytes)
{
    (void)currentFwVersion;
    *sizeOfBytes = blobs_length(setupBytes, sizeOfSetup);
    return 0;
}

int Setup_RestaurateRefIDs(unsigned char *setupBytes, int sizeOfSetup, int *sizeOfBytes)
{
    *sizeOfBytes = blobs_length(setupBytes, sizeOfSetup);
    return 0;
}

int GetVersionInfo(void *userFluid, char *btd, int bufSize)
{
    (void)userFluid;
    if (bufSize > 0)
        btd[0] = '\0';
    return VERSION_INFO_NO_BINDING;
}

int SetVersionInfo(void *userFluid, const char *btd, const char *credentials)
{
    (void)userFluid;
    (void)btd;
    (void)credentials;
    return VERSION_INFO_NO_BINDING;
}

int UserSubstancesToSubstanceHandler(const void *userMaters, int sizeOfUserMaters, const void *userFluids,
                                     int sizeOfUserFluids, const void *userKnz, int sizeOfUserKnz)
{
    (void)userMaters;
    (void)sizeOfUserMaters;
    (void)userFluids;
    (void)sizeOfUserFluids;
    (void)userKnz;
    (void)sizeOfUserKnz;
    return 0;
}

int CalculateStrecke(const void *physChannelSetup, unsigned char expectedOrUsed, const void *sensProm,
                     unsigned char isLambWave20, double normTemperature, double normPressure, void *results,
                     int resultBuffSize)
{
    (void)physChannelSetup;
    (void)expectedOrUsed;
    (void)sensProm;
    (void)isLambWave20;
    (void)normTemperature;
    (void)normPressure;
    memset(results, 0, (size_t)resultBuffSize);
    return CALCULATE_STRECKE_OK;
}
