#!/usr/bin/env bash
# Starts the backend stand-in (stubs/Server) on 127.0.0.1 and the Android host (stubs/AndroidHost) pointed at it.
# The app's files go to a fresh folder each start (DRAVALIO_HOME keeps them across starts). Type actions at the prompt.
set -e
cd "$(dirname "$0")"
port=${PORT:-5080}
dotnet build stubs/Server -v q --nologo >/dev/null
dotnet build stubs/AndroidHost -v q --nologo >/dev/null
dotnet stubs/Server/bin/Debug/net10.0/DravaLio.Server.dll --urls http://127.0.0.1:$port ${TOKEN_LIFETIME:+--TokenLifetimeSeconds $TOKEN_LIFETIME} >/dev/null &
server=$!
trap 'kill $server' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; do sleep 0.2; done
home=${DRAVALIO_HOME:-$(mktemp -d)}
mkdir -p "$home/Documents"
HOME=$home DRAVALIO_API_URL=http://127.0.0.1:$port DRAVALIO_LOG_URL=http://127.0.0.1:$port/logs DRAVALIO_GATEWAY_URL=http://127.0.0.1:$port/gateway \
  dotnet stubs/AndroidHost/bin/Debug/net10.0/DravaLio.AndroidHost.dll
