/* Stand-in for the UPS: a Jbus (Modbus RTU, slave 0xFF) device whose registers
 * 0xE000.. come from a memory image CSV (the format FunctionClass.SaveMemToFile
 * writes), which also answers the Megatec identification "I\r".  It is reached
 * through a pseudo-terminal linked at a /dev/ttyUSB<n> name (the serial port)
 * and through TCP on 127.0.0.1 (used by winhid.c, the stand-in for USB HID).
 *
 *   usage: upsdevice IMAGE.csv VERSION TTYLINK TCPPORT [BAUD]
 *
 * Every answer is computed from the image; writes (06, 0x10) change the image
 * in memory only.  With BAUD, pty input is answered only while the line speed
 * the client set on the pty equals BAUD.  Requests and answers are logged as
 * hex lines on stdout. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <arpa/inet.h>
#include <poll.h>
#include <pty.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <termios.h>
#include <time.h>
#include <fcntl.h>
#include <unistd.h>

#define BASE     0xE000
#define NWORDS   0x1B87          /* 0x370E bytes: the program's JBUS memory image */
#define COMPANY  "STAND-IN"      /* shown in the Megatec line only; the program reads the version */
#define MODEL    "UPSDEVICE"
#define MAXCLI   32

struct stream {                  /* one input stream: the pty or one TCP client */
    int fd;
    const char *name;            /* "pty" or "tcp" */
    unsigned char buf[1024];
    size_t len;
    double last;                 /* time of the last input, for the RTU silence gap */
};

static uint16_t mem[NWORDS];
static char version[11];
static const char *ttylink;
static char ptyname[64];
static volatile sig_atomic_t stop;

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec / 1e9;
}

static void loghex(const char *who, const char *what, const uint8_t *p, size_t n, const char *note)
{
    printf("%s %s", who, what);
    for (size_t i = 0; i < n; i++)
        printf(" %02X", p[i]);
    printf("%s\n", note ? note : "");
    fflush(stdout);
}

static uint16_t crc16(const uint8_t *p, size_t n)
{
    uint16_t crc = 0xFFFF;
    while (n--) {
        crc ^= *p++;
        for (int i = 0; i < 8; i++)
            crc = (crc & 1) ? (crc >> 1) ^ 0xA001 : crc >> 1;
    }
    return crc;
}

/* ---- memory image ---- */

static long parse_number(const char *s, int *ok)   /* "0x1A2B" hex, else decimal (as ReadFileToMem) */
{
    char *end;
    long v;
    int hex;
    while (*s == ' ' || *s == '\t')
        s++;
    hex = s[0] == '0' && (s[1] == 'x' || s[1] == 'X');
    if (hex)
        s += 2;
    if (!(hex ? isxdigit((unsigned char)*s) : isdigit((unsigned char)*s) || *s == '-')) {
        *ok = 0;
        return 0;
    }
    v = strtol(s, &end, hex ? 16 : 10);
    while (*end == ' ' || *end == '\t' || *end == '\r' || *end == '\n')
        end++;
    *ok = *end == '\0';
    return v;
}

static int load_image(const char *path)
{
    FILE *f = fopen(path, "r");
    char line[4096];
    int row = 0, words = 0;

    if (!f) {
        perror(path);
        return -1;
    }
    if (!fgets(line, sizeof line, f) || strncmp(line, "Adress", 6) != 0) {
        fprintf(stderr, "%s: first line must be \"Adress,0,1,...,F,\"\n", path);
        fclose(f);
        return -1;
    }
    while (fgets(line, sizeof line, f)) {
        char *rest = line, *field = strsep(&rest, ",");
        int ok;
        long addr = parse_number(field, &ok);
        if (!ok)                               /* no address: use the row position */
            addr = BASE + 16 * row;
        row++;
        for (int i = 0; rest && *rest; i++) {
            long v;
            field = strsep(&rest, ",");
            v = parse_number(field, &ok);
            if (!ok)
                continue;                      /* empty or trailing field */
            if (addr + i < BASE || addr + i >= BASE + NWORDS) {
                fprintf(stderr, "%s: register %lX is outside the image, ignored\n", path, addr + i);
                continue;
            }
            mem[addr + i - BASE] = (uint16_t)v;
            words++;
        }
    }
    fclose(f);
    printf("loaded %d words in %d rows from %s\n", words, row, path);
    return 0;
}

/* ---- answers ---- */

static void send_answer(struct stream *s, uint8_t *p, size_t n, int add_crc)
{
    if (add_crc) {
        uint16_t c = crc16(p, n);
        p[n++] = c & 0xFF;
        p[n++] = c >> 8;
    }
    loghex(s->name, "tx", p, n, NULL);
    for (size_t off = 0; off < n;) {
        ssize_t w = write(s->fd, p + off, n - off);
        if (w < 0 && errno == EINTR)
            continue;
        if (w <= 0)
            break;                             /* pty full with no reader, or client gone */
        off += w;
    }
}

