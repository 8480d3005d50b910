#!/usr/bin/env bash
# Stops what scripts/start.sh started: the web host, the mail, MSN and GTalk stand-ins, the SQL Server stand-in and MariaDB.
cd "$(dirname "$0")/.."
scripts/site.sh stop
for f in smtp msn gtalk; do [ -f .run/$f.pid ] && kill "$(cat .run/$f.pid)" 2>/dev/null; rm -f .run/$f.pid; done
scripts/db.sh stop
exit 0
