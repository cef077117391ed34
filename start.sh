#!/usr/bin/env bash
# Starts VeldaRia here: builds if needed, starts the club service replacement on 127.0.0.1, points the
# app's WebService at it (VELDARIA_WEBSERVICE_URL) and starts the Android host stand-in, which reads
# commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
PORT="${CLUB_PORT:-8731}"
for project in src/VeldaRia.csproj stubs/ClubService/ClubService.csproj; do dotnet build "$project" -nologo -v q -clp:NoSummary >&2; done
mono stubs/ClubService/bin/Debug/net48/ClubService.exe "$PORT" "${CLUB_APK_FOLDER:-$PWD/stubs/ClubService/apk}" >&2 &
trap 'kill $! 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do sleep 0.2; done
export VELDARIA_WEBSERVICE_URL="http://127.0.0.1:$PORT/WebService.asmx"
APP=$(ls -d src/bin/Debug/net48/linux-*/ | head -n 1)
mono "$APP/Mono.Android.exe" "$APP/VeldaRia.dll"
