#!/bin/bash
# Starts the parts as their users run them, against the shared database, which is made from
# schema.sql the first time.  ./run.sh service start | service stop | program
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
DATA="/usr/share/Management and Monitoring"   # CommonApplicationData under Mono
mkdir -p "$DATA"
[ -f "$DATA/ruter.db" ] || sqlite3 "$DATA/ruter.db" < schema.sql
case "$1 $2" in
  "service start")
    dotnet build -v q -nologo 001_LorvoRio/LorvoRio.csproj >/dev/null
    mono-service -l:/tmp/LorvoRio.lock -d:001_LorvoRio/bin/Debug/net48 LorvoRio.exe
    echo "MonitoringService started; log: $DATA/Log$(date +%Y%m%d).txt" ;;
  "service stop")
    kill "$(cat /tmp/LorvoRio.lock)" && echo "MonitoringService stopped" ;;
  "program ")
    dotnet build -v q -nologo 002_LorlaNo/LorlaNo.csproj >/dev/null
    export DISPLAY="${DISPLAY:-:99}"
    exec mono 002_LorlaNo/bin/Debug/net48/LorlaNo.exe ;;
  *) echo "usage: $0 service start|stop | program"; exit 2 ;;
esac
