#!/usr/bin/env bash
# Stand-in for the CDN: builds cdn/cliente/NovaRealm.zip from stubs/cliente (launcher.exe made with Mono's mcs),
# serves stubs/cdn over plain HTTP on 127.0.0.1:$CDN_PORT with python3 -m http.server, runs the given command
# with CDN set to the stand-in's address, and stops the server when the command ends.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
export CDN_PORT=${CDN_PORT:-8765}
export CDN=http://127.0.0.1:$CDN_PORT/
build=$(mktemp -d)
trap 'kill $server 2>/dev/null; rm -rf "$build"' EXIT
cp -r "$here/cliente/main.ico" "$here/cliente/datos" "$build/"
mcs -nologo -out:"$build/launcher.exe" "$here/cliente/launcher.cs"
mkdir -p "$here/cdn/cliente"
rm -f "$here/cdn/cliente/NovaRealm.zip"
(cd "$build" && python3 -m zipfile -c "$here/cdn/cliente/NovaRealm.zip" launcher.exe main.ico datos/)
python3 -m http.server "$CDN_PORT" --bind 127.0.0.1 --directory "$here/cdn" >/dev/null 2>&1 &
server=$!
for _ in $(seq 50); do
  python3 -c "import urllib.request; urllib.request.urlopen('${CDN}img/logo.png')" 2>/dev/null && break
  sleep 0.2
done
"$@"
