#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono and Xvfb, as ../shared/BUILD.md says.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Eldano.slnx -nologo -v q
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
cd tests/bin/Debug
status=0
MONO_IOMAP=all xvfb-run -a mono "$runner" Eldano.Tests.dll -noappdomain 2>&1 | tee "$log" || status=$?
# The runner's summary, "Total: T, Errors: E, Failed: F, Skipped: S", as one closing line.
set -- $(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tr -cs '0-9' ' ')
echo "$(($1 - $2 - $3 - $4)) passed, $(($2 + $3)) failed, $4 skipped"
exit $status
