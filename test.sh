#!/usr/bin/env bash
# Builds the whole solution and runs every test project (net48 ones under Mono).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
dotnet build Minolin.sln -v q -clp:ErrorsOnly -nologo
passed=0 failed=0 status=0
log=$(mktemp)
for project in $(dotnet sln Minolin.sln list | grep '^tests/.*Tests\.csproj$'); do
  # Mono's test host now and then crashes on its own (no test failed): run that project again, at most twice.
  for attempt in 1 2 3; do
    rc=0
    dotnet test "$project" --no-build -v q -nologo --logger "console;verbosity=minimal" > "$log" 2>&1 || rc=$?
    if [ $rc -ne 0 ] && grep -q "Test host process crashed" "$log" && ! grep -q "Failed!" "$log" && [ $attempt -lt 3 ]; then
      echo "$project: test host crashed, running it again"
      continue
    fi
    break
  done
  grep -E -A2 "Passed!|Failed!|^  Failed |error|Error Message|at .* in .*:line" "$log" || cat "$log"
  [ $rc -eq 0 ] || status=$rc
  passed=$((passed + $(grep -o 'Passed: *[0-9]*' "$log" | awk '{s+=$2} END {print s+0}')))
  failed=$((failed + $(grep -o 'Failed: *[0-9]*' "$log" | awk '{s+=$2} END {print s+0}')))
done
rm -f "$log"
echo "Tests: $passed passed, $failed failed"
exit $status
