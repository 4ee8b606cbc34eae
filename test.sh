#!/bin/bash
# Builds and runs the tests under Xvfb; the last line is "N passed, N failed".
cd "$(dirname "$0")"
./build.sh || exit 1
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
FONTCONFIG_FILE=$PWD/fonts.conf MONO_IOMAP=all xvfb-run -a mono "$runner" tests/BrideFen.Tests/bin/Debug/net48/BrideFen.Tests.dll -noshadow -parallel none | tee /tmp/bridefen-tests.log
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/bridefen-tests.log |
    (read total errors failed skipped && echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed") || { echo "0 passed, 1 failed"; exit 1; }
exit $rc
