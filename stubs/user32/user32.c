/* Stand-in for Windows' user32.dll: GetCursorPos, the one function FENNEVAN.Screen imports,
   reads the pointer's position on the X display. Built as libuser32.so, where Mono looks for
   user32.dll. */
#include <X11/Xlib.h>

typedef struct { int x; int y; } POINT;

int GetCursorPos(POINT *p)
{
    Display *display = XOpenDisplay(NULL);
    Window root, child;
    int rootX, rootY, winX, winY;
    unsigned int mask;
    int found;

    if (display == NULL)
        return 0;
    found = XQueryPointer(display, DefaultRootWindow(display), &root, &child,
                          &rootX, &rootY, &winX, &winY, &mask);
    if (found)
    {
        p->x = rootX;
        p->y = rootY;
    }
    XCloseDisplay(display);
    return found ? 1 : 0;
}
