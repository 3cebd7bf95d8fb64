#!/usr/bin/env bash
# ./build.sh        builds every part
# ./build.sh test   builds, then runs the tests under Mono inside a virtual display
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CysaVo.sln -nologo -v q
if [ "${1:-}" = "test" ]; then
  runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
  out=$(mktemp)
  rc=0
  LANG=pt_BR.UTF-8 MONO_IOMAP=all timeout 1800 xvfb-run -a mono "$runner" tests/bin/Debug/Tests.dll -parallel none -noshadow | tee "$out" || rc=$?
  # The runner's summary as one plain line: passed, failed, skipped.
  sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" |
    awk '{print "xunit: " ($1-$2-$3-$4) " passed, " ($2+$3) " failed, " $4 " skipped"}'
  rm -f "$out"
  exit $rc
fi
