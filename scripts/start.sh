#!/usr/bin/env bash
# Builds the site and starts MariaDB, the SQL Server stand-in and the web host (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build VelmeRia.sln -v q -nologo
[ -x scripts/db.sh ] && scripts/db.sh start
[ -x scripts/site.sh ] && scripts/site.sh start
exit 0
