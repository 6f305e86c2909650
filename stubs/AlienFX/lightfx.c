/* Stand-in for the AlienFX device library (LightFX.dll): one device whose lights keep the colour last set.
   Exports the functions AlienFXManagedWrapper.AlienFXWrapperMap imports, with its signatures. Result codes
   as the LightFX SDK: 0 success, 1 failure, 2 not initialised, 5 buffer too small. Colours are 0xAARRGGBB
   (AA = brightness); LFX_Light, LFX_Reset and LFX_SetLightColor set the next state, LFX_Update shows it. */
#include <string.h>

typedef struct { unsigned char red, green, blue, brightness; } LFX_COLOR;

#define NLIGHTS 2
static int initialised;
static unsigned int next[NLIGHTS], shown[NLIGHTS];
static const unsigned int location[NLIGHTS] = { 0x1, 0x4 }; /* front lower left, front lower right */
static const char *light_name[NLIGHTS] = { "Left", "Right" };

static int copy_text(const char *text, char *buf, int size)
{
    if (buf == 0 || size < (int)strlen(text) + 1) return 5;
    strcpy(buf, text);
    return 0;
}

static int bad(unsigned int dev, unsigned int light)
{
    if (!initialised) return 2;
    return dev != 0 || light >= NLIGHTS;
}

int LFX_Initialize(void) { initialised = 1; return 0; }
int LFX_Release(void) { initialised = 0; return 0; }

int LFX_Reset(void)
{
    if (!initialised) return 2;
    memset(next, 0, sizeof next);
    return 0;
}

int LFX_Update(void)
{
    if (!initialised) return 2;
    memcpy(shown, next, sizeof shown);
    return 0;
}

int LFX_UpdateDefault(void) { return LFX_Update(); }

int LFX_Light(unsigned int locationMask, unsigned int colour)
{
    if (!initialised) return 2;
    for (int i = 0; i < NLIGHTS; i++)
        if (location[i] & locationMask) next[i] = colour;
    return 0;
}

int LFX_GetNumDevices(unsigned int *count)
{
    if (!initialised) return 2;
    *count = 1;
    return 0;
}

int LFX_GetDeviceDescription(unsigned int dev, char *desc, int size, unsigned char *type)
{
    int r = bad(dev, 0);
    if (r) return r;
    *type = 2; /* desktop */
    return copy_text("AlienFX stand-in device", desc, size);
}

int LFX_GetNumLights(unsigned int dev, unsigned int *count)
{
    int r = bad(dev, 0);
    if (r) return r;
    *count = NLIGHTS;
    return 0;
}

int LFX_GetLightDescription(unsigned int dev, unsigned int light, char *desc, int size)
{
    int r = bad(dev, light);
    return r ? r : copy_text(light_name[light], desc, size);
}

int LFX_GetLightLocation(unsigned int dev, unsigned int light, unsigned int *loc)
{
    int r = bad(dev, light);
    if (!r) *loc = location[light];
    return r;
}

int LFX_GetLightColor(unsigned int dev, unsigned int light, LFX_COLOR *c)
{
    int r = bad(dev, light);
    if (r) return r;
    unsigned int v = shown[light];
    c->brightness = v >> 24; c->red = v >> 16; c->green = v >> 8; c->blue = v;
    return 0;
}

int LFX_SetLightColor(unsigned int dev, unsigned int light, const LFX_COLOR *c)
{
    int r = bad(dev, light);
    if (r) return r;
    next[light] = (unsigned int)c->brightness << 24 | (unsigned int)c->red << 16 | (unsigned int)c->green << 8 | c->blue;
    return 0;
}
