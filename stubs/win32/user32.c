/*
 * Stand-in for the Windows User32.dll under Mono/X11 (built as libUser32.so by build.sh).
 *
 * RegisterHotKey / UnregisterHotKey: X11 under Mono has no global hotkeys, so these only keep a
 * table of registrations with the Windows rules (a window's ids are unique, a key combination is
 * registered once, vk 0 is refused). WM_HOTKEY is never sent by this library.
 *
 * WindowFromPoint / SendMessage / PostMessage: enough for the mouse wheel to reach the control
 * under the pointer. The pointer is read from the X server and the X window is mapped to Mono's
 * window handle; messages go through Mono's own System.Windows.Forms.XplatUI, reached through the
 * Mono embedding API that /usr/bin/mono exports (the prototypes are declared below, so no Mono
 * headers are needed and those symbols stay undefined in this library).
 */
#include <pthread.h>
#include <stdint.h>
#include <X11/Xlib.h>

/* Mono embedding API (exported by /usr/bin/mono). */
typedef struct _MonoImage MonoImage;
typedef struct _MonoClass MonoClass;
typedef struct _MonoMethod MonoMethod;
typedef struct _MonoObject MonoObject;
extern MonoImage *mono_image_loaded(const char *name);
extern MonoClass *mono_class_from_name(MonoImage *image, const char *name_space, const char *name);
extern MonoMethod *mono_class_get_method_from_name(MonoClass *klass, const char *name, int param_count);
extern MonoObject *mono_runtime_invoke(MonoMethod *method, void *obj, void **params, MonoObject **exc);
extern void *mono_object_unbox(MonoObject *obj);

/* Win32 POINT, passed by value. */
typedef struct { int x; int y; } POINT;

/* ---- Hotkeys ---- */

#define MAX_HOTKEYS 256
#define MOD_MASK 0xF   /* Alt, Control, Shift, Win; MOD_NOREPEAT is not part of the combination */

struct hotkey {
	int used;
	void *hwnd;
	int id;
	unsigned mods;
	unsigned vk;
};

static struct hotkey hotkeys[MAX_HOTKEYS];
static pthread_mutex_t hotkey_lock = PTHREAD_MUTEX_INITIALIZER;

/* Records the hotkey; returns 1 on success, 0 if vk is 0, id is taken for hWnd or (mods, vk) is taken. */
int RegisterHotKey(void *hWnd, int id, unsigned fsModifiers, unsigned vk)
{
	int i, free_slot = -1, ok = 1;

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
	if (ok) {
		struct hotkey *h = &hotkeys[free_slot];
		h->used = 1;
		h->hwnd = hWnd;
		h->id = id;
		h->mods = fsModifiers;
		h->vk = vk;
	}
	pthread_mutex_unlock(&hotkey_lock);
	return ok;
}

/* Removes the hotkey (hWnd, id); returns 1 if it was registered, 0 otherwise. */
int UnregisterHotKey(void *hWnd, int id)
{
	int i, found = 0;

	pthread_mutex_lock(&hotkey_lock);
	for (i = 0; i < MAX_HOTKEYS; i++) {
		struct hotkey *h = &hotkeys[i];
		if (h->used && h->hwnd == hWnd && h->id == id) {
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
