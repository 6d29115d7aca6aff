#!/usr/bin/env bash
# Builds the launcher, points the two CDN settings of the built autodescargador.exe.config at the CDN stand-in,
# and runs it with Mono on the caller's display while the stand-in serves.
set -eu
top=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$top/src/autodescargador" -c Release -o "$top/src/autodescargador/bin/start"
config="$top/src/autodescargador/bin/start/autodescargador.exe.config"
sed -i "s|https://cdn.novarealm.example/|http://127.0.0.1:${CDN_PORT:-8765}/|" "$config"
exec "$top/stubs/cdn.sh" mono "$top/src/autodescargador/bin/start/autodescargador.exe"
