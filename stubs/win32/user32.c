/*
 * Stand-in for the Windows User32.dll under Mono/X11 (built as libUser32.so by build.sh).
 *
 * RegisterHotKey / UnregisterHotKey: a table of registrations with the Windows rules (a window's
 * ids are unique, a key combination is registered once, vk 0 is refused), and a grab of the key
 * combination on the X root window through a display connection of this library's own. A thread
 * of this library reads the grabbed key presses and posts WM_HOTKEY to the registered window.
 *
 * WindowFromPoint / SendMessage / PostMessage: enough for the mouse wheel to reach the control
 * under the pointer. The pointer is read from the X server and the X window is mapped to Mono's
 * window handle; messages go through Mono's own System.Windows.Forms.XplatUI, reached through the
 * Mono embedding API that /usr/bin/mono exports (the prototypes are declared below, so no Mono
 * headers are needed and those symbols stay undefined in this library).
 */
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>

/* Mono embedding API (exported by /usr/bin/mono). */
typedef struct _MonoImage MonoImage;
typedef struct _MonoClass MonoClass;
typedef struct _MonoMethod MonoMethod;
typedef struct _MonoObject MonoObject;
typedef struct _MonoDomain MonoDomain;
typedef struct _MonoThread MonoThread;
extern MonoImage *mono_image_loaded(const char *name);
extern MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);
extern MonoDomain *mono_domain_get(void);
extern MonoThread *mono_thread_attach(MonoDomain *domain);
extern void mono_thread_detach(MonoThread *thread);

int PostMessage(void *hWnd, unsigned msg, void *wParam, void *lParam);

/* Win32 POINT, passed by value. */
typedef struct { int x; int y; } POINT;

/* ---- Hotkeys ---- */

#define MAX_HOTKEYS 256
#define MOD_MASK 0xF   /* Alt, Control, Shift, Win; MOD_NOREPEAT is not part of the combination */
#define WM_HOTKEY 0x0312

struct hotkey {
	int used;
	void *hwnd;
	int id;
	unsigned mods;
	unsigned vk;
	KeyCode keycode;
	unsigned state;   /* the X modifier state of the combination */
	MonoDomain *domain;   /* the application domain that registered it, which holds the window */
};

static struct hotkey hotkeys[MAX_HOTKEYS];
/* Guards the table and every use of grab_display. */
static pthread_mutex_t hotkey_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *grab_display;
static unsigned num_lock_mask;
static int grab_failed;
static XErrorHandler previous_handler;

/* The keysym of a virtual key that HotkeyEditBox can give, or NoSymbol. */
static KeySym keysym_for_vk(unsigned vk)
{
	/* VK_SPACE (0x20) to VK_DOWN (0x28): Space, Page Up, Page Down, End, Home and the arrows. */
	static const KeySym navigation[] = { XK_space, XK_Prior, XK_Next, XK_End, XK_Home,
		XK_Left, XK_Up, XK_Right, XK_Down };

	if (vk >= 'A' && vk <= 'Z')
		return XK_a + (vk - 'A');
	if (vk >= '0' && vk <= '9')
		return XK_0 + (vk - '0');
	if (vk >= 0x70 && vk <= 0x87)   /* VK_F1 to VK_F24 */
		return XK_F1 + (vk - 0x70);
	if (vk >= 0x20 && vk <= 0x28)
		return navigation[vk - 0x20];
	if (vk == 0x2D)
		return XK_Insert;
	if (vk == 0x2E)
		return XK_Delete;
	return NoSymbol;
}

/* The modifier mask that holds Num Lock on this display, or 0. */
static unsigned find_num_lock_mask(Display *d)
{
	XModifierKeymap *map = XGetModifierMapping(d);
	KeyCode num_lock = XKeysymToKeycode(d, XK_Num_Lock);
	unsigned mask = 0;
	int i;

	for (i = 0; num_lock != 0 && i < 8 * map->max_keypermod; i++)
		if (map->modifiermap[i] == num_lock)
			mask = 1u << (i / map->max_keypermod);
	XFreeModifiermap(map);
	return mask;
}

/*
 * Notes an error of grab_display (a grab that another program holds); the errors of other
 * connections go to the previous handler.
 */
static int on_grab_error(Display *d, XErrorEvent *e)
{
	if (d != grab_display)
		return previous_handler(d, e);
	grab_failed = 1;
	return 0;
}

/*
 * Grabs (grab != 0) or releases the key on the root window, with Caps Lock and Num Lock held or not.
 * X reports a refused grab later, as an error: the connection is synced with on_grab_error set for
 * that moment only. Returns 1 if X took every grab.
 */
