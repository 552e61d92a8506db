#!/bin/bash
# Builds and starts the game server stand-in on 127.0.0.1:PORT, runs the player against it, then stops the server.
# Usage: player/run.sh [PORT]  (default 8080; GAME_DATA_DIR and GAME_RUN_SECONDS pass through to the player)
cd "$(dirname "$0")/.." || exit 1
PORT=${1:-8080}
dotnet build -nologo -v q -clp:ErrorsOnly -clp:NoSummary stubs/GameServer/GameServer.csproj || exit 1
dotnet build -nologo -v q -clp:ErrorsOnly -clp:NoSummary player/Player.csproj || exit 1
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" & SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
until curl -s -o /dev/null "http://127.0.0.1:$PORT/"; do kill -0 $SERVER 2>/dev/null || exit 1; sleep 0.2; done
GAME_SERVER_URL="http://127.0.0.1:$PORT/" dotnet player/bin/Debug/net10.0/Player.dll
