/* Stand-in for SendARP of Windows' iphlpapi.dll: answers from Linux's neighbour table
 * (/proc/net/arp) for the given IPv4 address. Build: gcc -shared -fPIC -o libiphlpapi.so iphlpapi.c
 * Mono finds it as iphlpapi.dll through the dllmap in 001_LorvoRio/App.config. */
#include <stdio.h>
#include <string.h>
#include <arpa/inet.h>

#define ERROR_GEN_FAILURE 31
#define ERROR_BAD_NET_NAME 67
#define ERROR_BUFFER_OVERFLOW 111

/* DestIP holds the address bytes in wire order, as on Windows. */
int SendARP(unsigned int DestIP, unsigned int SrcIP, unsigned char *pMacAddr, unsigned int *PhyAddrLen)
{
    char line[256], ip[64], hw[64], want[INET_ADDRSTRLEN];
    unsigned int type, flags, m[6];
    struct in_addr a = { DestIP };
    FILE *f = fopen("/proc/net/arp", "r");
    if (!f) return ERROR_GEN_FAILURE;
    inet_ntop(AF_INET, &a, want, sizeof want);
    fgets(line, sizeof line, f);
    while (fgets(line, sizeof line, f)) {
        /* Flag 0x2 (ATF_COM) marks a complete entry, one that holds a MAC. */
        if (sscanf(line, "%63s 0x%x 0x%x %63s", ip, &type, &flags, hw) != 4 || strcmp(ip, want) || !(flags & 2)
            || sscanf(hw, "%x:%x:%x:%x:%x:%x", &m[0], &m[1], &m[2], &m[3], &m[4], &m[5]) != 6) continue;
        fclose(f);
        if (*PhyAddrLen < 6) return ERROR_BUFFER_OVERFLOW;
        for (int i = 0; i < 6; i++) pMacAddr[i] = m[i];
        *PhyAddrLen = 6;
        return 0;
    }
    fclose(f);
    return ERROR_BAD_NET_NAME;
}
