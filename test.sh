#!/bin/bash
# Builds the whole solution (the stand-ins in stubs/ with it) and runs every test under Mono
# (WinForms under Xvfb). Each test assembly that needs the database starts its own SQL Server
# stand-in with every part's sql/*.sql (tests/Shared/SqlStandIn.cs).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Bramero.slnx -v q -nologo
log=$(mktemp)
trap 'rm -f "$log"' EXIT
status=0
xvfb-run -a dotnet test Bramero.slnx --no-build -nologo 2>&1 | tee "$log" || status=$?
# one closing line for all test assemblies
grep -oE 'Failed: +[0-9]+, Passed: +[0-9]+' "$log" | awk '{f+=$2; p+=$4} END {print p " passed, " f " failed"}'
exit $status
