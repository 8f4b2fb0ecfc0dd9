#!/usr/bin/env bash
# Builds the library, the stand-ins and the tests, and runs the tests under Mono with an X display
# (the tests start the SQL Server stand-in themselves). Installs Mono and Xvfb when they are absent.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth >/dev/null
fi
dotnet build tests/Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cd tests/bin/Debug/net48
set +e
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Tests.dll | tee xunit.log
status=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/echo "tests: $((\1-\2-\3)) passed, $((\2+\3)) failed"/p' xunit.log | bash
exit "$status"
