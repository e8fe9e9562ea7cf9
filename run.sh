#!/usr/bin/env bash
# Builds the site and serves it on 127.0.0.1:$PORT (default 8080): Mono's FastCGI server behind nginx.
# "bash run.sh" serves until stopped; "bash run.sh test" serves in the background, runs the tests and stops.
set -eu
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=$((PORT + 1))
RUN=$(mktemp -d)
dotnet build src/PositionConversion.csproj -nologo -v q
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
    include /etc/nginx/mime.types;
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $PWD/site;
        location = /JS/jquery.js { alias /usr/share/javascript/jquery/jquery.js; }
        location = /JS/jquery.simplemodal.js { alias $PWD/stubs/jquery.simplemodal.js; }
        location ~ \.(js|css|htm)$ { }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$PWD/site" /socket=tcp:127.0.0.1:$FCGI_PORT > "$RUN/mono.log" 2>&1 &
nginx -c "$RUN/nginx.conf" -p "$RUN" &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
if [ "${1:-}" != test ]; then
    echo "Serving on http://127.0.0.1:$PORT/"
    wait
    exit
fi
for i in $(seq 60); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/Tablet/PositionConversionTablet.aspx" && break
    sleep 1
done
PORT=$PORT dotnet test tests/Tests.csproj -nologo
