#!/usr/bin/env bash
# Compila los dos programas, las pruebas y los stand-ins (motor del WebBrowser y wininet).
set -euo pipefail
cd "$(dirname "$0")"
for p in src/DescargaMasiva src/Descarga_Masiva_CFDi_v4.0 stubs/browser tests/FormTests; do
  dotnet build -nologo -v q "$p" | { grep -E "error|rror\(s\)" | grep -v " 0 Error" || true; }
done
mkdir -p stubs/wininet/bin
gcc -shared -fPIC -O2 -Wall -o stubs/wininet/bin/libwininet.so stubs/wininet/wininet.c
