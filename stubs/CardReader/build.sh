#!/usr/bin/env bash
# Card reader stand-in: builds libcardreader.so with gcc and puts it beside every assembly that
# P/Invokes the reader DLLs (Mono's dllmap target is looked up in the calling assembly's folder):
# bin/ (fendeVel.VipManager.exe's copy of fendeVel.EVipManager.dll), bin/plugins/ (the .plg the
# host loads) and tests/bin/. Idempotent. Card file: $CARDREADER_FILE, else card.bin beside the .so.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
root="$(cd "$here/../.." && pwd)"
so="$here/bin/libcardreader.so"
mkdir -p "$here/bin"
if [ ! -f "$so" ] || [ "$here/cardreader.c" -nt "$so" ]; then
  gcc -shared -fPIC -O2 -Wall -o "$so" "$here/cardreader.c" -ldl
fi
for d in "$root/bin" "$root/bin/plugins" "$root/tests/bin"; do
  mkdir -p "$d"
  cp -p "$so" "$d/libcardreader.so"
done
