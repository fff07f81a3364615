/*
 * Stand-in for Windows' user32, gdi32 and winmm, for the program running under Mono on Linux.
 * Holds only the functions Win32.Api.NativeMethods declares. Built as one library and placed
 * beside the exe as libuser32.dll.so, libwinmm.dll.so and libgdi32.dll.so (gdi32 through the
 * <dllmap> in TorsaRo.exe.config, since Mono's own config sends gdi32 to libgdiplus).
 *
 * Windows are Mono's System.Windows.Forms windows: messages and window state go through Mono's
 * runtime (embedding API, functions looked up with dlsym in the running process). Device
 * contexts are libgdiplus Graphics handles, as System.Drawing's Graphics.GetHdc gives them.
 * The pointer (cursor position, buttons) is read from the X server.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;
typedef struct {
    void *hdc;
    int fErase;
    RECT rcPaint;
    int fRestore;
    int fIncUpdate;
    unsigned char rgbReserved[32];
} PAINTSTRUCT;

#define WM_PAINT            0x000F
#define WM_SYSCOMMAND       0x0112
#define SC_MOVE             0xF010
#define TBM_GETNUMTICS      (0x0400 + 16)
#define TBM_GETTHUMBRECT    (0x0400 + 25)
#define TBM_GETCHANNELRECT  (0x0400 + 26)
#define LOGPIXELSX          88
#define LOGPIXELSY          90
#define VK_LBUTTON          1
#define VK_RBUTTON          2
#define VK_MBUTTON          4
#define TIMERR_NOERROR      0
#define TIMERR_NOCANDO      97

/* ---- Mono embedding API ---- */
typedef void MonoObject;
typedef void MonoClass;
typedef void MonoImage;
typedef void MonoMethod;

static struct {
    int ready;
    MonoImage *(*image_loaded)(const char *);
    MonoClass *(*class_from_name)(MonoImage *, const char *, const char *);
    MonoMethod *(*get_method)(MonoClass *, const char *, int);
    MonoObject *(*invoke)(MonoMethod *, void *, void **, MonoObject **);
    void *(*unbox)(MonoObject *);
    MonoObject *(*isinst)(MonoObject *, MonoClass *);
    uint32_t (*gchandle_new)(MonoObject *, int);
    MonoObject *(*gchandle_target)(uint32_t);
    void (*gchandle_free)(uint32_t);
    MonoClass *control, *trackbar, *xplatui, *hwnd, *message, *paintevent, *application, *graphics;
} mono;

static int mono_ready(void)
{
    MonoImage *swf, *sd;

    if (mono.ready)
        return 1;
    mono.image_loaded = dlsym(RTLD_DEFAULT, "mono_image_loaded");
    mono.class_from_name = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    mono.get_method = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    mono.invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    mono.unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    mono.isinst = dlsym(RTLD_DEFAULT, "mono_object_isinst");
    mono.gchandle_new = dlsym(RTLD_DEFAULT, "mono_gchandle_new");
    mono.gchandle_target = dlsym(RTLD_DEFAULT, "mono_gchandle_get_target");
    mono.gchandle_free = dlsym(RTLD_DEFAULT, "mono_gchandle_free");
    if (!mono.image_loaded || !mono.class_from_name || !mono.get_method || !mono.invoke ||
        !mono.unbox || !mono.isinst || !mono.gchandle_new ||
        !mono.gchandle_target || !mono.gchandle_free)
        return 0;
    swf = mono.image_loaded("System.Windows.Forms");
    sd = mono.image_loaded("System.Drawing");
    if (!swf || !sd)
        return 0;
    mono.control = mono.class_from_name(swf, "System.Windows.Forms", "Control");
    mono.trackbar = mono.class_from_name(swf, "System.Windows.Forms", "TrackBar");
    mono.xplatui = mono.class_from_name(swf, "System.Windows.Forms", "XplatUI");
    mono.hwnd = mono.class_from_name(swf, "System.Windows.Forms", "Hwnd");
    mono.message = mono.class_from_name(swf, "System.Windows.Forms", "Message");
    mono.paintevent = mono.class_from_name(swf, "System.Windows.Forms", "PaintEventArgs");
    mono.application = mono.class_from_name(swf, "System.Windows.Forms", "Application");
    mono.graphics = mono.class_from_name(sd, "System.Drawing", "Graphics");
    mono.ready = mono.control && mono.trackbar && mono.xplatui && mono.hwnd && mono.message &&
        mono.paintevent && mono.application && mono.graphics;
    return mono.ready;
}

