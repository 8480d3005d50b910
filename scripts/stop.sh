#!/usr/bin/env bash
# Stops the web host, the SQL Server stand-in and MariaDB started by scripts/start.sh.
cd "$(dirname "$0")/.."
[ -x scripts/site.sh ] && scripts/site.sh stop
[ -x scripts/db.sh ] && scripts/db.sh stop
exit 0
