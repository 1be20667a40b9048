/* Stand-in for the Windows font loader in gdi32.dll, for the two calls FDFontDiagnose makes when
   Check Font Activation is on. Not gdi32: it loads font files with fontconfig, for this process
   only. FontDoctor.exe.config (src/App.config) maps gdi32.dll to this library on every OS but
   Windows; the build compiles it beside FontDoctor.exe. */
#include <fontconfig/fontconfig.h>
#include <fontconfig/fcfreetype.h>

/* Loads the font file for this process and returns the number of fonts it holds, 0 when it
   can't be loaded. Fonts fontconfig loads for an application are that process's own, as with
   FR_PRIVATE, the only flag the program passes. */
int AddFontResourceEx(const char *fileName, unsigned int flags, void *reserved)
{
    int count = 0;
    FcPattern *pattern = FcFreeTypeQuery((const FcChar8 *)fileName, 0, NULL, &count);
    if (pattern == NULL)
        return 0;
    FcPatternDestroy(pattern);
    if (!FcConfigAppFontAddFile(NULL, (const FcChar8 *)fileName))
        return 0;
    return count;
}

/* Drops the fonts this process loaded and returns nonzero. */
int RemoveFontResourceEx(const char *fileName, unsigned int flags, void *reserved)
{
    FcConfigAppFontClear(NULL);
    return 1;
}