/* Calls a method of a class (not of its bases) by name; NULL when it is missing or throws. */
static MonoObject *call(MonoClass *k, const char *name, int argc, void *obj, void **args)
{
    MonoObject *exc = NULL, *r;
    MonoMethod *m = mono.get_method(k, name, argc);

    if (!m)
        return NULL;
    r = mono.invoke(m, obj, args, &exc);
    return exc ? NULL : r;
}

static MonoObject *get_prop(MonoClass *k, const char *name, void *obj)
{
    char getter[64] = "get_";

    strncat(getter, name, sizeof(getter) - 5);
    return call(k, getter, 0, obj, NULL);
}

static int get_int(MonoClass *k, const char *name, void *obj, int dflt)
{
    MonoObject *v = get_prop(k, name, obj);
    return v ? *(int *)mono.unbox(v) : dflt;
}

static MonoObject *control_from_handle(void *hwnd)
{
    void *args[] = { &hwnd };
    return call(mono.control, "FromHandle", 1, NULL, args);
}

/* ---- X pointer ---- */
static struct {
    void *dpy;
    unsigned long root;
    int (*query)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *,
                 int *, unsigned int *);
} x;

static int pointer(int *px, int *py, unsigned int *mask)
{
    unsigned long r, c;
    int wx, wy;

    if (!x.dpy) {
        void *lib = dlopen("libX11.so.6", RTLD_LAZY);
        void *(*open)(const char *) = lib ? dlsym(lib, "XOpenDisplay") : NULL;
        unsigned long (*root)(void *) = lib ? dlsym(lib, "XDefaultRootWindow") : NULL;

        x.query = lib ? dlsym(lib, "XQueryPointer") : NULL;
        if (!open || !root || !x.query || !(x.dpy = open(NULL)))
            return 0;
        x.root = root(x.dpy);
    }
    return x.query(x.dpy, x.root, &r, &c, px, py, &wx, &wy, mask);
}

/* ---- user32 ---- */

/*
 * Trackbar geometry, from the control's size, orientation, range, value and tick frequency.
 * The channel runs along the bar 8 px in from each end, 4 px thick across its middle; the thumb
 * is 10 px along and 20 px across, centred on the channel, its left (top) edge moving over the
 * channel length less one thumb. A vertical bar has Maximum at the top, and its channel
 * rectangle is given in horizontal form (along = left/right, across = top/bottom).
 * Mono's TrackBar takes its mouse hit-testing from the thumb and channel it last painted; they
 * are handed to it here, since the owner-drawn bars paint without it (a vertical thumb goes to
 * it with width and height swapped, as Mono keeps it).
 */
static intptr_t trackbar_message(MonoObject *tb, int msg, RECT *r)
{
    const int margin = 8, thumb_along = 10, thumb_across = 20;
    int vertical = get_int(mono.trackbar, "Orientation", tb, 0) == 1;
    int w = get_int(mono.control, "Width", tb, 0), h = get_int(mono.control, "Height", tb, 0);
    int min = get_int(mono.trackbar, "Minimum", tb, 0), max = get_int(mono.trackbar, "Maximum", tb, 0);
    int value = get_int(mono.trackbar, "Value", tb, 0);
    int range = max - min, along = vertical ? h : w, across = vertical ? w : h;
    int pos = margin, chan[4], thumb[4];   /* x, y, width, height */
    void *args[1];

    if (msg == TBM_GETNUMTICS) {
        int freq = get_int(mono.trackbar, "TickFrequency", tb, 1);

        if (get_int(mono.trackbar, "TickStyle", tb, 0) == 0)
            return 0;
        if (freq < 1)
            freq = 1;
        return range / freq + 1 + (range % freq ? 1 : 0);
    }
    if (!r)
        return 0;
    if (range > 0)
        pos += (int)((long long)(along - 2 * margin - thumb_along) *
                     (vertical ? max - value : value - min) / range);
    if (msg == TBM_GETCHANNELRECT) {
        r->left = margin;
        r->right = along - margin;
        r->top = across / 2 - 2;
        r->bottom = across / 2 + 2;
    }
    chan[vertical ? 1 : 0] = margin;
    chan[vertical ? 0 : 1] = across / 2 - 2;
    chan[vertical ? 3 : 2] = along - 2 * margin;
    chan[vertical ? 2 : 3] = 4;
    thumb[vertical ? 1 : 0] = pos;
    thumb[vertical ? 0 : 1] = across / 2 - thumb_across / 2;
    thumb[vertical ? 3 : 2] = thumb_along;
    thumb[vertical ? 2 : 3] = thumb_across;
    if (msg == TBM_GETTHUMBRECT) {
        r->left = thumb[0];
        r->top = thumb[1];
        r->right = thumb[0] + thumb[2];
        r->bottom = thumb[1] + thumb[3];
    }
    args[0] = chan;
    call(mono.trackbar, "set_ThumbArea", 1, tb, args);
    if (vertical) {
        thumb[2] = thumb_along;     /* swapped for Mono */
        thumb[3] = thumb_across;
    }
    args[0] = thumb;
    call(mono.trackbar, "set_ThumbPos", 1, tb, args);
    return msg == TBM_GETTHUMBRECT;
}

