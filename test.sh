#!/usr/bin/env bash
# Builds the whole solution and runs every test project (net48 ones under Mono).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build Minolin.sln -v q -clp:ErrorsOnly -nologo
log=$(mktemp)
status=0
dotnet test Minolin.sln --no-build -v q -nologo 2>&1 | tee "$log" || status=$?
passed=$(grep -o 'Passed: *[0-9]*' "$log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -o 'Failed: *[0-9]*' "$log" | awk '{s+=$2} END {print s+0}')
echo "Tests: $passed passed, $failed failed"
rm -f "$log"
exit $status
