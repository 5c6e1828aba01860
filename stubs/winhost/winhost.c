/*
 * Stand-in for the Windows system libraries the service calls through P/Invoke: kernel32
 * (SetThreadExecutionState, CreateFileW, ReadFile, WriteFile, SetFilePointerEx, CloseHandle,
 * DeviceIoControl, SetVolumeMountPointW, DeleteVolumeMountPointW) and ole32 (CoCreateInstance).
 * Built with gcc by the build and mapped to kernel32.dll and ole32.dll by <dllmap> in the exe's
 * config (non-Windows only).
 *
 * Paths are mapped onto the simulated machine ($WINHOST_ROOT, default stubs/machine):
 *   X:\a\b             -> $WINHOST_ROOT/drives/X/a/b
 *   \\?\Volume{g}\a    -> $WINHOST_ROOT/volumes/{g}/a
 *   \\.\PhysicalDriveN -> $WINHOST_ROOT/devices/PhysicalDriveN
 * any other path is a host path (backslashes become slashes).
 *
 * A handle is a file descriptor. Mono closes a SafeFileHandle through its own I/O layer, which
 * does not know these descriptors, so FILE_FLAG_DELETE_ON_CLOSE is honoured by unlinking the
 * file as soon as it is open: it leaves the folder at once and its space is freed when the
 * descriptor closes. DeviceIoControl answers IOCTL_STORAGE_QUERY_PROPERTY for an NVMe log page
 * from the device's file <device>.nvme-log-<page>.
 */
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef intptr_t HANDLE;
typedef uint16_t WCHAR;

#define INVALID_HANDLE_VALUE ((HANDLE)-1)
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4
#define TRUNCATE_EXISTING 5
#define FILE_FLAG_DELETE_ON_CLOSE 0x04000000u
#define IOCTL_STORAGE_QUERY_PROPERTY 0x002D1400u
#define STORAGE_DEVICE_PROTOCOL_SPECIFIC_PROPERTY 50
#define PROTOCOL_TYPE_NVME 3
#define NVME_DATA_TYPE_LOG_PAGE 2
#define ERROR_INVALID_FUNCTION 1
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122
#define MAX_HANDLES 1024

static char *handle_paths[MAX_HANDLES];

static const char *machine_root(void)
{
    const char *root = getenv("WINHOST_ROOT");
    return (root && *root) ? root : "stubs/machine";
}

