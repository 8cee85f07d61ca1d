#!/usr/bin/env bash
# Inicia un programa: ./start.sh DescargaMasiva | ./start.sh Descarga_Masiva_CFDi_v4.0
set -euo pipefail
cd "$(dirname "$0")"
program=${1:-DescargaMasiva}
source ./env.sh
exe=src/$program/bin/Debug/net48/$program.exe
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
