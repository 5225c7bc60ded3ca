#!/usr/bin/env bash
# The test command: builds and starts the site on port 8081 with MariaDB and the mail stand-in
# (scripts/start.sh), runs the xunit tests under Mono, and ends with 'N passed, N failed'.
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/start.sh 8081
export QUADAVIO_SITE=http://127.0.0.1:8081/ QUADAVIO_MAIL_DIR=$PWD/.run/mail
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/QuadaVio.Tests/bin/Debug/net48/QuadaVio.Tests.dll -noshadow | tee .run/tests.log || true
set -- $(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' .run/tests.log | tail -1 | grep -o '[0-9]\+') 0 1 0 0
failed=$(($2 + $3))
echo "$(($1 - $3 - $4)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$1" -gt 0 ]
