#!/bin/bash
# Builds every part and runs all tests under Mono (inside Xvfb, so forms can be created);
# ends with the line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
dotnet build WiFiTH.slnx -c Debug -nologo -v q -clp:ErrorsOnly || exit 1
# The runner sits beside the tests, so the programs under test find the files shipped beside them
# (Application.StartupPath is the runner's folder).
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/* tests/bin/Debug/net48/
export MONO_IOMAP=all
rm -f tests/bin/results.xml
xvfb-run -a -s "-screen 0 1280x1024x24" mono tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll -parallel none -noshadow -xml tests/bin/results.xml
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
try:
    a = ET.parse('tests/bin/results.xml').getroot().find('assembly')
    print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
except Exception:
    print("0 passed, 1 failed")
PY
exit $rc
