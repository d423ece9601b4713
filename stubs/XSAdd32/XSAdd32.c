/*
 * Stand-in for the vendor's native licence library XSAdd32 (and XSAdd32_x64), whose dongle or
 * licence server can't be had here. It is a licence server stand-in, so it always refuses:
 * GetLicInfoV returns false, writes an empty soft key and zeroes every out value.
 */
#include <stdint.h>

int GetLicInfoV(int AppNB, int ModNB, int DLL_version, char *softKey, int *isThePC,
                int64_t *start, int64_t *expiration, int *keyType, unsigned *isUseKeyOK)
{
    softKey[0] = '\0';
    *isThePC = 0;
    *start = 0;
    *expiration = 0;
    *keyType = 0;
    *isUseKeyOK = 0;
    return 0;
}
