#!/bin/bash
# bash run.sh start: serves the site on http://127.0.0.1:8080 until stopped (Ctrl-C)
# bash run.sh test:  builds, starts everything, runs the tests, stops what it started
set -e
cd "$(dirname "$0")"
RUN=/tmp/vigilance
mkdir -p $RUN
dotnet build src/Vigilance.Web.csproj -v q -nologo
dotnet build stubs/TokenServer/TokenServer.csproj -v q -nologo

pg_ctlcluster 15 main status >/dev/null || { pg_ctlcluster 15 main start; STOP_PG=1; }
PSQL="runuser -u postgres -- psql -q"
$PSQL -tc "SELECT 1 FROM pg_roles WHERE rolname = 'vigilance'" | grep -q 1 ||
  $PSQL -c "CREATE ROLE vigilance LOGIN PASSWORD 'vigilance'"
$PSQL -tc "SELECT 1 FROM pg_database WHERE datname = 'vigilance'" | grep -q 1 ||
  runuser -u postgres -- createdb -O vigilance vigilance
PGPASSWORD=vigilance psql -q -h 127.0.0.1 -U vigilance vigilance -f src/App_Data/Vigilance.sql

cat > $RUN/nginx.conf <<EOF
daemon off; pid $RUN/nginx.pid; error_log $RUN/nginx.log;
events {}
http { access_log off; server { listen 127.0.0.1:8080; root $PWD/src; location / {
  include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
  fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:9000; } } }
EOF
mono stubs/TokenServer/bin/TokenServer.exe http://127.0.0.1:8081/ stubs/TokenServer/users.txt > $RUN/tokenserver.log 2>&1 &
PIDS=$!
fastcgi-mono-server4 /applications=/:$PWD/src /socket=tcp:127.0.0.1:9000 > $RUN/fastcgi.log 2>&1 &
PIDS="$PIDS $!"
nginx -c $RUN/nginx.conf -p $RUN &
PIDS="$PIDS $!"
stop() { kill $PIDS 2>/dev/null; wait $PIDS 2>/dev/null; [ -z "$STOP_PG" ] || pg_ctlcluster 15 main stop; }
trap stop EXIT
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/Login/Login && break; sleep 1; done

if [ "$1" = test ]; then
  TOKEN_SERVER_LOG=$RUN/tokenserver.log dotnet test tests/Vigilance.Tests.csproj -nologo
else
  echo "Vigilance is served on http://127.0.0.1:8080 (Ctrl-C stops it)"
  wait
fi
