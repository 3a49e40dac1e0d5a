/* Stand-in for a real serial port's modem lines: Mono's SerialPort.Open sets DTR and RTS
   through modem-control ioctls, which a pseudo-terminal refuses. Preloaded (LD_PRELOAD),
   this lets those four succeed on a pty and hands every other ioctl on. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = next(fd, request, arg);
    if (result < 0 && errno == ENOTTY
        && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
