/*
 * Stands in for Windows' Netapi32.dll (NetServerEnum, NetApiBufferFree) for the DomainBrowserCtrl under Mono.
 * There is no network browser here: the one machine it knows is this one, by the host name the system gives.
 * Mono maps "Netapi32.dll" to this libNetapi32.so through the control's .dll.config.
 */
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>

#define NERR_Success 0
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_LEVEL 124
#define ERROR_NO_BROWSER_SERVERS_FOUND 6118

/* SERVER_INFO_100: platform id, then a pointer to the UTF-16 name (8-byte aligned on 64-bit). */
typedef struct
{
    int32_t sv100_platform_id;
    uint16_t *sv100_name;
} SERVER_INFO_100;

#define PLATFORM_ID_NT 500

/* Strings come in as char* (CharSet.Auto is ANSI under Mono); both are null for the local machine and domain. */
int NetServerEnum(const char *servername, int level, void **bufptr, int prefmaxlen, int *entriesread,
                  int *totalentries, int servertype, const char *domain, int *resume_handle)
{
    char host[256] = { 0 };
    size_t len, i;
    SERVER_INFO_100 *info;

    *entriesread = 0;
    *totalentries = 0;
    if (resume_handle != NULL)
        *resume_handle = 0;
    if (level != 100)
        return ERROR_INVALID_LEVEL;
    if (gethostname(host, sizeof(host) - 1) != 0 || host[0] == '\0')
        return ERROR_NO_BROWSER_SERVERS_FOUND;

    /* One block: the record followed by its name, so NetApiBufferFree frees it all. Host names are ASCII. */
    for (len = 0; host[len] != '\0'; len++)
        ;
    info = malloc(sizeof(SERVER_INFO_100) + (len + 1) * sizeof(uint16_t));
    if (info == NULL)
        return ERROR_NOT_ENOUGH_MEMORY;
    info->sv100_platform_id = PLATFORM_ID_NT;
    info->sv100_name = (uint16_t *)(info + 1);
    for (i = 0; i <= len; i++)
        info->sv100_name[i] = (unsigned char)host[i];

    *bufptr = info;
    *entriesread = 1;
    *totalentries = 1;
    return NERR_Success;
}

int NetApiBufferFree(void *buffer)
{
    free(buffer);
    return NERR_Success;
}
