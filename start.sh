#!/bin/bash
# Starts testService: installs the Debian packages that are missing, starts MariaDB, loads the schema,
# registers the DSN, builds, and serves http://127.0.0.1:8080/Service1.asmx until stopped.
set -e
cd "$(dirname "$0")"
missing=$(for p in mono-devel libapache2-mod-mono mariadb-server unixodbc odbc-mariadb; do
    dpkg -s $p >/dev/null 2>&1 || echo $p; done)
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
mariadb-admin ping >/dev/null 2>&1 || setsid service mariadb start
mariadb < db/schema.sql
odbcinst -i -s -l -f db/odbc.ini
dotnet build src/testService.csproj
export RUN=$(mktemp -d) MONO_PORT=9000
trap 'trap "" INT TERM; kill $(jobs -p) 2>/dev/null; wait; rm -rf "$RUN"' EXIT
trap exit INT TERM
mod-mono-server4 --address 127.0.0.1 --port $MONO_PORT --applications /:"$PWD/src" --nonstop &
# in a group of its own, since Apache signals its whole group when it stops
setsid apache2 -f "$PWD/apache.conf" -DFOREGROUND &
wait -n