/*
 * Moves a window with the mouse while the left button stays down, as Windows does for
 * SC_MOVE; messages are dispatched meanwhile.
 */
static void move_loop(void *hwnd)
{
    MonoObject *form = control_from_handle(hwnd), *loc;
    int x0, y0, cx, cy, lx, ly;
    unsigned int mask;

    if (!form || !(loc = get_prop(mono.control, "Location", form)) || !pointer(&x0, &y0, &mask))
        return;
    lx = ((int *)mono.unbox(loc))[0];
    ly = ((int *)mono.unbox(loc))[1];
    while (pointer(&cx, &cy, &mask) && (mask & (1 << 8))) {
        int pt[2] = { lx + cx - x0, ly + cy - y0 };
        void *args[] = { pt };

        call(mono.control, "set_Location", 1, form, args);
        call(mono.application, "DoEvents", 0, NULL, NULL);
        usleep(10000);
    }
}

intptr_t SendMessage(void *hwnd, int msg, int wparam, intptr_t lparam)
{
    MonoObject *r, *target;
    void *wp, *lp;
    void *args[4];

    if (!mono_ready())
        return 0;
    if (msg == TBM_GETCHANNELRECT || msg == TBM_GETTHUMBRECT || msg == TBM_GETNUMTICS) {
        target = control_from_handle(hwnd);
        if (target && mono.isinst(target, mono.trackbar))
            return trackbar_message(target, msg, (RECT *)lparam);
    } else {
        lparam = (int)lparam;
    }
    wp = (void *)(intptr_t)wparam;
    lp = (void *)lparam;
    args[0] = &hwnd;
    args[1] = &msg;
    args[2] = &wp;
    args[3] = &lp;
    r = call(mono.xplatui, "SendMessage", 4, NULL, args);
    if (msg == WM_SYSCOMMAND && (wparam & 0xFFF0) == SC_MOVE)
        move_loop(hwnd);
    return r ? *(intptr_t *)mono.unbox(r) : 0;
}

int ReleaseCapture(void)
{
    void *none = NULL;
    void *args[] = { &none };

    if (!mono_ready())
        return 0;
    call(mono.xplatui, "UngrabWindow", 1, NULL, args);
    return 1;
}

void *GetDC(void *hwnd);
int ReleaseDC(void *hwnd, void *hdc);

/* Open paints: window handle and the Mono paint event, for EndPaint. */
static struct { void *hwnd; uint32_t pe; } paints[16];

static MonoObject *paint_message(void *hwnd)
{
    int msg = WM_PAINT;
    void *zero = NULL;
    void *args[] = { &hwnd, &msg, &zero, &zero };
    return call(mono.message, "Create", 4, NULL, args);
}

void *BeginPaint(void *hwnd, PAINTSTRUCT *ps)
{
    MonoObject *m, *pe, *clip;
    unsigned char client = 1;
    int i;
    void *args[3];

    memset(ps, 0, sizeof(*ps));
    if (!mono_ready() || !(m = paint_message(hwnd)))
        return NULL;
    args[0] = mono.unbox(m);
    args[1] = &hwnd;
    args[2] = &client;
    if (!(pe = call(mono.xplatui, "PaintEventStart", 3, NULL, args)))
        return NULL;
    for (i = 0; i < 16 && paints[i].hwnd; i++)
        ;
    if (i == 16)
        return NULL;
    paints[i].hwnd = hwnd;
    paints[i].pe = mono.gchandle_new(pe, 0);
    if ((clip = get_prop(mono.paintevent, "ClipRectangle", pe))) {
        int *rc = mono.unbox(clip);     /* x, y, width, height */
        ps->rcPaint.left = rc[0];
        ps->rcPaint.top = rc[1];
        ps->rcPaint.right = rc[0] + rc[2];
        ps->rcPaint.bottom = rc[1] + rc[3];
    }
    ps->hdc = GetDC(hwnd);
    return ps->hdc;
}

