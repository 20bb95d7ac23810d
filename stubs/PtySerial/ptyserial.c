/*
 * Stand-in for a serial port's hardware on a pty (socat): loaded into Mono with LD_PRELOAD, it lets
 * System.IO.Ports.SerialPort work on /dev/pts/N as on a real port, which Mono's SerialPort cannot do alone:
 *  - A pty has no modem lines: the kernel answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with ENOTTY, and Mono's
 *    SerialPort.Open (which always sets DTR and RTS) fails. Here a pty keeps DTR/RTS as set, and reports CTS, DSR
 *    and CD on.
 *  - With nothing received, Mono's ReadExisting (it asks FIONREAD for the count, then waits for input with the
 *    port's ReadTimeout and reads that many bytes) waits for data and, with a finite timeout, throws a
 *    TimeoutException, where .NET returns "" at once. Here a wait for input on a pty (poll, POLLIN) that follows a
 *    FIONREAD of 0 returns at once when still no byte is pending; a read of zero bytes then returns 0, and a real
 *    read waits for its data as before, for that timeout (then it fails with EAGAIN).
 * Only character devices of the pty slave majors (136-143) other than fds 0-2 are touched.
 * Built by PtySerial.csproj (gcc) into bin/Debug/libptyserial.so; use: LD_PRELOAD=.../libptyserial.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <poll.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <termios.h>
#include <unistd.h>

#define MAXFD 4096

static int lines[MAXFD];
static char none_pending[MAXFD];
static char pending_lie[MAXFD];
static int lie_timeout[MAXFD];
static int (*real_ioctl)(int, unsigned long, ...);
static int (*real_poll)(struct pollfd *, nfds_t, int);
static ssize_t (*real_read)(int, void *, size_t);

static void init(void)
{
    if (!real_ioctl) real_ioctl = dlsym(RTLD_NEXT, "ioctl");
    if (!real_poll) real_poll = dlsym(RTLD_NEXT, "poll");
    if (!real_read) real_read = dlsym(RTLD_NEXT, "read");
}

static int is_pty(int fd)
{
    struct stat st;
    return fd > 2 && fd < MAXFD && fstat(fd, &st) == 0 && S_ISCHR(st.st_mode)
        && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long req, ...)
{
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    init();
    int r = real_ioctl(fd, req, arg);
    if (req == FIONREAD && r == 0 && fd >= 0 && fd < MAXFD)
        none_pending[fd] = *(int *)arg == 0;
    if (r == -1 && errno == ENOTTY && is_pty(fd)
        && (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        int *bits = arg;
        if (req == TIOCMGET) *bits = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        else if (req == TIOCMSET) lines[fd] = *bits;
        else if (req == TIOCMBIS) lines[fd] |= *bits;
        else lines[fd] &= ~*bits;
        return 0;
    }
    return r;
}

int poll(struct pollfd *fds, nfds_t n, int timeout)
{
    int avail = 0;
    init();
    int fd = n == 1 ? fds[0].fd : -1, asked = fd >= 0 && fd < MAXFD && none_pending[fd];
    if (asked) none_pending[fd] = 0;
    if (asked && fds[0].events == POLLIN && is_pty(fd)
        && real_ioctl(fd, FIONREAD, &avail) == 0 && avail == 0) {
        pending_lie[fd] = 1;
        lie_timeout[fd] = timeout;
        fds[0].revents = POLLIN;
        return 1;
    }
    return real_poll(fds, n, timeout);
}

ssize_t read(int fd, void *buf, size_t count)
{
    init();
    if (fd >= 0 && fd < MAXFD && pending_lie[fd]) {
        pending_lie[fd] = 0;
        if (count == 0) return 0;
        struct pollfd p = { fd, POLLIN, 0 };
        int r;
        while ((r = real_poll(&p, 1, lie_timeout[fd])) == -1 && errno == EINTR) ;
        if (r == 0) { errno = EAGAIN; return -1; }
    }
    return real_read(fd, buf, count);
}
