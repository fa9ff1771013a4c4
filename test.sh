#!/bin/bash
# Builds the whole solution and runs every test under Mono (WinForms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Bramero.slnx -v q -nologo
xvfb-run -a dotnet test Bramero.slnx --no-build -nologo
