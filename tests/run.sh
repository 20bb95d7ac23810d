#!/usr/bin/env bash
# Restores and builds the whole solution, then runs every test assembly under Mono inside xvfb-run.
# The last line printed is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build MitaBex.sln -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
dlls=$(ls tests/*/bin/Debug/*.Tests.dll)
for d in $dlls; do  # the SQLite provider's native part, next to each test assembly
  cp -n ~/.nuget/packages/system.data.sqlite.core/1.0.111/runtimes/linux-x64/native/netstandard2.0/SQLite.Interop.dll "$(dirname $d)/" 2>/dev/null
done
# Serial ports on ptys need stubs/PtySerial preloaded into Mono (see its ptyserial.c).
pty=$PWD/stubs/PtySerial/bin/Debug/libptyserial.so
out=$(mktemp -d)
# The tests' settings stay out of the user's: Mono keeps Registry.CurrentUser under $HOME/.mono/registry, so the tests
# run with a HOME of their own in this run's temp folder; MONO_REGISTRY_PATH moves the machine-wide store there too.
mkdir -p "$out/home"
export HOME=$out/home MONO_REGISTRY_PATH=$out/registry
status=0
for d in $dlls; do
  name=$(basename "$d" .dll)
  (cd "$(dirname "$d")" && timeout 1200 xvfb-run -a env LD_PRELOAD="$pty" mono "$runner" "$(basename "$d")" -noshadow -parallel none -xml "$out/$name.xml") || status=1
done
python3 - "$out" "$status" <<'PY'
import sys, glob, xml.etree.ElementTree as ET
passed = failed = 0
for f in glob.glob(sys.argv[1] + '/*.xml'):
    for a in ET.parse(f).getroot().iter('assembly'):
        passed += int(a.get('passed', 0)); failed += int(a.get('failed', 0)) + int(a.get('errors', 0))
if sys.argv[2] != '0' and failed == 0: failed = 1
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
