/* Stand-in for slss.dll, the licence key driver that DkBuild.cs calls. It is a driver of the
   expected version (27) with no key attached: it refuses every check, grants no trial runs or
   days, and its key prompt is cancelled. Nothing here lets the licence check pass. */
#include <stdint.h>
#include <stdio.h>

#define DRIVER_VERSION 27
#define ERR_NO_KEY 0          /* DkBuild accepts a read only when errcode is 1 */
#define KEY_NOT_ATTACHED 1    /* DkBuild accepts a key only when zc gives 0 */

/* Driver version. */
int16_t zv(void)
{
    return DRIVER_VERSION;
}

/* Character at pageNum of the key's buffer: none without a key. */
char zh(int32_t indexNum, int16_t pageNum, int16_t *errcode)
{
    *errcode = ERR_NO_KEY;
    return 0;
}

/* Whether a key is attached. */
int16_t zc(int32_t indexNum)
{
    return KEY_NOT_ATTACHED;
}

/* Key prompt showing outmsg (a BSTR: UTF-16 characters): nobody can enter a key here, so the
   prompt is cancelled (0). */
int16_t zu(int32_t indexNum, const uint16_t *outmsg)
{
    fputs("slss: key prompt (", stderr);
    for (; outmsg && *outmsg; outmsg++)
        fputc(*outmsg < 128 ? *outmsg : '?', stderr);
    fputs(") cancelled: no key attached\n", stderr);
    return 0;
}

/* Trial runs left out of numRuns: none. */
int16_t zw(int32_t indexNum, int16_t numRuns)
{
    return 0;
}

/* Trial days left out of numDays: none. */
int16_t zy(int32_t indexNum, int16_t numDays, int32_t fixtime)
{
    return 0;
}
