#!/usr/bin/env bash
# Builds the parts in the CI build (ElsaFen.LANDENEX.CI.slnf) and runs the xunit suite under Mono.
# Ends with the line "N passed, N failed".
set -eu
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ElsaFen.LANDENEX.CI.slnf -c Debug -nologo -v:q -clp:ErrorsOnly
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mkdir -p tests/out
set +e
mono "$runner" tests/bin/Debug/net48/ElsaFen.LANDENEX.Tests.dll -noappdomain -xml tests/out/results.xml "$@" | tee tests/out/console.txt
rc=${PIPESTATUS[0]}
set -e
summary=$(grep -a -A 20 "=== TEST EXECUTION SUMMARY ===" tests/out/console.txt | grep -a -E 'Total: [0-9]+' | tail -1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
failed=$((${failed:-0} + ${errors:-0}))
echo "$(( ${total:-0} - ${failed} - ${skipped:-0} )) passed, ${failed} failed"
[ "${total:-0}" -gt 0 ] && [ "$rc" -eq 0 ]