int EndPaint(void *hwnd, PAINTSTRUCT *ps)
{
    MonoObject *m;
    unsigned char client = 1;
    int i;
    void *args[4];

    if (!mono_ready())
        return 0;
    ReleaseDC(hwnd, ps->hdc);
    for (i = 0; i < 16 && paints[i].hwnd != hwnd; i++)
        ;
    if (i == 16 || !(m = paint_message(hwnd)))
        return 0;
    args[0] = mono.unbox(m);
    args[1] = &hwnd;
    args[2] = &client;
    args[3] = mono.gchandle_target(paints[i].pe);
    call(mono.xplatui, "PaintEventEnd", 4, NULL, args);
    mono.gchandle_free(paints[i].pe);
    paints[i].hwnd = NULL;
    return 1;
}

/* Takes the window's pending invalid area off when the rectangle (or NULL: all) covers it. */
int ValidateRect(void *hwnd, RECT *r)
{
    MonoObject *h, *inv;
    void *args[] = { &hwnd };

    if (!mono_ready() || !(h = call(mono.hwnd, "ObjectFromHandle", 1, NULL, args)))
        return 0;
    if (r && (inv = get_prop(mono.hwnd, "Invalid", h))) {
        int *rc = mono.unbox(inv);
        if (rc[2] > 0 && rc[3] > 0 && (rc[0] < r->left || rc[1] < r->top ||
                                       rc[0] + rc[2] > r->right || rc[1] + rc[3] > r->bottom))
            return 1;
    }
    call(mono.hwnd, "ClearInvalidArea", 0, h, NULL);
    return 1;
}

/* Window DCs handed out: the libgdiplus handle and the Graphics that owns it. */
static struct { void *hdc; uint32_t g; } dcs[16];
static int screen_dc;

void *GetDC(void *hwnd)
{
    MonoObject *g, *h;
    void *args[] = { &hwnd };
    int i;

    if (!hwnd)
        return &screen_dc;
    if (!mono_ready() || !(g = call(mono.graphics, "FromHwnd", 1, NULL, args)))
        return NULL;
    for (i = 0; i < 16 && dcs[i].hdc; i++)
        ;
    if (i == 16 || !(h = call(mono.graphics, "GetHdc", 0, g, NULL))) {
        call(mono.graphics, "Dispose", 0, g, NULL);
        return NULL;
    }
    dcs[i].hdc = *(void **)mono.unbox(h);
    dcs[i].g = mono.gchandle_new(g, 0);
    return dcs[i].hdc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    MonoObject *g;
    void *args[] = { &hdc };
    int i;

    (void)hwnd;
    if (hdc == &screen_dc)
        return 1;
    for (i = 0; i < 16 && (!hdc || dcs[i].hdc != hdc); i++)
        ;
    if (i == 16)
        return 0;
    g = mono.gchandle_target(dcs[i].g);
    call(mono.graphics, "ReleaseHdc", 1, g, args);
    call(mono.graphics, "Dispose", 0, g, NULL);
    mono.gchandle_free(dcs[i].g);
    dcs[i].hdc = NULL;
    return 1;
}

short GetKeyState(int vk)
{
    int px, py;
    unsigned int mask;
    unsigned int bit = vk == VK_LBUTTON ? 1 << 8 : vk == VK_RBUTTON ? 1 << 10 :
                       vk == VK_MBUTTON ? 1 << 9 : 0;

    if (!bit || !pointer(&px, &py, &mask))
        return 0;
    return (mask & bit) ? (short)0x8000 : 0;
}

