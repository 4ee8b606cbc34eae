#!/bin/bash
# Installs what is missing (Debian's packages), then builds the program, its stand-ins and tests.
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-devel"
[ -d /usr/lib/mono/gac/System.Windows.Forms ] || need="$need libmono-system-windows-forms4.0-cil"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
command -v gcc >/dev/null || need="$need gcc"
[ -d /usr/share/fonts/truetype/liberation ] || need="$need fonts-liberation"
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/BrideFen.Tests -nologo -v q -clp:ErrorsOnly
gcc -shared -fPIC -o src/bin/Debug/net48/hhctrl.ocx stubs/hhctrl/hhctrl.c
