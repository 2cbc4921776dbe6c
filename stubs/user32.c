/* Stand-in for Windows' user32.dll, built into libuser32.so for Mono. Windows is a host these
 * machines lack: ReleaseCapture only says yes, and SendMessage names the message on stderr and
 * returns 0. No window is moved. */
#include <stdint.h>
#include <stdio.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(void *hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    const char *name = msg == 0xA1 ? "WM_NCLBUTTONDOWN" : msg == 0x020A ? "WM_MOUSEWHEEL" : "message";
    fprintf(stderr, "user32 stand-in: SendMessage %s (0x%X) to window %p\n", name, msg, hWnd);
    return 0;
}
