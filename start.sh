#!/bin/bash
# Installs what is missing, starts MariaDB, loads the schema, builds and serves the site
# at http://127.0.0.1:8080/addPermissionGroup.aspx?page=add. "./start.sh stop" stops the site.
cd "$(dirname "$0")"
pkill -f "/applications=/:$PWD/src"
nginx -p "$PWD/" -c nginx.conf -s stop 2>/dev/null
[ "$1" = stop ] && exit 0
set -e
PACKAGES="mono-fastcgi-server4 nginx-light mariadb-server curl libmono-system-web4.0-cil libmono-system-data4.0-cil libmono-system-transactions4.0-cil libmono-system-numerics4.0-cil"
dpkg -s $PACKAGES >/dev/null 2>&1 || { apt-get update; DEBIAN_FRONTEND=noninteractive apt-get install -y $PACKAGES; }
service mariadb start
mariadb < db/schema.sql
dotnet build src/Security.csproj -nologo -v q
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9091 > /tmp/security-mono.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf
for i in $(seq 60); do curl -sfo /dev/null http://127.0.0.1:8080/addPermissionGroup.aspx && break; sleep 1; done
