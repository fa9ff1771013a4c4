#!/bin/bash
# Builds the whole solution (the stand-ins in stubs/ with it) and runs every test under Mono
# (WinForms under Xvfb). Each test assembly that needs the database starts its own SQL Server
# stand-in with every part's sql/*.sql (tests/Shared/SqlStandIn.cs).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Bramero.slnx -v q -nologo
log=$(mktemp)
status=0
# WinForms needs a display: a private Xvfb on a free number, no cookie. Started with SIGUSR1
# ignored, the server sends that signal to this script once it takes connections (as xvfb-run
# waits for it); the first start after an install can take long. Its log is shown if it does not
# come up, and the next number is tried
n=99
xvfb=
ready=
trap 'ready=1' USR1
trap 'kill $xvfb 2>/dev/null; rm -f "$log" "$log.x"' EXIT
for try in 1 2 3 4 5; do
    while [ -e /tmp/.X$n-lock ] || [ -e /tmp/.X11-unix/X$n ]; do n=$((n + 1)); done
    (trap '' USR1; exec Xvfb :$n -screen 0 1280x1024x24 -nolisten tcp) >"$log.x" 2>&1 &
    xvfb=$!
    for i in $(seq 1200); do [ -n "$ready" ] || ! kill -0 $xvfb 2>/dev/null && break; sleep 0.1; done
    [ -n "$ready" ] && kill -0 $xvfb 2>/dev/null && break
    echo "Xvfb :$n did not start:"; cat "$log.x"; kill $xvfb 2>/dev/null || true; ready=; n=$((n + 1))
done
[ -n "$ready" ] || exit 1
export DISPLAY=:$n
unset XAUTHORITY
dotnet test Bramero.slnx --no-build -nologo 2>&1 | tee "$log" || status=$?
# one closing line for all test assemblies
grep -oE 'Failed: +[0-9]+, Passed: +[0-9]+' "$log" | awk '{f+=$2; p+=$4} END {print p " passed, " f " failed"}'
exit $status
