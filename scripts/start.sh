#!/usr/bin/env bash
# Starts the example with a verb: scripts/start.sh startup|license|connect|export|restore|controls|create|backup|attachments|report [arguments]
# Run scripts/test.sh (or setup.sh and a build) once before.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh
. scripts/env.sh
[ -f examples/HomeManagerExample/bin/Debug/net48/HomeManagerExample.exe ] || dotnet build TelreRo.slnx -nologo -v q
cd examples/HomeManagerExample/bin/Debug/net48
exec mono HomeManagerExample.exe "$@"
