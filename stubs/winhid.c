/* Stand-in for Windows' hid.dll, setupapi.dll and kernel32.dll on the program's
 * USB path (USB.GetUSBDevice/Connect/SendByte/DisConnect, ARESUSB.GetReceiveWait/
 * GetReceiveDataUSB).  One shared object, installed as libhid.so, libsetupapi.so
 * and libkernel32.so (symlinks, so all three names share one handle table); Mono
 * finds them through LD_LIBRARY_PATH, and looks kernel32.dll imports up in the
 * process itself, so libhid.so is preloaded too (LD_PRELOAD).
 *
 * There is one HID device, VID 0x0665 PID 0x5161.  CreateFile on its path
 * connects to the UPS stand-in (upsdevice) at 127.0.0.1:$UPS_DEVICE_PORT;
 * HidD_SetFeature sends the report after its ID byte, HidD_GetFeature returns
 * report ID 6 followed by the device's reply.  Handles are small ints, as the
 * program's declarations pass them as int; strings are 1-byte (Mono/Linux). */
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <sys/socket.h>

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

typedef struct {                       /* SP_DEVICE_INTERFACE_DATA */
    uint32_t cbSize;
    GUID InterfaceClassGuid;
    uint32_t Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

typedef struct {                       /* HIDD_ATTRIBUTES */
    uint32_t Size;
    uint16_t VendorID, ProductID, VersionNumber;
} HIDD_ATTRIBUTES;

typedef struct {                       /* HIDP_CAPS, 64 bytes */
    uint16_t Usage, UsagePage, InputReportByteLength, OutputReportByteLength,
             FeatureReportByteLength, Reserved[17],
             NumberLinkCollectionNodes, NumberInputButtonCaps, NumberInputValueCaps,
             NumberInputDataIndices, NumberOutputButtonCaps, NumberOutputValueCaps,
             NumberOutputDataIndices, NumberFeatureButtonCaps, NumberFeatureValueCaps,
             NumberFeatureDataIndices;
} HIDP_CAPS;

#define VENDOR_ID      0x0665
#define PRODUCT_ID     0x5161
#define FEATURE_LEN    262             /* report ID + 261 bytes */
#define REPORT_ID      6
#define HANDLE_BASE    100
#define MAXHANDLES     16
#define HIDP_STATUS_SUCCESS 0x00110000

static const GUID hid_guid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
static const char device_path[] =
    "\\\\?\\hid#vid_0665&pid_5161#stand-in#{4d1e55b2-f16f-11cf-88cb-001111000030}";
static int device_set;                 /* what SetupDiGetClassDevs hands out */
static int preparsed;                  /* what HidD_GetPreparsedData hands out */

static int sockets[MAXHANDLES];        /* socket fd + 1 per handle; 0 = free */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int socket_of(int handle)
{
    int fd = -1;
    pthread_mutex_lock(&lock);
    if (handle >= HANDLE_BASE && handle < HANDLE_BASE + MAXHANDLES)
        fd = sockets[handle - HANDLE_BASE] - 1;
    pthread_mutex_unlock(&lock);
    return fd;
}

/* ---- setupapi ---- */

void HidD_GetHidGuid(GUID *guid)
{
    *guid = hid_guid;
}

void *SetupDiGetClassDevs(const GUID *guid, const char *enumerator, int hwnd, int flags)
{
    (void)guid; (void)enumerator; (void)hwnd; (void)flags;
    return &device_set;
}
void *SetupDiGetClassDevsA(const GUID *, const char *, int, int) __attribute__((alias("SetupDiGetClassDevs")));

int SetupDiEnumDeviceInterfaces(void *set, int devinfo, const GUID *guid, int index,
                                SP_DEVICE_INTERFACE_DATA *data)
{
    (void)devinfo;
    if (set != &device_set || index != 0 || !data || !guid || memcmp(guid, &hid_guid, sizeof *guid))
        return 0;                      /* ERROR_NO_MORE_ITEMS */
    data->InterfaceClassGuid = hid_guid;
    data->Flags = 1;                   /* SPINT_ACTIVE */
    if (data->cbSize >= sizeof *data)  /* Reserved only if the caller's struct has room */
        data->Reserved = 0;
    return 1;
}

/* detail = { DWORD cbSize; char DevicePath[]; }, path at offset 4 */
int SetupDiGetDeviceInterfaceDetail(void *set, SP_DEVICE_INTERFACE_DATA *data, void *detail,
                                    int size, int *required, void *devinfo)
{
    int need = 4 + (int)sizeof device_path;
    (void)data; (void)devinfo;
    if (set != &device_set)
        return 0;
    if (required)
        *required = need;
    if (!detail || size < need)
        return 0;                      /* ERROR_INSUFFICIENT_BUFFER */
    memcpy((char *)detail + 4, device_path, sizeof device_path);
    return 1;
}
int SetupDiGetDeviceInterfaceDetailA(void *, SP_DEVICE_INTERFACE_DATA *, void *, int, int *, void *)
    __attribute__((alias("SetupDiGetDeviceInterfaceDetail")));

int SetupDiDestroyDeviceInfoList(void *set)
{
    return set == &device_set;
}

/* ---- kernel32 ---- */

int CreateFile(const char *name, unsigned access, int share, void *security, int disposition,
               int flags, int template_file)
{
    const char *port = getenv("UPS_DEVICE_PORT");
    struct sockaddr_in sa = { .sin_family = AF_INET };
    int fd, one = 1, handle = -1;
    (void)access; (void)share; (void)security; (void)disposition; (void)flags; (void)template_file;

    if (!name || strcmp(name, device_path) != 0 || !port)
        return -1;                     /* INVALID_HANDLE_VALUE */
    sa.sin_port = htons(atoi(port));
    sa.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    fd = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd < 0)
        return -1;
    if (connect(fd, (struct sockaddr *)&sa, sizeof sa) < 0) {
        close(fd);
        return -1;                     /* no device running */
    }
    setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAXHANDLES && handle < 0; i++)
        if (!sockets[i]) {
            sockets[i] = fd + 1;
            handle = HANDLE_BASE + i;
        }
    pthread_mutex_unlock(&lock);
    if (handle < 0)
        close(fd);
    return handle;
}
int CreateFileA(const char *, unsigned, int, void *, int, int, int) __attribute__((alias("CreateFile")));

