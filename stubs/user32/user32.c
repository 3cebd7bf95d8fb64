/* Stand-in for the two user32.dll calls MediatorPrincipal.RemoteScreen makes (SetParent,
   MoveWindow) to dock the remote-screen window inside its own form. Mono loads this library
   (libuser32.so) for "user32.dll"; it does the same work on the X server the Mono forms run on:
   SetParent reparents the child X window, MoveWindow moves and resizes it. As on Windows, an
   invalid window (for example the 0 that Mono's Process.MainWindowHandle gives) makes SetParent
   return NULL and MoveWindow return FALSE. */
#include <stdint.h>
#include <X11/Xlib.h>

static int erro_x;

static int trata_erro(Display *d, XErrorEvent *e)
{
    (void)d; (void)e;
    erro_x = 1;
    return 0;
}

static Display *abre(void)
{
    Display *d = XOpenDisplay(NULL);
    if (d != NULL) {
        erro_x = 0;
        XSetErrorHandler(trata_erro);
    }
    return d;
}

void *SetParent(void *hWndChild, void *hWndNewParent)
{
    Display *d;
    Window raiz, pai = 0, *filhos = NULL;
    unsigned int n;
    if (hWndChild == NULL) return NULL;
    d = abre();
    if (d == NULL) return NULL;
    if (!XQueryTree(d, (Window)(uintptr_t)hWndChild, &raiz, &pai, &filhos, &n)) pai = 0;
    if (filhos != NULL) XFree(filhos);
    if (pai != 0) {
        XReparentWindow(d, (Window)(uintptr_t)hWndChild,
                        hWndNewParent != NULL ? (Window)(uintptr_t)hWndNewParent : raiz, 0, 0);
        XSync(d, False);
    }
    XCloseDisplay(d);
    return erro_x ? NULL : (void *)(uintptr_t)pai;
}

int32_t MoveWindow(void *hWnd, int32_t x, int32_t y, int32_t nWidth, int32_t nHeight, int32_t bRepaint)
{
    Display *d;
    (void)bRepaint;
    if (hWnd == NULL || nWidth <= 0 || nHeight <= 0) return 0;
    d = abre();
    if (d == NULL) return 0;
    XMoveResizeWindow(d, (Window)(uintptr_t)hWnd, x, y, (unsigned int)nWidth, (unsigned int)nHeight);
    XSync(d, False);
    XCloseDisplay(d);
    return erro_x ? 0 : 1;
}
