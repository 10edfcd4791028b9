/*
 * Stands in for the Windows user32.dll on Linux/Mono, for the windows of the calling program
 * only: ShowWindow, SetForegroundWindow, FindWindow, GetForegroundWindow, GetWindowText,
 * SetParent, SendMessage, ReleaseCapture, GetSystemMenu and EnableMenuItem act on its Windows Forms
 * windows, through the Mono runtime that hosts it (System.Windows.Forms.Control.FromHandle,
 * Form.Visible, Form.WindowState, Form.Activate, Form.ActiveForm, Form.ControlBox for the window
 * menu's Close command, Application.OpenForms, and Mono's window system XplatUI for
 * parents, messages and the mouse capture). Windows of other programs are not found (FindWindow
 * answers 0) and are left alone. Built into bin/ as libuser32.so; Mono finds
 * DllImport("user32.dll") there through the assembly's dllmap.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef void MonoObject;
typedef void MonoClass;
typedef void MonoMethod;
typedef void MonoImage;
typedef void MonoAssembly;
typedef void MonoAssemblyName;
typedef void MonoString;

static MonoAssemblyName *(*p_name_new)(const char *);
static MonoAssembly *(*p_loaded)(MonoAssemblyName *);
static MonoImage *(*p_get_image)(MonoAssembly *);
static MonoClass *(*p_class_from_name)(MonoImage *, const char *, const char *);
static MonoMethod *(*p_method)(MonoClass *, const char *, int);
static MonoObject *(*p_invoke)(MonoMethod *, void *, void **, MonoObject **);
static void *(*p_unbox)(MonoObject *);
static MonoClass *(*p_parent)(MonoClass *);
static char *(*p_string_to_utf8)(MonoString *);
static void (*p_free)(void *);

static MonoClass *s_control, *s_form, *s_application, *s_collection, *s_xplatui;

/* Finds the runtime and the Windows Forms classes once; 0 when either is missing. */
static int init(void)
{
    if (s_control)
    {
        return 1;
    }
    p_name_new = dlsym(RTLD_DEFAULT, "mono_assembly_name_new");
    p_loaded = dlsym(RTLD_DEFAULT, "mono_assembly_loaded");
    p_get_image = dlsym(RTLD_DEFAULT, "mono_assembly_get_image");
    p_class_from_name = dlsym(RTLD_DEFAULT, "mono_class_from_name");
    p_method = dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    p_invoke = dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    p_unbox = dlsym(RTLD_DEFAULT, "mono_object_unbox");
    p_parent = dlsym(RTLD_DEFAULT, "mono_class_get_parent");
    p_string_to_utf8 = dlsym(RTLD_DEFAULT, "mono_string_to_utf8");
    p_free = dlsym(RTLD_DEFAULT, "mono_free");
    if (!p_name_new || !p_loaded || !p_get_image || !p_class_from_name || !p_method || !p_invoke || !p_unbox || !p_parent || !p_string_to_utf8 || !p_free)
    {
        return 0;
    }
    MonoAssembly *winforms = p_loaded(p_name_new("System.Windows.Forms"));
    if (!winforms)
    {
        return 0;
    }
    MonoImage *image = p_get_image(winforms);
    s_form = p_class_from_name(image, "System.Windows.Forms", "Form");
    s_application = p_class_from_name(image, "System.Windows.Forms", "Application");
    s_collection = p_class_from_name(image, "System.Windows.Forms", "FormCollection");
    s_xplatui = p_class_from_name(image, "System.Windows.Forms", "XplatUI");
    s_control = p_class_from_name(image, "System.Windows.Forms", "Control");
    return s_control != NULL;
}

/* Calls a method by name (searching the class and its bases); NULL when it is missing or throws. */
static MonoObject *call(MonoClass *klass, const char *name, int argc, MonoObject *target, void **args, int *ok)
{
    MonoObject *exc = NULL;
    MonoMethod *method = NULL;
    for (; klass && !method; klass = p_parent(klass))
    {
        method = p_method(klass, name, argc);
    }
    *ok = 0;
    if (!method)
    {
        return NULL;
    }
    MonoObject *result = p_invoke(method, target, args, &exc);
    *ok = (exc == NULL);
    return exc ? NULL : result;
}

