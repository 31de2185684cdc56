/*
 * Stand-in shim for the logger's USB port (stubs/, not part of the program).
 *
 * Here the logger is replaced by a pty pair (socat). Mono's SerialPort sets the modem lines
 * (DTR, RTS) when it opens a port, and a pty refuses those ioctls, so Open fails. Loaded with
 * LD_PRELOAD, this shim lets the modem-line ioctls succeed on a pty; everything else goes to
 * the real ioctl unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int IsPty(int iFd)
{
    struct stat oStat;

    if (fstat(iFd, &oStat) != 0 || !S_ISCHR(oStat.st_mode))
        return 0;

    /* Unix98 pty slaves: majors 136-143 */
    return major(oStat.st_rdev) >= 136 && major(oStat.st_rdev) <= 143;
}

int ioctl(int iFd, unsigned long ulRequest, ...)
{
    static int (*pRealIoctl)(int, unsigned long, void *) = 0;
    va_list oArgs;
    void *pArg;
    int iResult;

    va_start(oArgs, ulRequest);
    pArg = va_arg(oArgs, void *);
    va_end(oArgs);

    if (pRealIoctl == 0)
        pRealIoctl = (int (*)(int, unsigned long, void *)) dlsym(RTLD_NEXT, "ioctl");

    iResult = pRealIoctl(iFd, ulRequest, pArg);

    if (iResult == -1 && IsPty(iFd) &&
        (ulRequest == TIOCMGET || ulRequest == TIOCMSET || ulRequest == TIOCMBIS || ulRequest == TIOCMBIC))
    {
        if (ulRequest == TIOCMGET && pArg != 0)
            *(int *) pArg = 0;
        errno = 0;
        return 0;
    }

    return iResult;
}
