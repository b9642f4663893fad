#!/usr/bin/env bash
# The LBS site on 127.0.0.1:8080: "start" builds it, makes the database from App_Data/LBS.sql and serves it;
# "stop" stops it; "test" starts it, runs the tests and stops it.
set -e
cd "$(dirname "$0")"
SITE=$PWD/src/Fintech/VelbemexBroking/Fintech
RUN=$PWD/run
case "$1" in
start)
    "$0" stop
    dotnet build "$SITE/LBS.csproj" -nologo -v q
    mkdir -p "$RUN"
    service postgresql start
    su postgres -c "psql -q" <<'SQL'
DROP DATABASE IF EXISTS lbs WITH (FORCE);
DROP ROLE IF EXISTS lbs;
CREATE ROLE lbs LOGIN PASSWORD 'lbs';
CREATE DATABASE lbs OWNER lbs;
SQL
    PGPASSWORD=lbs psql -q -h 127.0.0.1 -U lbs -d lbs -f "$SITE/App_Data/LBS.sql"
    fastcgi-mono-server4 /applications=/:"$SITE/" /socket=tcp:127.0.0.1:9000 > "$RUN/mono.log" 2>&1 &
    echo $! > "$RUN/mono.pid"
    cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:8080;
        root $SITE;
        location ~ ^/(bin|App_Data)/ {
            return 404;
        }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nginx -c "$RUN/nginx.conf"
    curl -sf -o /dev/null --retry 60 --retry-connrefused --retry-delay 2 -u DEMO:demo "http://127.0.0.1:8080/LBS/Default.aspx"
    echo "LBS site: http://127.0.0.1:8080/LBS/Default.aspx (user DEMO, password demo)"
    ;;
stop)
    [ -f "$RUN/nginx.pid" ] && nginx -c "$RUN/nginx.conf" -s stop 2> /dev/null || true
    [ -f "$RUN/mono.pid" ] && kill "$(cat "$RUN/mono.pid")" 2>/dev/null || true
    rm -f "$RUN/nginx.pid" "$RUN/mono.pid"
    service postgresql stop > /dev/null || true
    ;;
test)
    "$0" start
    trap '"$0" stop' EXIT
    dotnet test tests
    ;;
*)
    echo "usage: $0 start|stop|test"
    exit 2
    ;;
esac
