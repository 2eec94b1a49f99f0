#!/usr/bin/env bash
# Serves the example site on 127.0.0.1:$PORT (default 8080): fastcgi-mono-server4 behind nginx.
# Ctrl-C (or ending this script) stops both.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi=${FCGI_PORT:-9000}
need=""
for p in mono-complete mono-fastcgi-server4 nginx-light; do
	dpkg -s $p >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi
dotnet build "$here/../Obvavex" -o "$here/bin"
dotnet build "$here/../DragonWebControls" -o "$here/bin"
mkdir -p "$here/Scripts"
cp "$here/../DragonWebControls/Scripts/Calendar.js" "$here/Scripts/"
tmp=$(mktemp -d)
sed -e "s|@PORT@|$port|" -e "s|@FCGI@|$fcgi|" -e "s|@ROOT@|$here|" -e "s|@TMP@|$tmp|g" "$here/nginx.conf" > "$tmp/nginx.conf"
fastcgi-mono-server4 /applications=/:"$here" /socket=tcp:127.0.0.1:$fcgi &
fcgi_pid=$!
nginx -e "$tmp/error.log" -p "$tmp" -c "$tmp/nginx.conf" &
nginx_pid=$!
trap 'kill $nginx_pid $fcgi_pid 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$port/Pages/Controls.aspx and http://127.0.0.1:$port/Pages/Grid.aspx"
wait
