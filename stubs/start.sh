#!/usr/bin/env bash
# The start: builds, serves the CDN stand-in (stubs/cdn) and starts the game-server stand-in on this
# machine, then runs the Player (the Unity player's stand-in) for the number of frames given (default
# 600), printing the game's log and the CDN's requests. The settings file on the CDN points the game
# at 127.0.0.1:9101. CDN_PORT=0 skips the CDN.
set -euo pipefail
cd "$(dirname "$0")/.."
frames=${1:-600}
cdn_port=${CDN_PORT:-9100}
dotnet build Game.sln -v q -nologo >/dev/null
export UNITY_DATA_PATH=${UNITY_DATA_PATH:-$PWD/.run/data}
export UNITY_WWW_HOSTMAP="cdn.game.example=127.0.0.1:$cdn_port"
mkdir -p "$UNITY_DATA_PATH"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
if [ "$cdn_port" != 0 ]; then
  # its request log (one line per file asked for) is shown, marked [cdn]
  python3 -m http.server --bind 127.0.0.1 "$cdn_port" --directory stubs/cdn 2> >(sed -u 's/^/[cdn] /') >/dev/null & pids+=($!)
fi
if [ -f stubs/GameServer/bin/Debug/net10.0/GameServer.dll ]; then
  dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 9101 >/dev/null 2>&1 & pids+=($!)
fi
sleep 1
dotnet stubs/Player/bin/Debug/net10.0/Player.dll "$frames"
