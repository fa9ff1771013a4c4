#!/bin/bash
# Builds the whole solution (the stand-ins in stubs/ with it) and runs every test under Mono
# (WinForms under Xvfb). Each test assembly that needs the database starts its own SQL Server
# stand-in with every part's sql/*.sql (tests/Shared/SqlStandIn.cs).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Bramero.slnx -v q -nologo
xvfb-run -a dotnet test Bramero.slnx --no-build -nologo
