#!/bin/bash
# bash site.sh test: builds the site, starts what it needs and runs the tests.
# bash site.sh start: the same, then serves http://127.0.0.1:8080/ until stopped.
set -eo pipefail
cd "$(dirname "$0")"
R=$PWD
T=$(mktemp -d)
if ! type -P fastcgi-mono-server4 nginx mariadbd python3 >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete mono-fastcgi-server4 nginx-light mariadb-server python3 >/dev/null
fi
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf $T' EXIT
dotnet build src -nologo -v q
mariadb-install-db --user=root --datadir=$T/db >/dev/null
mariadbd --no-defaults --user=root --datadir=$T/db --socket=$T/db.sock --pid-file=$T/db.pid \
    --bind-address=127.0.0.1 --port=3306 --character-set-server=utf8mb4 --old-mode=NO_NULL_COLLATION_IDS 2>$T/db.log &
for i in $(seq 60); do mariadb-admin --socket=$T/db.sock ping >/dev/null 2>&1 && break; sleep 1; done
mariadb --socket=$T/db.sock -e "CREATE USER dalmevo@localhost IDENTIFIED BY 'dalmevo'; GRANT ALL ON dalmevo.* TO dalmevo@localhost"
python3 stubs/ProfileService/server.py 2>/dev/null &
fastcgi-mono-server4 /applications=/:$R/src /socket=tcp:127.0.0.1:9000 >$T/mono.log 2>&1 &
cat >$T/nginx.conf <<CONF
daemon off; pid $T/nginx.pid; error_log $T/nginx.log; events {} http { access_log off;
server { listen 127.0.0.1:8080; root $R/src; location / { fastcgi_pass 127.0.0.1:9000;
include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param
SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_param HTTP_HOST \$http_host; } } }
CONF
nginx -c $T/nginx.conf &
for i in $(seq 300); do curl -sf -o /dev/null http://127.0.0.1:8080/Token && break; sleep 1; done
if [ "$1" = test ]; then
    dotnet test tests 2>&1 | tee $T/test.log && S=0 || S=$?
    sed -nE "s/.*Failed: +([0-9]+), Passed: +([0-9]+).*/\2 passed, \1 failed/p" $T/test.log
    exit $S
else
    echo "Serving http://127.0.0.1:8080/ (Ctrl+C stops)"
    wait
fi