int CloseHandle(int handle)
{
    int fd = -1;
    pthread_mutex_lock(&lock);
    if (handle >= HANDLE_BASE && handle < HANDLE_BASE + MAXHANDLES) {
        fd = sockets[handle - HANDLE_BASE] - 1;
        sockets[handle - HANDLE_BASE] = 0;
    }
    pthread_mutex_unlock(&lock);
    if (fd < 0)
        return 0;                      /* unknown handle */
    close(fd);
    return 1;
}

/* No read here is overlapped, so a known handle has nothing pending to cancel. */
int CancelIo(int handle)
{
    return socket_of(handle) >= 0;
}

/* ---- hid ---- */

int HidD_GetAttributes(int handle, HIDD_ATTRIBUTES *attributes)
{
    if (socket_of(handle) < 0 || !attributes)
        return 0;
    attributes->VendorID = VENDOR_ID;
    attributes->ProductID = PRODUCT_ID;
    attributes->VersionNumber = 0x0100;
    return 1;
}

int HidD_GetPreparsedData(int handle, void **data)
{
    if (socket_of(handle) < 0 || !data)
        return 0;
    *data = &preparsed;
    return 1;
}

int HidD_FreePreparsedData(void *data)
{
    return data == &preparsed;
}

int HidP_GetCaps(void *data, HIDP_CAPS *caps)
{
    if (data != &preparsed || !caps)
        return 0xC0110001;             /* HIDP_STATUS_INVALID_PREPARSED_DATA */
    memset(caps, 0, sizeof *caps);
    caps->UsagePage = 0xFF00;
    caps->Usage = 0x0001;
    caps->FeatureReportByteLength = FEATURE_LEN;
    caps->NumberLinkCollectionNodes = 1;
    caps->NumberFeatureValueCaps = 1;
    caps->NumberFeatureDataIndices = 1;
    return HIDP_STATUS_SUCCESS;
}

/* Sends buf[1..len-1]; an unread earlier reply is dropped first, as a device
 * replaces its feature report. */
int HidD_SetFeature(int handle, unsigned char *buf, int len)
{
    int fd = socket_of(handle);
    char old[512];

    if (fd < 0 || !buf || len < 1)
        return 0;
    while (recv(fd, old, sizeof old, MSG_DONTWAIT) > 0)
        ;
    for (int off = 1; off < len;) {
        ssize_t n = send(fd, buf + off, len - off, MSG_NOSIGNAL);
        if (n <= 0)
            return 0;
        off += n;
    }
    return 1;
}

/* Whether p[0..n) is a whole reply: the Megatec line or a Jbus answer. */
static int reply_complete(const unsigned char *p, int n)
{
    if (p[0] == '#')
        return memchr(p, '\r', n) != NULL;
    if (p[0] != 0xFF || n < 3)
        return 0;
    if (p[1] & 0x80)
        return n >= 5;
    if (p[1] == 0x03)
        return n >= 5 + p[2];
    return n >= 8;                     /* 06, 0x10 */
}

/* buf = report ID 6, then the reply (zeros if none came within ~1 s). */
int HidD_GetFeature(int handle, unsigned char *buf, int len)
{
    int fd = socket_of(handle), got = 0;

    if (fd < 0 || !buf || len < 1)
        return 0;
    memset(buf, 0, len);
    buf[0] = REPORT_ID;
    while (got < len - 1) {
        struct pollfd p = { .fd = fd, .events = POLLIN };
        ssize_t n;
        if (poll(&p, 1, got ? 50 : 1000) <= 0)
            break;                     /* silence: the reply is over (or none came) */
        n = recv(fd, buf + 1 + got, len - 1 - got, 0);
        if (n <= 0)
            break;
        got += n;
        if (reply_complete(buf + 1, got))
            break;
    }
    return 1;
}
