/*
 * Stand-in for the modem-control lines of a real serial port (not a driver, not the real thing).
 * A pseudo-terminal has no DTR/RTS/CTS/DSR/CD lines, so ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC)
 * fails there with ENOTTY (or EINVAL), and Mono's SerialPort.Open gives up when it sets DTR.
 * Preloaded into mono, this wraps ioctl(): the real call runs first; only when one of those four
 * requests fails with ENOTTY/EINVAL does it report success, and TIOCMGET then says every line is up.
 *
 * Build: gcc -shared -fPIC -o libptymodem.so ptymodem.c -ldl
 * Use:   LD_PRELOAD=/path/to/libptymodem.so mono CubeTapeManager3.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);

    if (result == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD | TIOCM_DTR | TIOCM_RTS;
        return 0;
    }
    return result;
}
