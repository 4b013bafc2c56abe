#!/usr/bin/env bash
# The start: runs the stand-in game servers on 127.0.0.1 and the game client (the example plays the Unity player),
# its server setting pointing at the stand-in. Commands come from standard input (see README).
set -u
cd "$(dirname "$0")/.."
dotnet build Mahjong.slnx -v q >&2 || exit 1
port=${GAME_PORT:-17179}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --http "$port" ${GAME_SERVER_ARGS:-} >&2 < /dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 2
dotnet example/bin/Debug/net10.0/Example.dll "http://127.0.0.1:$port/"
