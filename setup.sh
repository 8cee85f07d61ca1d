#!/usr/bin/env bash
# Instala lo que los programas necesitan en esta máquina (idempotente, como root).
set -euo pipefail
cd "$(dirname "$0")"
need=""
for p in mono-complete xvfb xauth chromium gcc openssl ca-certificates-mono; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