/* The form that owns the window handle, or NULL. */
static MonoObject *form_of(int hWnd)
{
    int ok;
    intptr_t handle = hWnd;
    void *args[1] = { &handle };
    MonoObject *control = call(s_control, "FromHandle", 1, NULL, args, &ok);
    if (!control)
    {
        return NULL;
    }
    return call(s_control, "FindForm", 0, control, NULL, &ok);
}

#define SW_HIDE 0
#define SW_SHOWNORMAL 1
#define SW_SHOWMINIMIZED 2
#define SW_SHOWMAXIMIZED 3
#define SW_MINIMIZE 6
#define SW_RESTORE 9

/* Shows, hides, minimizes, maximizes or restores a window; answers whether it was visible. */
EXPORT int ShowWindow(int hWnd, int nCmdShow)
{
    int ok;
    if (!init())
    {
        return 0;
    }
    MonoObject *form = form_of(hWnd);
    if (!form)
    {
        return 0;
    }
    MonoObject *visible = call(s_control, "get_Visible", 0, form, NULL, &ok);
    int wasVisible = visible ? *(uint8_t *)p_unbox(visible) : 0;
    int32_t state = -1;
    if (nCmdShow == SW_SHOWNORMAL || nCmdShow == SW_RESTORE)
    {
        state = 0;
    }
    else if (nCmdShow == SW_SHOWMINIMIZED || nCmdShow == SW_MINIMIZE)
    {
        state = 1;
    }
    else if (nCmdShow == SW_SHOWMAXIMIZED)
    {
        state = 2;
    }
    uint8_t show = nCmdShow != SW_HIDE;
    void *showArgs[1] = { &show };
    call(s_control, "set_Visible", 1, form, showArgs, &ok);
    if (show && state >= 0)
    {
        void *stateArgs[1] = { &state };
        call(s_form, "set_WindowState", 1, form, stateArgs, &ok);
    }
    return wasVisible;
}

/* Brings a window of this program to the front and activates it. */
EXPORT int SetForegroundWindow(int hWnd)
{
    int ok;
    if (!init())
    {
        return 0;
    }
    MonoObject *form = form_of(hWnd);
    if (!form)
    {
        return 0;
    }
    call(s_form, "Activate", 0, form, NULL, &ok);
    return ok;
}

/* The handle of this program's open window with the given title (the class is not compared), 0 when none. */
EXPORT int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    int ok;
    (void)lpClassName;
    if (!init() || !lpWindowName)
    {
        return 0;
    }
    MonoObject *forms = call(s_application, "get_OpenForms", 0, NULL, NULL, &ok);
    if (!forms)
    {
        return 0;
    }
    MonoObject *count = call(s_collection, "get_Count", 0, forms, NULL, &ok);
    int n = count ? *(int32_t *)p_unbox(count) : 0;
    for (int32_t i = 0; i < n; i++)
    {
        void *indexArgs[1] = { &i };
        MonoObject *form = call(s_collection, "get_Item", 1, forms, indexArgs, &ok);
        if (!form)
        {
            continue;
        }
        MonoObject *text = call(s_control, "get_Text", 0, form, NULL, &ok);
        if (!text)
        {
            continue;
        }
        char *title = p_string_to_utf8(text);
        int same = strcmp(title, lpWindowName) == 0;
        p_free(title);
        if (same)
        {
            MonoObject *handle = call(s_control, "get_Handle", 0, form, NULL, &ok);
            return handle ? (int)*(intptr_t *)p_unbox(handle) : 0;
        }
    }
    return 0;
}

/* The handle of this program's active form, 0 when none is active. */
EXPORT intptr_t GetForegroundWindow(void)
{
    int ok;
    if (!init())
    {
        return 0;
    }
    MonoObject *form = call(s_form, "get_ActiveForm", 0, NULL, NULL, &ok);
    if (!form)
    {
        return 0;
    }
    MonoObject *handle = call(s_control, "get_Handle", 0, form, NULL, &ok);
    return handle ? *(intptr_t *)p_unbox(handle) : 0;
}

