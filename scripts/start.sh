#!/usr/bin/env bash
# Builds the site and starts MariaDB with the SQL Server stand-in, the mail stand-in and the web host (see README).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build VelmeRia.sln -v q -nologo
mkdir -p .run
# the stand-ins of outside servers: mail (messages in .run/mail), MSN and GTalk (contacts in .run/*-contacts.txt)
stub() { # folder dll port args...
    local dir=$1 dll=$2 port=$3; shift 3
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && return 0
    dotnet build "stubs/$dir" -c Release -v q -nologo >".run/$dir-build.log" 2>&1 || { cat ".run/$dir-build.log"; exit 1; }
    nohup dotnet "stubs/$dir/bin/Release/net10.0/$dll" "$port" "$@" >".run/$dir.log" 2>&1 &
    echo $! >".run/$dir.pid"
}
stub smtp SmtpSink.dll "${SMTP_PORT:-2525}" .run/mail
stub msn MsnStub.dll 1863 .run/msn-contacts.txt
stub gtalk GtalkStub.dll 5222 .run/gtalk-contacts.txt
scripts/db.sh start
scripts/site.sh start
