#!/usr/bin/env bash
# The start: the replacement server on 127.0.0.1, the settings pointing at it, stubs/osk on PATH, then the host.
# Usage: bash examples/start.sh [seconds of game time to run; default until Application.Quit]
set -e
cd "$(dirname "$0")/.."
dotnet build CKGY.slnx -v q -nologo
dotnet stubs/Server/bin/Debug/net10.0/CKGY.Server.dll --port 5080 --socket-port 5081 &
server=$!
trap 'kill $server' EXIT
sleep 2
export CKGY_URL_ROOT=http://127.0.0.1:5080 CKGY_SOCKET=127.0.0.1:5081 PATH="$PWD/stubs/osk:$PATH"
dotnet examples/Host/bin/Debug/net10.0/Host.dll "$@"
