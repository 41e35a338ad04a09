/*
 * Stand-in for the two User32 calls of the simulator window (FindWindow, SendMessage), which
 * Mono has no library for. There are no Windows windows on this machine, so FindWindow finds
 * none, and SendMessage, which needs a window found, delivers nothing. Mono loads it as
 * libUser32.so for "User32.dll".
 */
#include <stddef.h>

void *FindWindow(const char *className, const char *windowName)
{
    (void)className;
    (void)windowName;
    return NULL;
}

int SendMessage(void *window, int message, unsigned wParam, unsigned lParam)
{
    (void)window;
    (void)message;
    (void)wParam;
    (void)lParam;
    return 0;
}
