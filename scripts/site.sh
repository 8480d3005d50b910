#!/usr/bin/env bash
# Web host of the site: nginx (static files) in front of fastcgi-mono-server4 (ASP.NET under Mono),
# both as the current user, with config, pid, temp and log files under .run/ (see README).
#   scripts/site.sh start|stop|status
# Environment: SITE_PORT (nginx, default 8080), SITE_FCGI_PORT (fastcgi, default 9180),
#   SITE_ROOT (default VelmeRia.Web/src, whose bin/ holds the built assemblies), SITE_RUN (default .run),
#   SITE_PICSERVER (default stubs/picserver), SITE_PAY (default stubs/pay).
# /picserver is mounted as a second application when stubs/picserver exists, /pay (payment stand-in) likewise.
set -uo pipefail
cd "$(dirname "$0")/.."
TOP=$(pwd)
PORT=${SITE_PORT:-8080}
FCGI_PORT=${SITE_FCGI_PORT:-9180}
ROOT=$(cd "${SITE_ROOT:-$TOP/VelmeRia.Web/src}" && pwd)
RUN=${SITE_RUN:-$TOP/.run}
NGX=$RUN/nginx
PIC=${SITE_PICSERVER:-$TOP/stubs/picserver}
PAY=${SITE_PAY:-$TOP/stubs/pay}

running() { [ -f "$1" ] && kill -0 "$(cat "$1")" 2>/dev/null; }
listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

start() {
    mkdir -p "$NGX/temp" "$NGX/logs" "$RUN/mono"
    if ! running "$RUN/fastcgi.pid"; then
        listening "$FCGI_PORT" && { echo "port $FCGI_PORT in use (set SITE_FCGI_PORT)" >&2; return 1; }
        APPS="/:$ROOT"
        [ -d "$PIC" ] && APPS="$APPS,/picserver:$PIC"
        [ -d "$PAY" ] && APPS="$APPS,/pay:$PAY"
        # MONO_IOMAP=all: the code writes paths with "\" and links pages in other letter cases (/User/...);
        # without it Mono 6.8 finds neither (File.* on "a\b", /SUB/page.aspx answer 404/not found).
        # HOME, TMPDIR: Mono's registry/config and its ASP.NET compile cache (<TMPDIR>/<user>-temp-aspnet-0).
        HOME=$RUN/mono XDG_CONFIG_HOME=$RUN/mono TMPDIR=$RUN/mono MONO_IOMAP=all \
            MONO_SHARED_DIR=$RUN/mono LANG=${LANG:-C.UTF-8} \
            nohup fastcgi-mono-server4 /applications="$APPS" /socket=tcp:127.0.0.1:$FCGI_PORT \
            /printlog=True /loglevels=Error >"$RUN/fastcgi.log" 2>&1 &
        echo $! >"$RUN/fastcgi.pid"
    fi
    # as root the workers would drop to nobody: keep them the current user (temp paths, uploads)
    USERLINE=""; [ "$(id -u)" = 0 ] && USERLINE="user $(id -un) $(id -gn);"
    cat >"$NGX/nginx.conf" <<EOF
$USERLINE
worker_processes 1;
pid $NGX/nginx.pid;
error_log $NGX/logs/error.log;
daemon on;
events { worker_connections 256; }
http {
    include /etc/nginx/mime.types;
    default_type application/octet-stream;
    access_log $NGX/logs/access.log;
    client_body_temp_path $NGX/temp/body;
    proxy_temp_path $NGX/temp/proxy;
    fastcgi_temp_path $NGX/temp/fastcgi;
    uwsgi_temp_path $NGX/temp/uwsgi;
    scgi_temp_path $NGX/temp/scgi;
    client_max_body_size 20m;
    charset utf-8;
    server {
        listen 127.0.0.1:$PORT;
        server_name localhost;
        absolute_redirect off;
        root $ROOT;
        index default.aspx index.aspx index.html;
        location ~ ^/(bin|obj|App_Data|config|passport/config)/ { deny all; }
        location ~* \.(config|cs|csproj|dll|pdb)$ { deny all; }
        location ^~ /picserver/ {
            root $(dirname "$PIC");
            location ~* (/bin/|\.(config|cs|dll|pdb)$) { deny all; }
            location ~* (\.(aspx|ashx|axd|asmx)$|/[^./]*$) { include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; fastcgi_pass 127.0.0.1:$FCGI_PORT; }
        }
        location ^~ /pay/ {
            root $(dirname "$PAY");
            location ~* (/bin/|\.(config|cs|dll|pdb)$) { deny all; }
            location ~* (\.(aspx|ashx|axd|asmx)$|/[^./]*$) { include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; fastcgi_pass 127.0.0.1:$FCGI_PORT; }
        }
        # a static file not found as written goes to ASP.NET, which looks it up case-insensitively (CaseInsensitivePath)
        location / { try_files \$uri \$uri/ @aspnet; }
        location @aspnet { include /etc/nginx/fastcgi_params; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param PATH_INFO ""; fastcgi_param SERVER_NAME \$host; fastcgi_pass 127.0.0.1:$FCGI_PORT; }
        location ~* (\.(aspx|ashx|axd|asmx)$|/[^./]*$) {
            if (-d \$request_filename) { rewrite ^(.*[^/])$ \$1/ permanent; }
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_param SERVER_NAME \$host;
            fastcgi_index default.aspx;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
EOF
    if running "$NGX/nginx.pid"; then
        nginx -p "$NGX" -c "$NGX/nginx.conf" -s reload 2>/dev/null
    else
        nginx -p "$NGX" -c "$NGX/nginx.conf" || { echo "nginx failed, see $NGX/logs/error.log" >&2; return 1; }
    fi
    # wait for the fastcgi port; the first .aspx request then compiles for some seconds
    for _ in $(seq 1 60); do
        running "$RUN/fastcgi.pid" || { echo "fastcgi-mono-server4 died, see $RUN/fastcgi.log" >&2; return 1; }
        listening "$FCGI_PORT" && break
        sleep 0.5
    done
    echo "site: http://127.0.0.1:$PORT/ (root $ROOT)"
}

stop() {
    if running "$NGX/nginx.pid"; then nginx -p "$NGX" -c "$NGX/nginx.conf" -s quit 2>/dev/null; fi
    if running "$RUN/fastcgi.pid"; then
        kill "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
        for _ in $(seq 1 20); do running "$RUN/fastcgi.pid" || break; sleep 0.25; done
        running "$RUN/fastcgi.pid" && kill -9 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null
    fi
    rm -f "$RUN/fastcgi.pid"
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    status) running "$RUN/fastcgi.pid" && running "$NGX/nginx.pid" && echo running || { echo stopped; exit 1; } ;;
    *) echo "usage: $0 start|stop|status" >&2; exit 2 ;;
esac
