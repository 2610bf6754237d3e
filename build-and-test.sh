#!/usr/bin/env bash
# Builds every project of All.sln and runs every test; prints one closing line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
log=$(mktemp)
status=0
dotnet build All.sln -c Release -nologo -v q || exit 1
dotnet test All.sln -c Release --no-build -nologo 2>&1 | tee "$log" || status=1
# Further test runs (the net48 WinForms tests under Mono) append to "$log" here.
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ - | bc)
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ - | bc)
echo "${passed:-0} passed, ${failed:-0} failed"
[ "${failed:-0}" = 0 ] || status=1
exit $status
