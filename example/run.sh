#!/usr/bin/env bash
# Starts the SQL Server stand-in on a fresh data folder, then the example under Mono with an X
# display, and stops the stand-in afterwards.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build example/Example.csproj -nologo -v q
dotnet build stubs/SqlServerStandIn -nologo -v q
rm -rf example/data
dotnet stubs/SqlServerStandIn/bin/Debug/net10.0/SqlServerStandIn.dll 14330 example/data sql &
standin=$!
trap 'kill $standin' EXIT
sleep 2
cd example/bin/Debug/net48
xvfb-run -a mono Example.exe
