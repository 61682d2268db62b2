#!/usr/bin/env bash
# Starts the game: the game server stand-in on 127.0.0.1:$PORT (default 5005, random draws from
# $SEED), then the player, pointed at it through GAME_SERVER_URL. The player takes its commands
# from standard input (README.md); the server stops when the player ends.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-5005}
dotnet build stubs/Server/Server.csproj -v q -nologo > /dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo > /dev/null
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$PORT" "${SEED:-1}" >&2 &
trap 'kill $!' EXIT
until (echo > "/dev/tcp/127.0.0.1/$PORT") 2> /dev/null; do sleep 0.1; done
GAME_SERVER_URL="http://127.0.0.1:$PORT/" dotnet stubs/Player/bin/Debug/net10.0/Player.dll
