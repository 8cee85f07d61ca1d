#!/usr/bin/env bash
# Inicia un programa: ./start.sh DescargaMasiva | ./start.sh Descarga_Masiva_CFDi_v4.0
set -euo pipefail
cwd=$PWD
cd "$(dirname "$0")"
program=${1:-DescargaMasiva}
source ./env.sh
exe=$PWD/src/$program/bin/Debug/net48/$program.exe
cd "$cwd"  # la ruta de descarga relativa (C:\CFDI\) queda en la carpeta de trabajo del usuario
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
