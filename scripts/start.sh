#!/usr/bin/env bash
# Builds the site and starts what it runs on: MariaDB with the RalvorioDB schema, the mail
# stand-in (messages in .run/mail), fastcgi-mono-server4 and nginx. Usage: scripts/start.sh [port]   (default 8080)
set -euo pipefail
cd "$(dirname "$0")/.."
top=$(pwd)
port=${1:-8080}
run=$top/.run
mkdir -p "$run"

need=()
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server ca-certificates-mono openssl curl procps; do
    dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
command -v npm >/dev/null || need+=(nodejs npm)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi

dotnet build QuadaVio.sln -nologo -v q -clp:ErrorsOnly

# MariaDB, its account, and the schema when the database is missing.
if ! mariadb-admin ping >/dev/null 2>&1; then
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mariadbd-safe >"$run/mariadb.log" 2>&1 &)
    for i in $(seq 60); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 1; done
fi
for host in 127.0.0.1 localhost; do
    mariadb -e "CREATE USER IF NOT EXISTS 'quadavio'@'$host' IDENTIFIED BY 'quadavio'; GRANT ALL ON RalvorioDB.* TO 'quadavio'@'$host';"
done
mariadb -e "USE RalvorioDB" 2>/dev/null || mariadb < QuadaVioDAL/src/RalvorioDB.sql

# The mail stand-in on 127.0.0.1:587, with a self-signed certificate for localhost that the
# machine (and, through Debian's mono-keystore hook, Mono) trusts.
cert=/usr/local/share/ca-certificates/quadavio-mail.crt
key=/etc/ssl/private/quadavio-mail.key
if [ ! -f "$cert" ] || [ ! -f "$key" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
        -addext subjectAltName=DNS:localhost -keyout "$key" -out "$cert" 2>/dev/null
    update-ca-certificates >/dev/null 2>&1
fi
[ -d stubs/mail/node_modules ] || (cd stubs/mail && npm ci --silent --no-audit --no-fund)
pkill -f stubs/mail/server.js && sleep 1 || true
(MAIL_KEY=$key MAIL_CERT=$cert MAIL_DIR=$run/mail nohup node stubs/mail/server.js >"$run/mail.log" 2>&1 &)

# The site: fastcgi-mono-server4 on a Unix socket, behind nginx.
sock=$run/fastcgi-$port.sock
pkill -f "fastcgi-$port.sock" || true
rm -f "$sock"
(nohup fastcgi-mono-server4 /applications=/:"$top/QuadaVio/src/" /socket=unix:"$sock" >"$run/fastcgi-$port.log" 2>&1 &)
for i in $(seq 60); do [ -S "$sock" ] && break; sleep 0.5; done
chmod 666 "$sock"
prefix=$run/nginx-$port
mkdir -p "$prefix/tmp"
sed "s|@PORT@|$port|; s|@FASTCGI_SOCKET@|$sock|" QuadaVio/nginx.conf >"$prefix/nginx.conf"
pkill -f "nginx -p .*/nginx-$port/" && sleep 1 || true
nginx -p "$prefix/" -c nginx.conf

for i in $(seq 120); do
    curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/PortalHome.aspx" | grep -q 200 && break
    sleep 1
done
echo "The site: http://127.0.0.1:$port/PortalHome.aspx"