/* Screen rectangle of a window: its bounds, taken to screen through its parent. */
int GetWindowRect(void *hwnd, RECT *r)
{
    MonoObject *c, *b, *parent;

    if (!mono_ready() || !(c = control_from_handle(hwnd)) ||
        !(b = get_prop(mono.control, "Bounds", c)))
        return 0;
    if ((parent = get_prop(mono.control, "Parent", c))) {
        void *args[] = { mono.unbox(b) };
        if (!(b = call(mono.control, "RectangleToScreen", 1, parent, args)))
            return 0;
    }
    {
        int *rc = mono.unbox(b);
        r->left = rc[0];
        r->top = rc[1];
        r->right = rc[0] + rc[2];
        r->bottom = rc[1] + rc[3];
    }
    return 1;
}

int OffsetRect(RECT *r, int dx, int dy)
{
    if (!r)
        return 0;
    r->left += dx;
    r->right += dx;
    r->top += dy;
    r->bottom += dy;
    return 1;
}

int GetCursorPos(POINT *p)
{
    unsigned int mask;
    return p && pointer(&p->x, &p->y, &mask);
}

int PtInRect(const RECT *r, POINT pt)
{
    return r && pt.x >= r->left && pt.x < r->right && pt.y >= r->top && pt.y < r->bottom;
}

/* ---- gdi32 ---- */

/*
 * libgdiplus: a device context is a Graphics handed out by GetHdc, which draws no more until
 * released, so BitBlt draws through a new Graphics made on it. An off-screen one (Graphics of
 * a Bitmap) keeps the Bitmap in one of its fields, found once by making such a pair and
 * looking for it.
 */
static struct {
    int ready, image_slot;
    int (*draw)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *);
    int (*from_hdc)(void *, void **);
    int (*del)(void *);
} gdip;

static int gdip_ready(void)
{
    void *lib, *bmp = NULL, *g = NULL;
    int (*create)(int, int, int, int, void *, void **);
    int (*context)(void *, void **);
    int (*dispose)(void *);
    int i;

    if (gdip.ready)
        return gdip.image_slot >= 0;
    gdip.ready = 1;
    gdip.image_slot = -1;
    if (!(lib = dlopen("libgdiplus.so.0", RTLD_LAZY)) && !(lib = dlopen("libgdiplus.so", RTLD_LAZY)))
        return 0;
    gdip.draw = dlsym(lib, "GdipDrawImageRectRectI");
    gdip.from_hdc = dlsym(lib, "GdipCreateFromHDC");
    gdip.del = dlsym(lib, "GdipDeleteGraphics");
    create = dlsym(lib, "GdipCreateBitmapFromScan0");
    context = dlsym(lib, "GdipGetImageGraphicsContext");
    dispose = dlsym(lib, "GdipDisposeImage");
    if (!gdip.draw || !gdip.from_hdc || !gdip.del || !create || !context || !dispose)
        return 0;
    if (create(4, 4, 0, 0x26200A /* PixelFormat32bppARGB */, NULL, &bmp) == 0 &&
        context(bmp, &g) == 0) {
        for (i = 0; i < 64 && gdip.image_slot < 0; i++)
            if (((void **)g)[i] == bmp)
                gdip.image_slot = i;
    }
    if (g)
        gdip.del(g);
    if (bmp)
        dispose(bmp);
    return gdip.image_slot >= 0;
}

int BitBlt(void *hdc, int x, int y, int w, int h, void *src, int sx, int sy, uint32_t rop)
{
    void *image, *g;
    int status;

    if (rop != 0x00CC0020 /* SRCCOPY */ || !hdc || !src || !gdip_ready())
        return 0;
    if (!(image = ((void **)src)[gdip.image_slot]) || gdip.from_hdc(hdc, &g) != 0)
        return 0;
    status = gdip.draw(g, image, x, y, w, h, sx, sy, w, h, 2 /* UnitPixel */, NULL, NULL, NULL);
    gdip.del(g);
    return status == 0;
}

/* The desktop is a 96-dpi one. */
int GetDeviceCaps(void *hdc, int index)
{
    (void)hdc;
    return index == LOGPIXELSX || index == LOGPIXELSY ? 96 : 0;
}

/* ---- winmm ---- */

uint32_t timeGetTime(void)
{
    struct timespec ts;

    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000);
}

/* The Linux clock already counts single milliseconds; only a zero period is refused. */
uint32_t timeBeginPeriod(uint32_t period)
{
    return period ? TIMERR_NOERROR : TIMERR_NOCANDO;
}

uint32_t timeEndPeriod(uint32_t period)
{
    return period ? TIMERR_NOERROR : TIMERR_NOCANDO;
}
