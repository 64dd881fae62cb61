#!/bin/bash
# Builds the site, creates its SQLite database when missing and serves it on 127.0.0.1:$PORT
# (default 8080): fastcgi-mono-server4 runs the site, nginx passes every request on to it.
# Runs in the foreground; Ctrl-C ends both servers.
set -e
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=$ROOT/src
RUN=$ROOT/run
PORT=${PORT:-8080}
FCGI_PORT=$((PORT + 1))
dotnet build "$SITE/SavyMobileSS.csproj" -v q -nologo
[ -f "$SITE/App_Data/SavvyAppDb.sqlite" ] || sqlite3 "$SITE/App_Data/SavvyAppDb.sqlite" < "$SITE/App_Data/schema.sql"
mkdir -p "$RUN"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT &
echo $! > "$RUN/fcgi.pid"
trap 'kill $(cat "$RUN/fcgi.pid") $(cat "$RUN/nginx.pid" 2>/dev/null) 2>/dev/null' EXIT INT TERM
nginx -p "$RUN" -c "$RUN/nginx.conf" &
echo "Serving http://127.0.0.1:$PORT/ (Ctrl-C to stop)"
wait
