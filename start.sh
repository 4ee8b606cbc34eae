#!/bin/bash
# Starts BrideFen on $DISPLAY against the stand-ins: ./start.sh [--update VERSION]
# The server stand-in keeps its records in run/state.txt; WMI_BIOS_SERIAL=NAME simulates another computer.
set -e
here=$(cd "$(dirname "$0")" && pwd)
"$here/build.sh"
port=${BRIDEFEN_PORT:-18080}
mkdir -p "$here/run"
if ! (echo >/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    mono "$here/stubs/server/bin/Debug/net48/server.exe" $port "$here/run/state.txt" "$@" &
    server=$!
    trap 'kill $server' EXIT
    sleep 1
fi
exe="$here/src/bin/Debug/net48"
cp "$here/stubs/bridefen.install" "$exe/"
cd "$exe"
FONTCONFIG_FILE="$here/fonts.conf" MONO_IOMAP=all http_proxy=http://127.0.0.1:$port MONO_PATH="$here/stubs/System.Management/bin/Debug/net48" \
    PATH="$here/stubs:$PATH" mono BrideFen.exe
