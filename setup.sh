#!/usr/bin/env bash
# Instala lo que los programas necesitan en esta máquina (idempotente, como root).
set -euo pipefail
cd "$(dirname "$0")"
need=""
for p in mono-complete xvfb xauth chromium gcc openssl ca-certificates-mono curl; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi

# Stand-in del SAT (stubs/sat): los tres hosts apuntan a esta máquina.
for h in cfdiau.sat.gob.mx portalcfdi.facturaelectronica.sat.gob.mx cfdidescargamasivasolicitud.clouda.sat.gob.mx; do
  grep -q "[[:space:]]$h\$" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done

# Una CA local y un certificado para los tres nombres; la CA entra al almacén del sistema y de Mono.
certs=/etc/ssl/sat-stub
if [ ! -f "$certs/sat.crt" ]; then
  mkdir -p "$certs"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=SAT stand-in CA" \
    -keyout "$certs/ca.key" -out "$certs/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=cfdiau.sat.gob.mx" \
    -keyout "$certs/sat.key" -out "$certs/sat.csr" 2>/dev/null
  printf 'subjectAltName=DNS:cfdiau.sat.gob.mx,DNS:portalcfdi.facturaelectronica.sat.gob.mx,DNS:cfdidescargamasivasolicitud.clouda.sat.gob.mx\nbasicConstraints=CA:FALSE\nextendedKeyUsage=serverAuth\n' > "$certs/san.ext"
  openssl x509 -req -in "$certs/sat.csr" -CA "$certs/ca.crt" -CAkey "$certs/ca.key" -CAcreateserial \
    -days 3650 -extfile "$certs/san.ext" -out "$certs/sat.crt" 2>/dev/null
fi
if ! cmp -s "$certs/ca.crt" /usr/local/share/ca-certificates/sat-stub.crt; then
  cp "$certs/ca.crt" /usr/local/share/ca-certificates/sat-stub.crt
  update-ca-certificates >/dev/null 2>&1
fi
