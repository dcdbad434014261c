/*
 * Stand-in for Windows' Comdlg32.dll (GetOpenFileName / GetSaveFileName) as called by src/LocalDialog.cs.
 * Built as libComdlg32.so next to Assembly-CSharp.dll: Mono, for DllImport("Comdlg32.dll"), also probes
 * lib<name>.so in the calling assembly's folder, so no dllmap is needed. CharSet.Auto is UTF-8 there,
 * so the strings of OpenFileName are char*. The path comes from the terminal when stdin is one (prompt
 * on stderr), else from PROGRAM_FILE_DIALOG; no path answers 0 (the dialog was cancelled).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

typedef struct { /* OPENFILENAME up to lpstrTitle */
    int lStructSize; void *hwndOwner, *hInstance; char *lpstrFilter, *lpstrCustomFilter;
    int nMaxCustFilter, nFilterIndex; char *lpstrFile; int nMaxFile; char *lpstrFileTitle;
    int nMaxFileTitle; char *lpstrInitialDir, *lpstrTitle;
} OFN;

static int ask(OFN *o)
{
    char *line = NULL, *p = getenv("PROGRAM_FILE_DIALOG");
    size_t n = 0;
    if (isatty(0)) { /* Mono's console turns echo off: on while the line is typed */
        struct termios t, saved;
        tcgetattr(0, &saved); t = saved; t.c_lflag |= ECHO | ICANON; tcsetattr(0, TCSANOW, &t);
        fprintf(stderr, "%s: ", o->lpstrTitle ? o->lpstrTitle : "file");
        p = getline(&line, &n, stdin) > 0 ? line : NULL;
        tcsetattr(0, TCSANOW, &saved);
        if (p) p[strcspn(p, "\r\n")] = 0;
    }
    int ok = p && *p && strlen(p) < (size_t)o->nMaxFile;
    if (ok) strcpy(o->lpstrFile, p);
    free(line);
    return ok;
}

int GetOpenFileName(OFN *o) { return ask(o); }
int GetSaveFileName(OFN *o) { return ask(o); }
