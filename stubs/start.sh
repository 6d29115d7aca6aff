#!/usr/bin/env bash
# Builds the launcher, points the two CDN settings of the built autodescargador.exe.config at the CDN stand-in,
# and runs it with Mono on the caller's display while the stand-in serves.
set -eu
top=$(cd "$(dirname "$0")/.." && pwd)
out="$top/src/autodescargador/bin/start"
dotnet build "$top/src/autodescargador" -c Release -o "$out"
sed -i "s|https://cdn.novarealm.example/|http://127.0.0.1:${CDN_PORT:-8765}/|" "$out/autodescargador.exe.config"
exec "$top/stubs/cdn.sh" mono "$out/autodescargador.exe"
