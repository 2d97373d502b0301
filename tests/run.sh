#!/usr/bin/env bash
# Builds the game, the stand-ins and the tests, runs the tests under mono, prints "N passed, N failed".
# The game's socket threads are foreground threads (as in the game): the run ends once the results are written.
set -eu
cd "$(dirname "$0")"
dotnet build Game.Tests.csproj -nologo -v q -o bin/out >/dev/null || { dotnet build Game.Tests.csproj -nologo -v q -o bin/out | grep -E "error" | sort -u; exit 1; }
# The runner, set like Unity's runtime: an exception left unhandled on a worker thread is logged, not fatal.
mkdir -p bin/runner && cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* bin/runner/
sed -i 's|<runtime>|<runtime><legacyUnhandledExceptionPolicy enabled="1" />|' bin/runner/xunit.console.exe.config
runner=bin/runner/xunit.console.exe
rm -f bin/result.xml
mono "$runner" bin/out/Game.Tests.dll -noshadow -parallel none -appdomains denied -xml bin/result.xml "$@" &
pid=$!
for i in $(seq 1800); do
  kill -0 $pid 2>/dev/null || break
  [ -s bin/result.xml ] && { sleep 5; kill -9 $pid 2>/dev/null || true; break; }
  sleep 1
done
kill -9 $pid 2>/dev/null || true
wait $pid 2>/dev/null || true
python3 - bin/result.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
failed = int(a.get('failed')) + int(a.get('errors'))
print(f"{a.get('passed')} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
