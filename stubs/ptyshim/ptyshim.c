/*
 * Stand-in for the modem lines of a serial cable, preloaded (LD_PRELOAD) into Mono so that its
 * SerialPort can open a pseudo-terminal of a socat pty pair. Mono sets DTR and RTS on open, and a
 * pty refuses the modem-line ioctls with ENOTTY. Where that happens this library answers as a
 * null-modem cable would: the lines set are kept, and reading them back shows DTR as DSR and CD,
 * RTS as CTS. Every other call, and every call that works on a real port, goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...)) dlsym(RTLD_NEXT, "ioctl");

    int result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request) {
    case TIOCMGET:
        *(int *) arg = lines
            | ((lines & TIOCM_DTR) ? TIOCM_DSR | TIOCM_CD : 0)
            | ((lines & TIOCM_RTS) ? TIOCM_CTS : 0);
        break;
    case TIOCMSET:
        lines = *(int *) arg;
        break;
    case TIOCMBIS:
        lines |= *(int *) arg;
        break;
    case TIOCMBIC:
        lines &= ~*(int *) arg;
        break;
    default:
        return result;
    }
    errno = 0;
    return 0;
}
