/* Stand-in for the Windows Mobile RAPI library (rapi.dll), which no registry serves: the device's
 * files live in a local folder named by DATARECALL_DEVICE_DIR (default "$HOME/Mobile Device"), so
 * the device path "\My Documents\name" is the file "<folder>/My Documents/name". It holds only the
 * functions that ActiveSyncForm calls, with the real signatures. */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define S_OK 0
#define E_FAIL ((int32_t)0x80004005)
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u

/* The device folder, without a trailing slash. */
static void device_dir(char *out, size_t size)
{
    const char *dir = getenv("DATARECALL_DEVICE_DIR");
    if (dir != NULL && dir[0] != '\0')
        snprintf(out, size, "%s", dir);
    else
        snprintf(out, size, "%s/Mobile Device", getenv("HOME") ? getenv("HOME") : ".");
}

/* Maps a UTF-16 device path such as "\My Documents\a.drc" to a UTF-8 path under the device
 * folder, turning backslashes into slashes. Returns 0 when the result does not fit. */
static int local_path(const uint16_t *devicePath, char *out, size_t size)
{
    size_t n;
    device_dir(out, size);
    n = strlen(out);
    if (devicePath[0] != '\\' && devicePath[0] != '/' && n + 1 < size)
        out[n++] = '/';

    for (; *devicePath != 0; devicePath++)
    {
        uint32_t c = *devicePath;
        if (c >= 0xD800 && c < 0xDC00 && devicePath[1] >= 0xDC00 && devicePath[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (devicePath[1] - 0xDC00);
            devicePath++;
        }
        if (c == '\\')
            c = '/';
        if (n + 4 >= size)
            return 0;
        if (c < 0x80)
            out[n++] = (char)c;
        else if (c < 0x800)
        {
            out[n++] = (char)(0xC0 | (c >> 6));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out[n++] = (char)(0xE0 | (c >> 12));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            out[n++] = (char)(0xF0 | (c >> 18));
            out[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = '\0';
    return 1;
}

/* Connecting makes sure the device folder and its "My Documents" exist, creating any missing
 * parent folder. */
int32_t CeRapiInit(void)
{
    char path[4096];
    size_t dirLength;
    char *p;

    device_dir(path, sizeof path);
    dirLength = strlen(path);
    snprintf(path + dirLength, sizeof path - dirLength, "/My Documents");
    for (p = path + 1; ; p++)
    {
        if (*p == '/' || *p == '\0')
        {
            char c = *p;
            *p = '\0';
            if (mkdir(path, 0700) != 0 && errno != EEXIST)
                return E_FAIL;
            *p = c;
            if (c == '\0')
                break;
        }
    }
    return S_OK;
}

int32_t CeRapiUninit(void)
{
    return S_OK;
}

/* dwCreationDisposition is one of CREATE_NEW (1), CREATE_ALWAYS (2), OPEN_EXISTING (3),
 * OPEN_ALWAYS (4) and TRUNCATE_EXISTING (5). Share mode, security attributes, flags and the
 * template are ignored. */
void *CeCreateFile(const uint16_t *lpFileName, uint32_t dwDesiredAccess, uint32_t dwShareMode,
                   void *lpSecurityAttributes, uint32_t dwCreationDisposition,
                   uint32_t dwFlagsAndAttributes, void *hTemplateFile)
{
    static const int dispositions[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    char path[4096];
    int flags;
    int fd;

    if (lpFileName == NULL || dwCreationDisposition < 1 || dwCreationDisposition > 5
        || !local_path(lpFileName, path, sizeof path))
        return INVALID_HANDLE_VALUE;

    if ((dwDesiredAccess & GENERIC_READ) && (dwDesiredAccess & GENERIC_WRITE))
        flags = O_RDWR;
    else if (dwDesiredAccess & GENERIC_WRITE)
        flags = O_WRONLY;
    else
        flags = O_RDONLY;

    fd = open(path, flags | dispositions[dwCreationDisposition], 0600);
    if (fd < 0)
        return INVALID_HANDLE_VALUE;
    return (void *)(intptr_t)fd;
}

int32_t CeReadFile(void *hFile, void *lpBuffer, uint32_t nNumberOfBytesToRead,
                   uint32_t *lpNumberOfBytesRead, void *lpOverlapped)
{
    ssize_t n = read((int)(intptr_t)hFile, lpBuffer, nNumberOfBytesToRead);
    if (lpNumberOfBytesRead != NULL)
        *lpNumberOfBytesRead = n < 0 ? 0 : (uint32_t)n;
    return n >= 0;
}

int32_t CeWriteFile(void *hFile, const void *lpBuffer, uint32_t nNumberOfBytesToWrite,
                    uint32_t *lpNumberOfBytesWritten, void *lpOverlapped)
{
    ssize_t n = write((int)(intptr_t)hFile, lpBuffer, nNumberOfBytesToWrite);
    if (lpNumberOfBytesWritten != NULL)
        *lpNumberOfBytesWritten = n < 0 ? 0 : (uint32_t)n;
    return n >= 0;
}

int32_t CeCloseHandle(void *hObject)
{
    return close((int)(intptr_t)hObject) == 0;
}
