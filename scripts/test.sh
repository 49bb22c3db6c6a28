#!/usr/bin/env bash
# Installs and starts what is missing (setup.sh), builds the solution and runs the xunit tests under
# Mono. Ends on a line "N passed, N failed"; exits non-zero when a test fails.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
. scripts/env.sh
dotnet build TelreRo.slnx -nologo -v q
rm -rf /HOMEMANAGER/TESTS
cd tests/TelreRo.HomeManager.Tests/bin/Debug/net48
set +e
timeout 2400 mono xunit.console.exe TelreRo.HomeManager.Tests.dll -parallel none -noshadow -verbose | tee /tmp/telrero-tests.log
set -e
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" /tmp/telrero-tests.log | tail -1)
total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$failed" = 0 ] && [ "$errors" = 0 ]
