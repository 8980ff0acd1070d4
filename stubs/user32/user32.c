/* Stand-in for the Windows user32 library: does the work on Mono's own window system (System.Windows.Forms) through the Mono embedding API. */

/*
 * Only the four functions the program imports are here. Each one calls an internal or public
 * managed method of Mono's System.Windows.Forms with mono_runtime_invoke. Handles are the ones
 * Mono's Control.Handle gives out, so Control.FromHandle accepts what these functions return.
 *
 * Built beside DataRecall.exe as libuser32.so, which Mono loads for [DllImport("user32.dll")].
 * The embedding API symbols come from the mono executable itself, so no library is linked.
 */

#include <stdint.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/debug-helpers.h>
#include <mono/metadata/image.h>
#include <mono/metadata/object.h>
#include <mono/metadata/threads.h>

#define EXPORT __attribute__((visibility("default")))

/* Looked up once, on first use. A race only looks them up twice with the same results. */
static MonoMethod *_getFocus;       /* XplatUI.GetFocus() */
static MonoMethod *_getParent;      /* XplatUI.GetParent(IntPtr, bool) */
static MonoMethod *_postMessage;    /* XplatUI.PostMessage(IntPtr, Msg, IntPtr, IntPtr) */
static MonoMethod *_getOpenForms;   /* Application.get_OpenForms() */
static MonoMethod *_getCount;       /* ReadOnlyCollectionBase.get_Count() */
static MonoMethod *_getItem;        /* FormCollection.get_Item(int) */
static MonoMethod *_getText;        /* Control.get_Text() */
static MonoMethod *_getHandle;      /* NativeWindow.get_Handle() */
static MonoClassField *_window;     /* Control.window, the control's NativeWindow */
static int _ready;

/* Makes sure the calling thread is known to the runtime. */
static void attach(void)
{
    if (mono_domain_get() == NULL)
        mono_thread_attach(mono_get_root_domain());
}

static MonoMethod *find_method(MonoImage *image, const char *nameSpace, const char *className,
                               const char *method, int paramCount)
{
    MonoClass *klass = mono_class_from_name(image, nameSpace, className);
    return klass ? mono_class_get_method_from_name(klass, method, paramCount) : NULL;
}

/* Finds the managed methods in the loaded System.Windows.Forms; false when it is not loaded. */
static int lookup(void)
{
    MonoImage *forms;
    MonoClass *collection;
    MonoMethodDesc *desc;

    if (_ready)
        return 1;
    forms = mono_image_loaded("System.Windows.Forms");
    if (forms == NULL)
        return 0;

    _getFocus = find_method(forms, "System.Windows.Forms", "XplatUI", "GetFocus", 0);
    _getParent = find_method(forms, "System.Windows.Forms", "XplatUI", "GetParent", 2);
    _postMessage = find_method(forms, "System.Windows.Forms", "XplatUI", "PostMessage", 4);
    _getOpenForms = find_method(forms, "System.Windows.Forms", "Application", "get_OpenForms", 0);
    _getText = find_method(forms, "System.Windows.Forms", "Control", "get_Text", 0);
    _getHandle = find_method(forms, "System.Windows.Forms", "NativeWindow", "get_Handle", 0);
    _getCount = find_method(mono_get_corlib(), "System.Collections", "ReadOnlyCollectionBase", "get_Count", 0);
    _window = mono_class_get_field_from_name(
        mono_class_from_name(forms, "System.Windows.Forms", "Control"), "window");

    /* get_Item has an int and a string overload, so this one is picked by its signature. */
    collection = mono_class_from_name(forms, "System.Windows.Forms", "FormCollection");
    desc = mono_method_desc_new(":get_Item(int)", 0);
    _getItem = collection ? mono_method_desc_search_in_class(desc, collection) : NULL;
    mono_method_desc_free(desc);

    _ready = _getFocus && _getParent && _postMessage && _getOpenForms && _getText
        && _getHandle && _getCount && _window && _getItem;
    return _ready;
}

/* Invokes a method (virtually when it has a target); NULL when it throws. */
static MonoObject *invoke(MonoMethod *method, MonoObject *target, void **args)
{
    MonoObject *exc = NULL;
    MonoObject *result;

    if (target != NULL)
        method = mono_object_get_virtual_method(target, method);
    result = mono_runtime_invoke(method, target, args, &exc);
    return exc ? NULL : result;
}

static intptr_t unbox_intptr(MonoObject *boxed)
{
    return boxed ? *(intptr_t *)mono_object_unbox(boxed) : 0;
}

/* The handle of the control's window, or 0 when none is created yet. Reading the NativeWindow
 * never creates one and has no cross-thread check, so it is safe from any thread. */
static intptr_t control_handle(MonoObject *control)
{
    MonoObject *window = NULL;

    mono_field_get_value(control, _window, &window);
    return window ? unbox_intptr(invoke(_getHandle, window, NULL)) : 0;
}

/* The handle of the control that has the keyboard focus, or 0. */
EXPORT void *GetFocus(void)
{
    attach();
    if (!lookup())
        return NULL;
    return (void *)unbox_intptr(invoke(_getFocus, NULL, NULL));
}

/* The handle of the window's parent, or 0 for a top-level window. */
EXPORT void *GetParent(void *hWnd)
{
    mono_bool withOwner = 0;
    void *args[2] = { &hWnd, &withOwner };

    attach();
    if (!lookup())
        return NULL;
    return (void *)unbox_intptr(invoke(_getParent, NULL, args));
}

/* The handle of the first open form whose caption is windowName (any form when it is NULL), or 0.
 * Forms have no window class on Mono, so className is not looked at. Forms whose window is not
 * created yet are skipped rather than created here, on what may be a thread-pool thread. */
EXPORT void *FindWindow(const char *className, const char *windowName)
{
    MonoObject *forms, *boxed;
    int32_t count, i;

    (void)className;
    attach();
    if (!lookup() || (forms = invoke(_getOpenForms, NULL, NULL)) == NULL)
        return NULL;
    boxed = invoke(_getCount, forms, NULL);
    count = boxed ? *(int32_t *)mono_object_unbox(boxed) : 0;
    for (i = 0; i < count; i++) {
        void *args[1] = { &i };
        MonoObject *form = invoke(_getItem, forms, args);
        MonoString *text;
        intptr_t handle;
        char *caption;
        int match;

        if (form == NULL)
            break;
        handle = control_handle(form);
        if (handle == 0)
            continue;
        if (windowName == NULL)
            return (void *)handle;
        text = (MonoString *)invoke(_getText, form, NULL);
        if (text == NULL)
            continue;
        caption = mono_string_to_utf8(text);
        match = strcmp(caption, windowName) == 0;
        mono_free(caption);
        if (match)
            return (void *)handle;
    }
    return NULL;
}

/* Queues the message to the window's own UI thread, whose WndProc receives it there, and returns
 * at once with 0 rather than waiting for the result as the Windows call does. */
EXPORT intptr_t SendMessage(void *hWnd, uint32_t msg, intptr_t wParam, intptr_t lParam)
{
    int32_t message = (int32_t)msg;
    void *args[4] = { &hWnd, &message, &wParam, &lParam };

    attach();
    if (lookup())
        invoke(_postMessage, NULL, args);
    return 0;
}