static void answer_identification(struct stream *s)
{
    char line[64];
    int n = snprintf(line, sizeof line, "#%-15.15s %-10.10s %-10.10s\r", COMPANY, MODEL, version);
    send_answer(s, (uint8_t *)line, n, 0);     /* 39 bytes */
}

static int in_image(unsigned addr, unsigned count)
{
    return addr >= BASE && addr + count <= BASE + NWORDS;
}

static void set_word(unsigned addr, uint16_t v)
{
    mem[addr - BASE] = v;
    printf("write %04X = %04X\n", addr, v);
}

static void answer_jbus(struct stream *s, const uint8_t *q)
{
    uint8_t out[300] = { 0xFF, q[1] };
    unsigned addr = q[2] << 8 | q[3];
    unsigned count = q[4] << 8 | q[5];
    int n = 0, error = 0;

    switch (q[1]) {
    case 0x03:                                 /* read words */
        if (count == 0 || count > 125)
            error = 3;
        else if (!in_image(addr, count))
            error = 2;
        else {
            out[2] = 2 * count;
            for (unsigned i = 0; i < count; i++) {
                out[3 + 2 * i] = mem[addr - BASE + i] >> 8;
                out[4 + 2 * i] = mem[addr - BASE + i] & 0xFF;
            }
            n = 3 + 2 * count;
        }
        break;
    case 0x06:                                 /* write one word: echo the request */
        if (!in_image(addr, 1))
            error = 2;
        else {
            set_word(addr, count);
            memcpy(out, q, 6);
            n = 6;
        }
        break;
    case 0x10:                                 /* write words */
        if (count == 0 || count > 123 || q[6] != 2 * count)
            error = 3;
        else if (!in_image(addr, count))
            error = 2;
        else {
            for (unsigned i = 0; i < count; i++)
                set_word(addr + i, q[7 + 2 * i] << 8 | q[8 + 2 * i]);
            memcpy(out, q, 6);
            n = 6;
        }
        break;
    }
    if (error) {                               /* exception reply: function | 0x80, code */
        out[1] = q[1] | 0x80;
        out[2] = error;
        n = 3;
    }
    fflush(stdout);
    send_answer(s, out, n, 1);
}

/* Length of the request starting at p (n bytes there): 0 = not known yet,
 * -1 = no request starts here (zero padding, noise). */
static int request_length(const uint8_t *p, size_t n)
{
    if (p[0] == 'I')
        return n < 2 ? 0 : p[1] == '\r' ? 2 : -1;
    if (p[0] != 0xFF)
        return -1;
    if (n < 2)
        return 0;
    switch (p[1]) {
    case 0x03:
    case 0x06:
        return 8;
    case 0x10:
        return n < 7 ? 0 : 9 + p[6];
    }
    return -1;
}

/* Answer every complete request in the stream's buffer; keep an incomplete tail. */
static void handle_input(struct stream *s)
{
    size_t pos = 0;

    while (pos < s->len) {
        uint8_t *p = s->buf + pos;
        size_t n = s->len - pos;
        int need = request_length(p, n);

        if (need < 0) {                        /* skip to the next 0xFF or 'I' */
            pos++;
            continue;
        }
        if (need == 0 || n < (size_t)need)
            break;                             /* the rest comes with a later read */
        if (p[0] == 'I') {
            loghex(s->name, "rx", p, need, NULL);
            answer_identification(s);
        } else if (crc16(p, need - 2) != (p[need - 2] | p[need - 1] << 8)) {
            loghex(s->name, "rx", p, need, "  (bad CRC, no answer)");
            pos++;                             /* resynchronise inside it */
            continue;
        } else {
            loghex(s->name, "rx", p, need, NULL);
            answer_jbus(s, p);
        }
        pos += need;
    }
    memmove(s->buf, s->buf + pos, s->len - pos);
    s->len -= pos;
}

/* Read what the stream has; returns 0 when the peer has gone. */
static int read_stream(struct stream *s)
{
    uint8_t tmp[512];
    ssize_t r = read(s->fd, tmp, sizeof tmp);
    double t = now();

    if (r < 0)
        return errno == EAGAIN || errno == EINTR || errno == EIO;
    if (r == 0)
        return 0;
    if (t - s->last > 0.5)                     /* a silence ends any unfinished request */
        s->len = 0;
    s->last = t;
    if (s->len + r > sizeof s->buf)
        s->len = 0;
    memcpy(s->buf + s->len, tmp, r);
    s->len += r;
    return 1;
}

/* ---- pty and line speed ---- */

static long speed_of(speed_t b)
{
    static const struct { speed_t b; long v; } t[] = {
        { B1200, 1200 }, { B2400, 2400 }, { B4800, 4800 }, { B9600, 9600 },
        { B19200, 19200 }, { B38400, 38400 }, { B57600, 57600 }, { B115200, 115200 },
    };
    for (size_t i = 0; i < sizeof t / sizeof t[0]; i++)
        if (t[i].b == b)
            return t[i].v;
    return 0;
}

