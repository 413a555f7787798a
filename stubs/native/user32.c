/*
 * Stand-in for the one user32.dll entry point the program calls, PostMessage, for Mono's X11
 * Windows Forms driver. A message posted to one of the program's own windows becomes an X
 * ClientMessage of the atom _SWF_PostMessageAtom (the atom the driver uses for its own posted
 * messages) carrying hwnd, msg, wParam and lParam; the driver hands it to the window's WndProc.
 */
#include <X11/Xlib.h>
#include <pthread.h>
#include <string.h>

static Display *display;
static Atom post_atom;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

int PostMessage(void *hwnd, unsigned int msg, unsigned int wparam, unsigned int lparam)
{
	XEvent ev;
	Status sent;

	pthread_mutex_lock(&lock);
	if (display == NULL) {
		display = XOpenDisplay(NULL);
		if (display != NULL)
			post_atom = XInternAtom(display, "_SWF_PostMessageAtom", False);
	}
	if (display == NULL) {
		pthread_mutex_unlock(&lock);
		return 0;
	}
	memset(&ev, 0, sizeof(ev));
	ev.xclient.type = ClientMessage;
	ev.xclient.display = display;
	ev.xclient.window = (Window)hwnd;
	ev.xclient.message_type = post_atom;
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = (long)hwnd;
	ev.xclient.data.l[1] = (long)msg;
	ev.xclient.data.l[2] = (long)wparam;
	ev.xclient.data.l[3] = (long)lparam;
	sent = XSendEvent(display, (Window)hwnd, False, NoEventMask, &ev);
	XFlush(display);
	pthread_mutex_unlock(&lock);
	return sent != 0;
}
