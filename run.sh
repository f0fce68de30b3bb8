#!/usr/bin/env bash
# JALRINEX back end: ./run.sh start | stop | test
# Installs what is missing (apt-get), creates the database from src/Database/*.sql, builds,
# and runs fastcgi-mono-server4 behind nginx on 127.0.0.1:${JALRINEX_PORT:-8080}.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
WEB=$ROOT/src/JALRINEX.WebAPI
PORT=${JALRINEX_PORT:-8080}
FCGI=$((PORT + 1000))
DB=${JALRINEX_DB:-jalrinex}
RUN=/tmp/jalrinex-$PORT
RUNNER=$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

install() {
    local need=()
    for p in mono-complete mono-fastcgi-server4 nginx-light postgresql libmono-system-web-mvc3.0-cil openssh-server; do
        dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
    done
    if [ ${#need[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
    fi
}

psql_admin() {
    su postgres -c "psql -v ON_ERROR_STOP=1 -qtAc \"$1\""
}

database() {
    pg_ctlcluster 15 main start 2>/dev/null || true
    until pg_isready -q -h 127.0.0.1; do sleep 1; done
    [ "$(psql_admin "select 1 from pg_roles where rolname='jalrinex'")" = 1 ] ||
        psql_admin "create role jalrinex login password 'jalrinex'"
    if [ "${1:-}" = fresh ]; then
        psql_admin "drop database if exists $DB"
    fi
    if [ "$(psql_admin "select 1 from pg_database where datname='$DB'")" != 1 ]; then
        psql_admin "create database $DB owner jalrinex"
        for f in src/Database/*.sql; do
            PGPASSWORD=jalrinex psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U jalrinex -d "$DB" -f "$f"
        done
    fi
    sed -i "s/Database=[a-z0-9_]*;/Database=$DB;/" "$WEB/Web.config"
}

sftp() {
    id jalrinexsftp >/dev/null 2>&1 || useradd -m jalrinexsftp
    echo 'jalrinexsftp:jalrinex' | chpasswd
    mkdir -p /home/jalrinexsftp/outbound /run/sshd
    chown jalrinexsftp /home/jalrinexsftp/outbound
    [ -f /etc/ssh/ssh_host_ed25519_key ] || ssh-keygen -A
    [ -f /tmp/jalrinex-sshd.pid ] && kill -0 "$(cat /tmp/jalrinex-sshd.pid)" 2>/dev/null ||
        /usr/sbin/sshd -p 2222 -o ListenAddress=127.0.0.1 -o PasswordAuthentication=yes -o PidFile=/tmp/jalrinex-sshd.pid
}

build() {
    dotnet build "$WEB/JALRINEX.WebAPI.csproj" -nologo -v q -clp:ErrorsOnly
}

start() {
    install
    database "${1:-}"
    sftp
    build
    stop 2>/dev/null || true
    mkdir -p "$RUN" /tmp/jalrinex-mail
    sed -e "s#__RUN__#$RUN#g" -e "s#__PORT__#$PORT#g" -e "s#__FCGI__#$FCGI#g" -e "s#__WEB__#$WEB#g" nginx.conf > "$RUN/nginx.conf"
    (cd "$WEB"; nohup fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI > "$RUN/fastcgi.log" 2>&1 < /dev/null & echo $! > "$RUN/fastcgi.pid")
    nginx -c "$RUN/nginx.conf" -p "$RUN"
    until [[ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/api/")" =~ ^[1-4] ]]; do sleep 1; done
    echo "JALRINEX API on http://127.0.0.1:$PORT/api/"
}

stop() {
    for p in fastcgi nginx; do
        if [ -f "$RUN/$p.pid" ]; then
            kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
            rm -f "$RUN/$p.pid"
        fi
    done
    pkill -f "socket=tcp:127.0.0.1:$FCGI" || true
}

run_tests() {
    start fresh
    dotnet build tests/JALRINEX.Tests/JALRINEX.Tests.csproj -nologo -v q -clp:ErrorsOnly
    local status=0
    JALRINEX_PORT=$PORT JALRINEX_DB=$DB mono "$RUNNER" tests/JALRINEX.Tests/bin/JALRINEX.Tests.dll -parallel none "$@" || status=$?
    stop
    return $status
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test) shift; run_tests "$@" ;;
    *) echo "usage: ./run.sh start|stop|test" >&2; exit 2 ;;
esac