static void remove_link(void)
{
    char target[64];
    ssize_t n = ttylink ? readlink(ttylink, target, sizeof target - 1) : -1;
    if (n > 0) {
        target[n] = '\0';
        if (strcmp(target, ptyname) == 0)
            unlink(ttylink);
    }
}

static void on_signal(int sig)
{
    (void)sig;
    stop = 1;
}

int main(int argc, char **argv)
{
    int master, slave, lfd, port, one = 1;
    long baud = 0;
    struct termios tio;
    struct sockaddr_in sa = { 0 };
    struct stat st;
    struct stream pty = { .name = "pty" };
    struct stream cli[MAXCLI];
    int ncli = 0;
    struct sigaction act = { .sa_handler = on_signal };

    if (argc < 5 || argc > 6) {
        fprintf(stderr, "usage: %s IMAGE.csv VERSION TTYLINK TCPPORT [BAUD]\n", argv[0]);
        return 2;
    }
    snprintf(version, sizeof version, "%s", argv[2]);
    port = atoi(argv[4]);
    if (argc == 6)
        baud = atol(argv[5]);
    if (load_image(argv[1]) < 0)
        return 1;

    /* the TCP side, for the USB stand-in; listening before the
     * link below appears, which is what a caller waits for */
    lfd = socket(AF_INET, SOCK_STREAM, 0);
    setsockopt(lfd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
    sa.sin_family = AF_INET;
    sa.sin_port = htons(port);
    sa.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    if (bind(lfd, (struct sockaddr *)&sa, sizeof sa) < 0 || listen(lfd, 8) < 0) {
        perror("tcp listen");
        return 1;
    }

    /* the serial port: a pty in raw mode, slave linked at TTYLINK */
    if (openpty(&master, &slave, ptyname, NULL, NULL) < 0) {
        perror("openpty");
        return 1;
    }
    tcgetattr(slave, &tio);
    cfmakeraw(&tio);
    tio.c_cflag |= CLOCAL | CREAD;
    cfsetspeed(&tio, B9600);
    tcsetattr(slave, TCSANOW, &tio);           /* our own slave fd stays open: no hang-up */
    fcntl(master, F_SETFL, O_NONBLOCK);
    if (lstat(argv[3], &st) == 0) {
        if (!S_ISLNK(st.st_mode)) {
            fprintf(stderr, "%s exists and is not a symlink\n", argv[3]);
            return 1;
        }
        printf("replacing the old link %s\n", argv[3]);
        unlink(argv[3]);
    }
    if (symlink(ptyname, argv[3]) < 0) {
        perror(argv[3]);
        return 1;
    }
    ttylink = argv[3];
    atexit(remove_link);
    pty.fd = master;

    signal(SIGPIPE, SIG_IGN);
    sigaction(SIGINT, &act, NULL);             /* no SA_RESTART: poll returns EINTR */
    sigaction(SIGTERM, &act, NULL);
    sigaction(SIGHUP, &act, NULL);
    printf("version %s, serial %s -> %s%s%s, tcp 127.0.0.1:%d\n", version, ttylink, ptyname,
           baud ? ", answering at baud " : "", baud ? argv[5] : "", port);
    fflush(stdout);

    while (!stop) {
        struct pollfd pf[2 + MAXCLI];
        pf[0] = (struct pollfd){ .fd = lfd, .events = POLLIN };
        pf[1] = (struct pollfd){ .fd = master, .events = POLLIN };
        for (int i = 0; i < ncli; i++)
            pf[2 + i] = (struct pollfd){ .fd = cli[i].fd, .events = POLLIN };
        if (poll(pf, 2 + ncli, -1) < 0)
            continue;                          /* EINTR: check stop */

        if (pf[1].revents & POLLIN && read_stream(&pty)) {
            long line = baud ? (tcgetattr(slave, &tio), speed_of(cfgetospeed(&tio))) : 0;
            if (line != baud) {
                char note[80];
                snprintf(note, sizeof note, "  (ignored: line at %ld baud, device at %ld)", line, baud);
                loghex("pty", "rx", pty.buf, pty.len, note);
                pty.len = 0;
            } else
                handle_input(&pty);
        }
        for (int i = ncli - 1; i >= 0; i--) {
            if (!(pf[2 + i].revents & (POLLIN | POLLHUP | POLLERR)))
                continue;
            if (read_stream(&cli[i]))
                handle_input(&cli[i]);
            else {
                printf("tcp client %d closed\n", cli[i].fd);
                fflush(stdout);
                close(cli[i].fd);
                cli[i] = cli[--ncli];
            }
        }
        if (pf[0].revents & POLLIN) {
            int fd = accept(lfd, NULL, NULL);
            if (fd >= 0 && ncli == MAXCLI)
                close(fd);
            else if (fd >= 0) {
                setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
                cli[ncli] = (struct stream){ .fd = fd, .name = "tcp" };
                ncli++;
                printf("tcp client %d connected\n", fd);
                fflush(stdout);
            }
        }
    }
    printf("stopping\n");
    return 0;                                  /* atexit removes the link */
}
