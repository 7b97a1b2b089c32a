#!/bin/sh
# Builds the native stand-ins for User32.dll, Kernel32.dll and Gdi32.dll used under Mono
# (not on Windows). Usage: sh build.sh <outdir>; run from src/EasyTimePlanner or anywhere.
# The Mono embedding functions that user32.c calls stay undefined here: /usr/bin/mono exports them.
set -e
out="${1:?usage: build.sh <outdir>}"
src="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libUser32.so" "$src/user32.c" -lX11 -lpthread
gcc -shared -fPIC -O2 -Wall -o "$out/libKernel32.so" "$src/kernel32.c" -lpthread
gcc -shared -fPIC -O2 -Wall -o "$out/libGdi32.so" "$src/gdi32.c"