static void to_utf8(const WCHAR *text, char *out, size_t size)
{
    size_t n = 0;
    for (; text && *text && n + 4 < size; text++)
    {
        uint32_t c = *text;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | (c >> 6)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xE0 | (c >> 12)); out[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

/* Maps a Windows path onto the simulated machine, as the other stand-ins do. */
static void map_path(const WCHAR *windows_path, char *out, size_t size)
{
    char path[PATH_MAX];
    to_utf8(windows_path, path, sizeof(path));
    char *p = path;
    if (strncmp(p, "\\\\?\\", 4) == 0 && strncasecmp(p + 4, "Volume{", 7) != 0)
        p += 4;
    if (strncasecmp(p, "\\\\?\\Volume{", 11) == 0)
        snprintf(out, size, "%s/volumes/%s", machine_root(), p + 10);
    else if (strncasecmp(p, "\\\\.\\PhysicalDrive", 17) == 0)
        snprintf(out, size, "%s/devices/%s", machine_root(), p + 4);
    else if (((p[0] >= 'A' && p[0] <= 'Z') || (p[0] >= 'a' && p[0] <= 'z')) && p[1] == ':')
        snprintf(out, size, "%s/drives/%c%s", machine_root(), p[0] & ~0x20, p + 2);
    else
        snprintf(out, size, "%s", p);
    for (char *c = out; *c; c++)
        if (*c == '\\') *c = '/';
    size_t length = strlen(out);
    while (length > 1 && out[length - 1] == '/')
        out[--length] = 0;
}

DWORD SetThreadExecutionState(DWORD flags)
{
    static DWORD state = 0x80000000u; /* ES_CONTINUOUS */
    DWORD previous = state;
    if (flags & 0x80000000u)
        state = flags;
    return previous;
}

HANDLE CreateFileW(const WCHAR *name, DWORD access, DWORD share, void *security, DWORD disposition, DWORD flags, HANDLE template_file)
{
    char path[PATH_MAX];
    map_path(name, path, sizeof(path));
    int mode = (access & GENERIC_WRITE) ? ((access & GENERIC_READ) ? O_RDWR : O_WRONLY) : O_RDONLY;
    switch (disposition)
    {
        case CREATE_NEW: mode |= O_CREAT | O_EXCL; break;
        case CREATE_ALWAYS: mode |= O_CREAT | O_TRUNC; break;
        case OPEN_ALWAYS: mode |= O_CREAT; break;
        case TRUNCATE_EXISTING: mode |= O_TRUNC; break;
    }
    int fd = open(path, mode, 0644);
    if (fd < 0)
        return INVALID_HANDLE_VALUE;
    if (flags & FILE_FLAG_DELETE_ON_CLOSE)
        unlink(path);
    if (fd < MAX_HANDLES)
    {
        free(handle_paths[fd]);
        handle_paths[fd] = strdup(path);
    }
    return (HANDLE)fd;
}

BOOL CloseHandle(HANDLE handle)
{
    if (handle >= 0 && handle < MAX_HANDLES)
    {
        free(handle_paths[handle]);
        handle_paths[handle] = NULL;
    }
    return close((int)handle) == 0;
}

BOOL ReadFile(HANDLE handle, void *buffer, DWORD count, DWORD *read_count, void *overlapped)
{
    ssize_t n = read((int)handle, buffer, count);
    if (read_count) *read_count = n < 0 ? 0 : (DWORD)n;
    return n >= 0;
}

BOOL WriteFile(HANDLE handle, const void *buffer, DWORD count, DWORD *written_count, void *overlapped)
{
    ssize_t n = write((int)handle, buffer, count);
    if (written_count) *written_count = n < 0 ? 0 : (DWORD)n;
    return n >= 0;
}

BOOL SetFilePointerEx(HANDLE handle, int64_t distance, int64_t *new_position, DWORD method)
{
    off_t position = lseek((int)handle, (off_t)distance, method == 0 ? SEEK_SET : method == 1 ? SEEK_CUR : SEEK_END);
    if (new_position && position >= 0) *new_position = position;
    return position >= 0;
}

BOOL DeviceIoControl(HANDLE handle, DWORD code, void *in, DWORD in_size, void *out, DWORD out_size, DWORD *returned, void *overlapped)
{
    /* STORAGE_PROPERTY_QUERY: PropertyId, QueryType, then STORAGE_PROTOCOL_SPECIFIC_DATA (ten DWORDs). */
    const DWORD *query = (const DWORD *)in;
    if (code != IOCTL_STORAGE_QUERY_PROPERTY || in_size < 48 || query[0] != STORAGE_DEVICE_PROTOCOL_SPECIFIC_PROPERTY
        || query[2] != PROTOCOL_TYPE_NVME || query[3] != NVME_DATA_TYPE_LOG_PAGE
        || handle < 0 || handle >= MAX_HANDLES || !handle_paths[handle])
    {
        errno = ERROR_INVALID_FUNCTION;
        return 0;
    }
    char log_path[PATH_MAX];
    snprintf(log_path, sizeof(log_path), "%s.nvme-log-%u", handle_paths[handle], query[4]);
    FILE *log = fopen(log_path, "rb");
    if (!log)
    {
        errno = ERROR_NOT_SUPPORTED;
        return 0;
    }
    /* STORAGE_PROTOCOL_DATA_DESCRIPTOR: Version, Size, the request's protocol data, then the log. */
    DWORD length = query[7];
    if (out_size < 48 + length)
    {
        fclose(log);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    DWORD *descriptor = (DWORD *)out;
    memmove(descriptor + 2, query + 2, 40);
    descriptor[0] = 48;
    descriptor[1] = 48;
    descriptor[6] = 40;
    memset((char *)out + 48, 0, length);
    descriptor[7] = (DWORD)fread((char *)out + 48, 1, length, log);
    fclose(log);
    if (returned) *returned = 48 + descriptor[7];
    return 1;
}

BOOL SetVolumeMountPointW(const WCHAR *mount_point, const WCHAR *volume_name)
{
    char link_path[PATH_MAX], volume_path[PATH_MAX];
    map_path(mount_point, link_path, sizeof(link_path));
    map_path(volume_name, volume_path, sizeof(volume_path));
    char target[PATH_MAX];
    if (!realpath(volume_path, target))
        return 0;
    rmdir(link_path); /* the mount folder must be empty, as on Windows */
    return symlink(target, link_path) == 0;
}

BOOL DeleteVolumeMountPointW(const WCHAR *mount_point)
{
    char link_path[PATH_MAX];
    map_path(mount_point, link_path, sizeof(link_path));
    struct stat info;
    if (lstat(link_path, &info) != 0 || !S_ISLNK(info.st_mode))
    {
        errno = 4390; /* ERROR_NOT_A_REPARSE_POINT */
        return 0;
    }
    return unlink(link_path) == 0 && mkdir(link_path, 0755) == 0;
}

/* ole32: a bare IUnknown that implements no other interface. */
typedef struct Unknown Unknown;
typedef struct
{
    int32_t (*QueryInterface)(Unknown *self, const void *iid, void **object);
    uint32_t (*AddRef)(Unknown *self);
    uint32_t (*Release)(Unknown *self);
} UnknownVtbl;
struct Unknown
{
    const UnknownVtbl *vtbl;
    uint32_t references;
};

static const uint8_t IID_IUnknown[16] = { 0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };

static uint32_t unknown_add_ref(Unknown *self)
{
    return ++self->references;
}

static uint32_t unknown_release(Unknown *self)
{
    uint32_t left = --self->references;
    if (left == 0)
        free(self);
    return left;
}

static int32_t unknown_query_interface(Unknown *self, const void *iid, void **object)
{
    if (memcmp(iid, IID_IUnknown, 16) == 0)
    {
        unknown_add_ref(self);
        *object = self;
        return 0;
    }
    *object = NULL;
    return (int32_t)0x80004002; /* E_NOINTERFACE */
}

static const UnknownVtbl unknown_vtbl = { unknown_query_interface, unknown_add_ref, unknown_release };

int32_t CoCreateInstance(const void *clsid, void *outer, DWORD context, const void *iid, void **object)
{
    Unknown *unknown = calloc(1, sizeof(Unknown));
    unknown->vtbl = &unknown_vtbl;
    unknown->references = 1;
    int32_t result = unknown_query_interface(unknown, iid, object);
    unknown_release(unknown);
    return result;
}
