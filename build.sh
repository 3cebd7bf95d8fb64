#!/usr/bin/env bash
# ./build.sh        builds every part
# ./build.sh test   builds, then runs the tests under Mono inside a virtual display
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CysaVo.sln -nologo -v q
if [ "${1:-}" = "test" ]; then
  runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
  MONO_IOMAP=all timeout 1800 xvfb-run -a mono "$runner" tests/bin/Debug/Tests.dll -parallel none -noshadow
fi
