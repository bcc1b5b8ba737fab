#!/bin/bash
# Starts the site: builds it when needed, creates its database from App_Data/schema.sql when
# missing, and serves it on 127.0.0.1:$PORT (default 8080) through fastcgi-mono-server4 behind nginx.
# SITE names another copy of the site folder to serve (the tests use one).
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=$(cd "${SITE:-$ROOT/site}" && pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-$((PORT + 1))}

DLL=$ROOT/site/bin/WebSite.dll
mkdir -p "$ROOT/obj"
(
    flock 9
    if [ ! -f "$DLL" ] || [ -n "$(find "$ROOT" -path "$ROOT/site" -prune -o -path '*/obj' -prune -o \( -name '*.cs' -o -name '*.csproj' \) -newer "$DLL" -print -quit)" ]; then
        dotnet build "$ROOT/WebSite.csproj" -nologo -v quiet
    fi
) 9> "$ROOT/obj/build.lock"
if [ "$SITE" != "$ROOT/site" ]; then
    mkdir -p "$SITE/bin" && cp "$ROOT"/site/bin/*.dll "$SITE/bin/"
fi

DB=$SITE$(sed -n 's/.*key="DBPath" value="\([^"]*\)".*/\1/p' "$SITE/web.Config")
if [ ! -f "$DB" ]; then
    sqlite3 "$DB" < "$SITE/App_Data/schema.sql" > /dev/null
fi

RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
user root;
pid $RUN/nginx.pid;
error_log stderr;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    client_max_body_size 20m;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    uwsgi_temp_path $RUN/uwsgi;
    scgi_temp_path $RUN/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        index index.aspx;
        location ~ ^/(bin|App_Data|App_Browsers)/|\.(config|Config|asax|ascx|cs|inc)$ {
            return 404;
        }
        location ~ \.(aspx|ashx|axd)$ {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF

# The polling file watcher restarts the application a moment after set_1 saves web.Config (Mono's
# default one at once); web.Config's RestartWaitsForRequests module holds the restart until that
# request has sent its answer.
export MONO_MANAGED_WATCHER=1
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT &
MONO=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $MONO $NGINX 2>/dev/null; wait; rm -rf "$RUN"' EXIT
trap 'exit 0' INT TERM
wait $NGINX
