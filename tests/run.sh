#!/usr/bin/env bash
# Builds the program, the server stand-in and the tests, then runs the tests under mono on an Xvfb display.
set -eu
cd "$(dirname "$0")/.."
dotnet build tests/SubiektGTMobile.Tests.csproj -nologo -v q
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe | head -n 1)
cd tests/bin/Debug/net48
timeout 1200 xvfb-run -a -s "-screen 0 640x480x24" mono "$runner" SubiektGTMobile.Tests.dll "$@"
