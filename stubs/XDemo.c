/* A plain stand-in for the native XDemo engine, a renderer that is not rebuilt here, and for the
   C runtime's new and delete. It draws nothing: it keeps the options and the loaded name, and
   XDemoRun prints them on one line and returns. memmove resolves to the C library through it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int width, height, antialias, bilinearFilter, fullscreen; } XOptions;
/* DemoLauncher declares XDemo with this struct's size, 280 bytes. */
typedef struct { XOptions options; char name[260]; } XDemo;

XDemo *XDemoCreate(XDemo *self, void *hInstance, int nCmdShow, void *hWnd)
{
    memset(self, 0, sizeof *self);
    return self;
}

XOptions *XDemoGetOptions(XDemo *self) { return &self->options; }

void XDemoLoad(XDemo *self, const char *name) { strncpy(self->name, name, sizeof self->name - 1); }

void XDemoRun(XDemo *self)
{
    XOptions *o = &self->options;
    printf("XDemo: running %s at %dx%d, antialias %d, bilinear filtering %d, fullscreen %d\n",
           self->name, o->width, o->height, o->antialias, o->bilinearFilter, o->fullscreen);
    fflush(stdout);
}

void XDemoDestroy(XDemo *self) { }

void *new(unsigned int size) { return malloc(size); }

void delete(void *p) { free(p); }