static int grab_key(KeyCode keycode, unsigned state, int grab)
{
	unsigned locks[4] = { 0, LockMask, num_lock_mask, LockMask | num_lock_mask };
	Window root = DefaultRootWindow(grab_display);
	int i;

	previous_handler = XSetErrorHandler(on_grab_error);
	grab_failed = 0;
	for (i = 0; i < 4; i++) {
		if (grab)
			XGrabKey(grab_display, keycode, state | locks[i], root, False, GrabModeAsync, GrabModeAsync);
		else
			XUngrabKey(grab_display, keycode, state | locks[i], root);
	}
	XSync(grab_display, False);
	XSetErrorHandler(previous_handler);
	return !grab_failed;
}

/* A WM_HOTKEY message for post_hotkey. */
struct hotkey_message {
	MonoDomain *domain;
	void *hwnd;
	intptr_t id;
	intptr_t lparam;
};

/*
 * Posts a WM_HOTKEY from a thread of its own, attached to the runtime, in the domain that
 * registered the hotkey, for that call only: Mono waits at exit for the threads attached to it,
 * and its collector stops them, so a thread that keeps waiting in X outside Mono must not stay
 * attached.
 */
static void *post_hotkey(void *arg)
{
	struct hotkey_message *message = arg;
	MonoThread *thread = mono_thread_attach(message->domain);

	PostMessage(message->hwnd, WM_HOTKEY, (void *)message->id, (void *)message->lparam);
	mono_thread_detach(thread);
	return NULL;
}

/*
 * Reads the grabbed key presses and posts WM_HOTKEY for each to its window (wParam the id, lParam
 * the modifiers in the low word and the virtual key in the high word) through post_hotkey.
 */
static void *hotkey_thread(void *arg)
{
	struct pollfd fd = { ConnectionNumber(grab_display), POLLIN, 0 };
	struct hotkey_message message;
	pthread_t poster;
	int pending, found, i;
	XEvent event;

	(void)arg;
	for (;;) {
		found = 0;
		pthread_mutex_lock(&hotkey_lock);
		pending = XPending(grab_display);
		if (pending) {
			XNextEvent(grab_display, &event);
			for (i = 0; i < MAX_HOTKEYS && event.type == KeyPress; i++) {
				struct hotkey *h = &hotkeys[i];
				if (h->used && h->keycode == event.xkey.keycode
				    && h->state == (event.xkey.state & (ShiftMask | ControlMask | Mod1Mask | Mod4Mask))) {
					found = 1;
					message.domain = h->domain;
					message.hwnd = h->hwnd;
					message.id = h->id;
					message.lparam = (intptr_t)(h->mods | (h->vk << 16));
					break;
				}
			}
		}
		pthread_mutex_unlock(&hotkey_lock);
		if (found && pthread_create(&poster, NULL, post_hotkey, &message) == 0)
			pthread_join(poster, NULL);
		/* A sync in RegisterHotKey may have queued events, so the wait is short. */
		if (!pending)
			poll(&fd, 1, 200);
	}
	return NULL;
}

/*
 * Opens grab_display and starts hotkey_thread, once; returns 0 if there is no display.
 * Called under hotkey_lock.
 */
static int open_grab_display(void)
{
	pthread_t thread;

	if (grab_display != NULL)
		return 1;
	if ((grab_display = XOpenDisplay(NULL)) == NULL)
		return 0;
	num_lock_mask = find_num_lock_mask(grab_display);
	if (pthread_create(&thread, NULL, hotkey_thread, NULL) != 0) {
		XCloseDisplay(grab_display);
		grab_display = NULL;
		return 0;
	}
	pthread_detach(thread);
	return 1;
}

/*
 * Records the hotkey and grabs its keys; returns 1 on success, 0 if vk is 0, id is taken for hWnd,
 * (mods, vk) is taken, vk has no key on this display or another program holds the grab.
 */
int RegisterHotKey(void *hWnd, int id, unsigned fsModifiers, unsigned vk)
{
	int i, free_slot = -1, ok = 1;
	KeySym keysym = keysym_for_vk(vk);
	KeyCode keycode = 0;
	unsigned state = 0;

	if (vk == 0)
		return 0;
	fsModifiers &= MOD_MASK;
	pthread_mutex_lock(&hotkey_lock);
	for (i = 0; i < MAX_HOTKEYS; i++) {
		struct hotkey *h = &hotkeys[i];
		if (!h->used) {
			if (free_slot < 0)
				free_slot = i;
		} else if ((h->hwnd == hWnd && h->id == id) || (h->mods == fsModifiers && h->vk == vk)) {
			ok = 0;
			break;
		}
	}
	if (ok && free_slot < 0)
		ok = 0;
	if (ok && (keysym == NoSymbol || !open_grab_display()
	           || (keycode = XKeysymToKeycode(grab_display, keysym)) == 0))
		ok = 0;
	if (ok) {
		state = (fsModifiers & 1 ? Mod1Mask : 0) | (fsModifiers & 2 ? ControlMask : 0)
			| (fsModifiers & 4 ? ShiftMask : 0) | (fsModifiers & 8 ? Mod4Mask : 0);
		if (!grab_key(keycode, state, 1)) {
			grab_key(keycode, state, 0);
			ok = 0;
		}
	}
	if (ok) {
		struct hotkey *h = &hotkeys[free_slot];
		h->used = 1;
		h->hwnd = hWnd;
		h->id = id;
		h->mods = fsModifiers;
		h->vk = vk;
		h->keycode = keycode;
		h->state = state;
		h->domain = mono_domain_get();
	}
	pthread_mutex_unlock(&hotkey_lock);
	return ok;
}

