#!/usr/bin/env bash
# Inicia un programa: ./start.sh DescargaMasiva | ./start.sh Descarga_Masiva_CFDi_v4.0
set -euo pipefail
cd "$(dirname "$0")"
program=${1:-DescargaMasiva}
./setup.sh
./build.sh
# Stand-in del SAT cuando 127.0.0.1:443 no responde.
if ! curl -s -o /dev/null https://cfdiau.sat.gob.mx/nidp/jcaptcha.jpg; then
  nohup python3 stubs/sat/sat.py >/dev/null 2>&1 &
  sleep 1
fi
export MONO_BROWSER_ENGINE=webkit
export MONO_PATH=$PWD/stubs/browser/bin/Debug/net48
export LD_LIBRARY_PATH=$PWD/stubs/wininet/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
exe=src/$program/bin/Debug/net48/$program.exe
if [ -n "${DISPLAY:-}" ]; then exec mono "$exe"; else exec xvfb-run -a mono "$exe"; fi
