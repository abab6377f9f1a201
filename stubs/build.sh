#!/bin/sh
# Builds the stand-ins (upsdevice, winhid, ptyshim) into stubs/bin/.
set -e
cd "$(dirname "$0")"
mkdir -p bin
CFLAGS="-O2 -Wall -Wextra"
gcc $CFLAGS -o bin/upsdevice upsdevice.c -lutil
gcc $CFLAGS -shared -fPIC -o bin/libhid.so winhid.c -lpthread
ln -sf libhid.so bin/libsetupapi.so     # one object under three names:
ln -sf libhid.so bin/libkernel32.so     # the handle table is shared
gcc $CFLAGS -shared -fPIC -o bin/libptyshim.so ptyshim.c -ldl
echo "built: $(pwd)/bin"