/* Removes the hotkey (hWnd, id) and releases its grab; returns 1 if it was registered, 0 otherwise. */
int UnregisterHotKey(void *hWnd, int id)
{
	int i, found = 0;

	pthread_mutex_lock(&hotkey_lock);
	for (i = 0; i < MAX_HOTKEYS; i++) {
		struct hotkey *h = &hotkeys[i];
		if (h->used && h->hwnd == hWnd && h->id == id) {
			grab_key(h->keycode, h->state, 0);
			h->used = 0;
			found = 1;
			break;
		}
	}
	pthread_mutex_unlock(&hotkey_lock);
	return found;
}

/* ---- Windows and messages ---- */

static Display *display;
static MonoMethod *get_handle_method, *send_method, *post_method;

/* Finds a static method of System.Windows.Forms.<class_name>, caching it in *cache; NULL if absent. */
static MonoMethod *swf_method(MonoMethod **cache, const char *class_name, const char *name, int nparams)
{
	MonoImage *image;
	MonoClass *klass;

	if (*cache == NULL) {
		image = mono_image_loaded("System.Windows.Forms");
		if (image == NULL)
			return NULL;
		klass = mono_class_from_name(image, "System.Windows.Forms", class_name);
		if (klass == NULL)
			return NULL;
		*cache = mono_class_get_method_from_name(klass, name, nparams);
	}
	return *cache;
}

/* Calls a static method; returns the boxed result, or NULL if it threw. */
static MonoObject *invoke(MonoMethod *method, void **args)
{
	MonoObject *exc = NULL;
	MonoObject *result = mono_runtime_invoke(method, NULL, args, &exc);
	return exc != NULL ? NULL : result;
}

/* Mono's handle for X window w (Hwnd.GetHandleFromWindow), or 0 if w is not one of its windows. */
static void *handle_from_window(Window w)
{
	MonoMethod *m = swf_method(&get_handle_method, "Hwnd", "GetHandleFromWindow", 1);
	intptr_t window = (intptr_t)w;
	void *args[1];
	MonoObject *result;

	if (m == NULL)
		return 0;
	args[0] = &window;
	result = invoke(m, args);
	return result != NULL ? *(void **)mono_object_unbox(result) : 0;
}

/*
 * Returns Mono's handle of the window under the mouse pointer, or 0.
 * pt is ignored: under Mono the wheel message carries coordinates relative to the control,
 * not screen coordinates, so the real pointer position is read from the X server instead.
 */
void *WindowFromPoint(POINT pt)
{
	Window root, child, w, parent, *children;
	int root_x, root_y, x, y;
	unsigned mask, count;
	void *handle = 0;

	(void)pt;
	if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
		return 0;
	root = DefaultRootWindow(display);
	if (!XQueryPointer(display, root, &root, &child, &root_x, &root_y, &x, &y, &mask))
		return 0;
	/* Descend to the deepest window under the pointer. */
	w = root;
	x = root_x;
	y = root_y;
	while (child != None) {
		int cx, cy;
		Window next;
		if (!XTranslateCoordinates(display, w, child, x, y, &cx, &cy, &next))
			break;
		w = child;
		x = cx;
		y = cy;
		child = next;
	}
	/* Climb until a window belongs to Mono. */
	while (w != None && w != root && (handle = handle_from_window(w)) == 0) {
		if (!XQueryTree(display, w, &root, &parent, &children, &count))
			break;
		if (children != NULL)
			XFree(children);
		w = parent;
	}
	return handle;
}

/* Sends msg to hWnd through XplatUI.SendMessage (runs its window procedure now); returns its result. */
void *SendMessage(void *hWnd, unsigned msg, void *wParam, void *lParam)
{
	MonoMethod *m = swf_method(&send_method, "XplatUI", "SendMessage", 4);
	int message = (int)msg;
	void *args[4] = { &hWnd, &message, &wParam, &lParam };
	MonoObject *result;

	if (m == NULL)
		return 0;
	result = invoke(m, args);
	return result != NULL ? *(void **)mono_object_unbox(result) : 0;
}

/* Queues msg for hWnd through XplatUI.PostMessage; returns 1 on success. */
int PostMessage(void *hWnd, unsigned msg, void *wParam, void *lParam)
{
	MonoMethod *m = swf_method(&post_method, "XplatUI", "PostMessage", 4);
	int message = (int)msg;
	void *args[4] = { &hWnd, &message, &wParam, &lParam };
	MonoObject *result;

	if (m == NULL)
		return 0;
	result = invoke(m, args);
	return result != NULL && *(unsigned char *)mono_object_unbox(result) != 0;
}
