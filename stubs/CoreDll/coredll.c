/* Stand-in for the phone's CoreDll (a device this machine lacks): the LED that vibrates the
   phone and the sound player. It keeps the project's own calls working under Mono and plays
   nothing; each call is reported on standard error. */
#include <stdio.h>
#include <stdint.h>

typedef struct { uint32_t LedNum; int32_t OnOffBlink; int32_t TotalCycleTime, OnTime, OffTime, MetaCycleOn, MetaCycleOff; } NLED_SETTINGS_INFO;

int NLedSetDevice(int32_t id, NLED_SETTINGS_INFO *info)
{
    fprintf(stderr, "CoreDll: LED %u state %d\n", info->LedNum, info->OnOffBlink);
    return 1;
}

int NLedGetDeviceInfo(int32_t id, void *info)
{
    return 0;
}

int PlaySoundW(const uint16_t *name, int module, int flags)
{
    fprintf(stderr, "CoreDll: PlaySoundW\n");
    return 1;
}