/* The title of a window of this program (at most count - 1 bytes); its length, 0 when unknown. */
EXPORT int GetWindowText(intptr_t hWnd, char *text, int count)
{
    int ok, length = 0;
    if (text == NULL || count <= 0)
    {
        return 0;
    }
    text[0] = 0;
    MonoObject *form = init() ? form_of((int)hWnd) : NULL;
    MonoObject *title = form ? call(s_control, "get_Text", 0, form, NULL, &ok) : NULL;
    if (title)
    {
        char *utf8 = p_string_to_utf8(title);
        length = (int)strlen(utf8);
        if (length > count - 1)
        {
            length = count - 1;
        }
        memcpy(text, utf8, length);
        text[length] = 0;
        p_free(utf8);
    }
    return length;
}

/* Makes a window of this program the child of another; answers what Mono's window system answers. */
EXPORT intptr_t SetParent(intptr_t hWndChild, intptr_t hWndNewParent)
{
    int ok;
    void *args[2] = { &hWndChild, &hWndNewParent };
    if (!init())
    {
        return 0;
    }
    MonoObject *previous = call(s_xplatui, "SetParent", 2, NULL, args, &ok);
    return previous ? *(intptr_t *)p_unbox(previous) : 0;
}

/* Hands a message to the window procedure of a window of this program and answers its result. */
EXPORT intptr_t SendMessage(intptr_t hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    int ok;
    int32_t message = Msg;
    void *args[4] = { &hWnd, &message, &wParam, &lParam };
    if (!init())
    {
        return 0;
    }
    MonoObject *result = call(s_xplatui, "SendMessage", 4, NULL, args, &ok);
    return result ? *(intptr_t *)p_unbox(result) : 0;
}

/* Releases the mouse capture that a window of this program holds. */
EXPORT int ReleaseCapture(void)
{
    int ok;
    intptr_t handle = 0;
    uint8_t confined = 0;
    int32_t area[4] = { 0, 0, 0, 0 };
    void *args[3] = { &handle, &confined, area };
    if (!init())
    {
        return 0;
    }
    call(s_xplatui, "GrabInfo", 3, NULL, args, &ok);
    if (ok && handle != 0)
    {
        void *ungrabArgs[1] = { &handle };
        call(s_xplatui, "UngrabWindow", 1, NULL, ungrabArgs, &ok);
    }
    return ok;
}

#define SC_CLOSE 0xF060
#define MF_GRAYED 0x1
#define MF_DISABLED 0x2

/* The window menu of a window of this program, which its handle stands for; NULL for other
   windows. bRevert gives the menu back its Close command and answers NULL, as Windows does. */
EXPORT intptr_t GetSystemMenu(intptr_t hWnd, int bRevert)
{
    int ok;
    if (!init())
    {
        return 0;
    }
    MonoObject *form = form_of((int)hWnd);
    if (!form)
    {
        return 0;
    }
    if (bRevert)
    {
        uint8_t enable = 1;
        void *args[1] = { &enable };
        call(s_form, "set_ControlBox", 1, form, args, &ok);
        return 0;
    }
    return hWnd;
}

/* Greys or enables a command of a window menu. Its Close command is the form's control box, so
   greying it takes the close button away; answers the previous state, -1 for another command. */
EXPORT int EnableMenuItem(intptr_t hMenu, uint32_t uIDEnableItem, uint32_t uEnable)
{
    int ok;
    if (uIDEnableItem != SC_CLOSE || !init())
    {
        return -1;
    }
    MonoObject *form = form_of((int)hMenu);
    if (!form)
    {
        return -1;
    }
    MonoObject *box = call(s_form, "get_ControlBox", 0, form, NULL, &ok);
    int previous = (box && *(uint8_t *)p_unbox(box)) ? 0 : MF_GRAYED;
    uint8_t enable = (uEnable & (MF_GRAYED | MF_DISABLED)) == 0;
    void *args[1] = { &enable };
    call(s_form, "set_ControlBox", 1, form, args, &ok);
    return previous;
}
