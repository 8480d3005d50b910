#!/usr/bin/env bash
# Builds the site and starts MariaDB with the SQL Server stand-in, the mail stand-in and the web host (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build VelmeRia.sln -v q -nologo
mkdir -p .run
SMTP_PORT="${SMTP_PORT:-2525}"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$SMTP_PORT") 2>/dev/null; then
    dotnet build stubs/smtp -c Release -v q -nologo >.run/smtp-build.log 2>&1 || { cat .run/smtp-build.log; exit 1; }
    nohup dotnet stubs/smtp/bin/Release/net10.0/SmtpSink.dll "$SMTP_PORT" .run/mail >.run/smtp.log 2>&1 &
    echo $! >.run/smtp.pid
fi
scripts/db.sh start
scripts/site.sh start
