/*
 * Stand-in for Windows' Kernel32 on Linux, for the three imports of
 * AbstractNativeLibraryWrapper: LoadLibraryEx, GetProcAddress and FreeLibrary.
 * They do the real work with the machine's own loader (dlopen, dlsym, dlclose).
 * stubs/Kernel32.targets builds it as libKernel32.dll.so and libkernel32.dll.so.
 */
#include <dlfcn.h>
#include <iconv.h>
#include <stdint.h>
#include <stdlib.h>

/* The path arrives as UTF-16 (CharSet.Unicode); the flags mean nothing here. */
void *LoadLibraryEx(const uint16_t *path, void *hFile, uint32_t flags)
{
    size_t length = 0;
    while (path[length] != 0)
    {
        length++;
    }

    char *in = (char *)path;
    size_t inLeft = length * sizeof(uint16_t);
    size_t outLeft = length * 3;
    char *utf8 = malloc(outLeft + 1);
    char *out = utf8;
    iconv_t converter = iconv_open("UTF-8", __BYTE_ORDER__ == __ORDER_LITTLE_ENDIAN__ ? "UTF-16LE" : "UTF-16BE");
    void *handle = NULL;
    if (utf8 != NULL && converter != (iconv_t)-1 && iconv(converter, &in, &inLeft, &out, &outLeft) != (size_t)-1)
    {
        *out = '\0';
        handle = dlopen(utf8, RTLD_NOW);
    }

    if (converter != (iconv_t)-1)
    {
        iconv_close(converter);
    }
    free(utf8);
    return handle;
}

void *GetProcAddress(void *hModule, const char *procName)
{
    return dlsym(hModule, procName);
}

/* A Windows BOOL: nonzero on success, 0 on failure. */
int FreeLibrary(void *hModule)
{
    return dlclose(hModule) == 0;
}
