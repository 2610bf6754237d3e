#!/usr/bin/env bash
# Builds every project of All.sln and runs every test; prints one closing line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
log=$(mktemp)
status=0
dotnet build All.sln -c Release -nologo -v q || exit 1
dotnet test All.sln -c Release --no-build -nologo 2>&1 | tee "$log" || status=1
# The net48 WinForms dialog tests run under Mono with Xvfb (xunit console runner copied beside them)
# and append their counts to "$log".
gui=$(cd tests/ConnectorGUI.Tests/bin/Release/net48 && xvfb-run -a mono xunit.console.exe ConnectorGUI.Tests.dll 2>&1 | grep -v '^SendMessage (')
echo "$gui"
read -r total errors failures skipped < <(echo "$gui" | sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p')
echo "ConnectorGUI.Tests (Mono): Passed: $(( ${total:-0} - ${failures:-0} - ${skipped:-0} )), Failed: $(( ${errors:-1} + ${failures:-0} ))" | tee -a "$log"
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ - | bc)
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | grep -oE '[0-9]+' | paste -sd+ - | bc)
echo "${passed:-0} passed, ${failed:-0} failed"
[ "${failed:-0}" = 0 ] || status=1
exit $status
