#!/usr/bin/env bash
# Stops what scripts/start.sh started: the web host, the mail stand-in, the SQL Server stand-in and MariaDB.
cd "$(dirname "$0")/.."
scripts/site.sh stop
[ -f .run/smtp.pid ] && kill "$(cat .run/smtp.pid)" 2>/dev/null; rm -f .run/smtp.pid
scripts/db.sh stop
exit 0
