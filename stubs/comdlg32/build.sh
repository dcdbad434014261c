#!/bin/sh
# Builds the Comdlg32.dll stand-in; $1 = output folder (the one holding Assembly-CSharp.dll).
exec gcc -shared -fPIC -O2 -Wall -o "${1:-.}/libComdlg32.so" "$(dirname "$0")/comdlg32.c"
