#!/bin/bash
# Starts the messenger: the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1,14330 with every
# part's schema and the sample profile of 018_BrameroMessengerMan/run/seed.sql, then
# Bramero.Messenger.Man.exe under Mono. It stops on Ctrl+C or SIGTERM.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Bramero.slnx -v q -nologo
mkdir -p /tmp/bramero/in /tmp/bramero/out
seed=$(mktemp --suffix=.sql)
sed "s/\$(CompName)/$(hostname)/" 018_BrameroMessengerMan/run/seed.sql > "$seed"
shopt -s nullglob
scripts=(016_*/sql/*.sql)
for f in [0-9][0-9][0-9]_*/sql/*.sql; do case $f in 016_*) ;; *) scripts+=("$f") ;; esac; done
sql_log=$(mktemp)
dotnet stubs/SqlServer/bin/Debug/SqlServer.dll 14330 :memory: "${scripts[@]}" "$seed" >"$sql_log" 2>&1 &
sql_pid=$!
trap 'kill $sql_pid 2>/dev/null; rm -f "$sql_log" "$seed"' EXIT
for i in $(seq 300); do grep -qx ready "$sql_log" && break; kill -0 $sql_pid 2>/dev/null || break; sleep 0.2; done
grep -qx ready "$sql_log" || { cat "$sql_log"; exit 1; }
cd 018_BrameroMessengerMan/bin/Debug
mono Bramero.Messenger.Man.exe "$@"
