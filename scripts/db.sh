#!/usr/bin/env bash
# db.sh start|stop — runs the site's database on Linux: MariaDB (datadir, socket, pid under .run/) and, in front
# of it, the stand-in for Microsoft SQL Server from stubs/sqlserver (TDS on 127.0.0.1:$TDS_PORT, default 14330).
# Installs nothing. Site connection string (any user and password is accepted):
#   Data Source=127.0.0.1,14330;Initial Catalog=velmeria;User ID=sa;Password=x
# MariaDB itself (site data in velmeria, the MySQL import part in velmeria_import): 127.0.0.1:3307 user velmeria password velmeria.
# Environment: MARIADB_PORT (default 3307), TDS_PORT (default 14330).
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/.run"
MARIADB_PORT="${MARIADB_PORT:-3307}"
TDS_PORT="${TDS_PORT:-14330}"
SOCK="$RUN/mysql.sock"
ME="$(whoami)"
STUB="$ROOT/stubs/sqlserver"
DLL="$STUB/bin/Release/net10.0/SqlServerStub.dll"
MYSQL_CS="Server=127.0.0.1;Port=$MARIADB_PORT;User ID=velmeria;Password=velmeria"
sql() { mariadb --no-defaults -S "$SOCK" -u "$ME" "$@"; }
up() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start() {
    mkdir -p "$RUN"
    local opts=(--no-defaults --datadir="$RUN/mysql" --user="$ME" --lower-case-table-names=1)
    if [ ! -d "$RUN/mysql/mysql" ]; then
        mariadb-install-db "${opts[@]}" --skip-test-db --auth-root-authentication-method=socket >"$RUN/mariadb-install.log" 2>&1
    fi
    if ! sql -e 'select 1' >/dev/null 2>&1; then
        mariadbd "${opts[@]}" --socket="$SOCK" --pid-file="$RUN/mariadb.pid" --port="$MARIADB_PORT" \
            --bind-address=127.0.0.1 --log-error="$RUN/mariadb.err" --character-set-server=utf8mb4 \
            --collation-server=utf8mb4_general_ci --skip-log-bin \
            --transaction-isolation=READ-COMMITTED --innodb-lock-wait-timeout=20 \
            --sql-mode=MSSQL,STRICT_TRANS_TABLES,NO_BACKSLASH_ESCAPES,NO_ENGINE_SUBSTITUTION >>"$RUN/mariadb.err" 2>&1 &
        local pid=$!
        until sql -e 'select 1' >/dev/null 2>&1; do
            kill -0 $pid 2>/dev/null || { tail -5 "$RUN/mariadb.err" >&2; exit 1; }; sleep 0.5
        done
    fi
    sql -e "create database if not exists velmeria; create database if not exists velmeria_import;
        create user if not exists velmeria@'127.0.0.1' identified by 'velmeria';
        grant all privileges on *.* to velmeria@'127.0.0.1';"
    # the book site's member table that the import pages read (MySQL, VelmeRia.MySQL)
    if [ "$(sql -N -e "select count(*) from information_schema.tables where table_schema='velmeria_import'")" = 0 ]; then
        sql velmeria_import <"$ROOT/VelmeRia.MySQL/sql/import.sql"
    fi
    if ! up "$TDS_PORT"; then
        dotnet build "$STUB" -c Release -v q -nologo >"$RUN/sqlserver-build.log" 2>&1 || { cat "$RUN/sqlserver-build.log"; exit 1; }
        nohup dotnet "$DLL" "$TDS_PORT" "$MYSQL_CS" >"$RUN/sqlserver.log" 2>&1 &
        echo $! >"$RUN/sqlserver.pid"
        until up "$TDS_PORT"; do
            kill -0 "$(cat "$RUN/sqlserver.pid")" 2>/dev/null || { cat "$RUN/sqlserver.log" >&2; exit 1; }; sleep 0.5
        done
    fi
    # first start: the schema (and starting rows) go in through the stand-in; always: a TDS login checks it answers
    local files=() sqldir="$ROOT/VelmeRia.DALSQLServer/sql"
    if [ -f "$sqldir/schema.sql" ] && [ "$(sql -N -e "select count(*) from information_schema.tables where table_schema='velmeria'")" = 0 ]; then
        files=("$sqldir/schema.sql"); [ -f "$sqldir/data.sql" ] && files+=("$sqldir/data.sql")
    fi
    dotnet "$DLL" load "127.0.0.1,$TDS_PORT" velmeria "${files[@]}" || { echo "stand-in not answering: see $RUN/sqlserver.log" >&2; exit 1; }
    echo "mariadb 127.0.0.1:$MARIADB_PORT, sql server stand-in 127.0.0.1:$TDS_PORT"
}

stop() {
    local f pid
    for f in "$RUN/sqlserver.pid" "$RUN/mariadb.pid"; do
        [ -f "$f" ] || continue
        pid="$(cat "$f")"; kill "$pid" 2>/dev/null || true
        for _ in $(seq 60); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
        rm -f "$f"
    done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
