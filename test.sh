#!/usr/bin/env bash
# Instala, compila y corre las pruebas de los dos formularios contra los stand-ins, bajo Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
source ./env.sh
trap '[ -z "$sat_pid" ] || kill $sat_pid' EXIT
export WININET_COOKIE_FILE=$(mktemp)
xvfb-run -a mono --debug tests/FormTests/bin/Debug/net48/FormTests.exe "$@"
