#!/usr/bin/env bash
# Builds the program and the office server stand-in, starts the stand-in on 127.0.0.1:${PORT:-9000}, then the program.
set -eu
cd "$(dirname "$0")"
dotnet build SubiektGTMobile.csproj -nologo -v q
dotnet build stubs/serwer/serwer.csproj -nologo -v q
(cd stubs/serwer/bin/Debug/net48 && exec mono serwer.exe "${PORT:-9000}") &
srv=$!
trap 'kill $srv 2>/dev/null' EXIT
cd bin/Debug/net48 && mono SubiektGTMobile.exe
