#!/usr/bin/env bash
# Starts CubeTape Manager as its users run it, with the stand-in device (stubs/CubeTapeDevice)
# on the port the CommPort setting names (COM1 by default; Mono opens a relative port name in
# the current folder, so the link is made in the exe's folder).
# Usage: ./start.sh [/restricted] [/experimental]     (needs a display: DISPLAY, or xvfb-run)
set -eu
top=$(cd "$(dirname "$0")" && pwd)
out="$top/src/CubeTapeManager3/bin/Debug/net48"
device="$top/stubs/CubeTapeDevice/bin/Debug/net48/CubeTapeDevice.exe"
preload="$top/stubs/ptymodem/libptymodem.so"
port=COM1

[ -f "$preload" ] || gcc -shared -fPIC -o "$preload" "$top/stubs/ptymodem/ptymodem.c" -ldl
[ -f "$out/CubeTapeManager3.exe" ] && [ -f "$device" ] || dotnet build "$top/CubeTapeManager.sln"

cd "$out"
rm -f "$port"
socat PTY,link="$port",raw,echo=0 EXEC:"mono $device" &
socat_pid=$!
for _ in $(seq 50); do [ -e "$port" ] && break; sleep 0.1; done
trap 'kill $socat_pid 2>/dev/null; wait $socat_pid 2>/dev/null || true' EXIT

LD_PRELOAD="$preload" mono CubeTapeManager3.exe "$@"
