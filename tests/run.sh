#!/usr/bin/env bash
# Builds the game, the stand-ins and the tests, runs the tests under mono, prints "N passed, N failed".
set -eu
cd "$(dirname "$0")"
dotnet build Game.Tests.csproj -nologo -v q -o bin/out >/dev/null || { dotnet build Game.Tests.csproj -nologo -v q -o bin/out | grep -E "error" | sort -u; exit 1; }
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
set +e
mono "$runner" bin/out/Game.Tests.dll -noshadow -parallel none -xml bin/result.xml "$@"
rc=$?
set -e
python3 - bin/result.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors'))} failed")
PY
exit $rc
