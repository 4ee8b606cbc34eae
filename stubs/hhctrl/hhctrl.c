/* A stand-in for Windows HTML Help (hhctrl.ocx), for running this project under Mono/Linux.
 * It exports HtmlHelp as General.HtmlHelp calls it, and only prints the file and topic it
 * was asked to show. Mono marshals CharSet.Auto strings as UTF-8 on Linux.
 * Build: gcc -shared -fPIC -o <exe dir>/hhctrl.ocx stubs/hhctrl/hhctrl.c */
#include <stdio.h>

void HtmlHelp(void *hwndCaller, const char *pszFile, int uCommand, int dwData)
{
    (void)hwndCaller;
    if (uCommand == 0) /* HH_DISPLAY_TOPIC */
        printf("HtmlHelp: %s\n", pszFile ? pszFile : "");
    else
        printf("HtmlHelp: %s (command %d, data %d)\n", pszFile ? pszFile : "", uCommand, dwData);
    fflush(stdout);
}
