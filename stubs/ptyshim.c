/* Stand-in for a serial port's modem-control lines, for LD_PRELOAD: a pseudo-
 * terminal has no DTR/RTS, so the modem-line ioctls that Mono's SerialPort.Open
 * makes fail there with ENOTTY/EINVAL.  For TIOCMBIS, TIOCMBIC, TIOCMSET and
 * TIOCMGET on a pty this wrapper reports success instead (TIOCMGET: no lines
 * set).  Every other ioctl, and every failure on a real device, passes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int is_pty(int fd)
{
    struct stat st;
    if (fstat(fd, &st) < 0 || !S_ISCHR(st.st_mode))
        return 0;
    return major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;   /* /dev/pts/N */
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int r, saved;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r != -1 || (errno != ENOTTY && errno != EINVAL))
        return r;
    if (request != TIOCMBIS && request != TIOCMBIC && request != TIOCMSET && request != TIOCMGET)
        return r;
    saved = errno;
    if (!is_pty(fd)) {
        errno = saved;
        return r;
    }
    if (request == TIOCMGET && arg)
        *(int *)arg = 0;
    return 0;
}
