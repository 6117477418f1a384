#!/usr/bin/env bash
# Builds, tests and starts the project. Installs Mono and PostgreSQL when they are missing.
#   ./northwind.sh test          build, start the database, run the tests
#   ./northwind.sh db            start PostgreSQL with the northwind database
#   ./northwind.sh web [SITE]    serve NorthwindDomainService at SITE (default http://localhost:8080/)
#   ./northwind.sh client [PAGE] start the client as if from the page PAGE (default http://localhost:8080/)
set -e
cd "$(dirname "$0")"

install() {
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "$@" >/dev/null
}

sql() {
    runuser -u postgres -- psql -qtAX "$@"
}

start_db() {
    command -v pg_ctlcluster >/dev/null || install postgresql
    read -r version cluster port status _ < <(pg_lsclusters -h | head -n 1)
    [ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
    until sql -c 'SELECT 1' >/dev/null 2>&1; do sleep 1; done
    [ -n "$(sql -c "SELECT 1 FROM pg_roles WHERE rolname = 'northwind'")" ] ||
        sql -c "CREATE ROLE northwind LOGIN PASSWORD 'northwind'"
    for db in northwind northwind_test; do
        if [ -z "$(sql -c "SELECT 1 FROM pg_database WHERE datname = '$db'")" ]; then
            sql -c "CREATE DATABASE $db OWNER northwind"
            PGPASSWORD=northwind psql -q -h localhost -p "$port" -U northwind -d "$db" -f src/WebApplication1/Northwind.sql
        fi
    done
}

command -v mono >/dev/null || install mono-complete
case "$1" in
    test)
        start_db
        dotnet test Northwind.slnx
        ;;
    db)
        start_db
        ;;
    web)
        dotnet build stubs/WebHost >&2
        exec mono stubs/WebHost/bin/Debug/net48/WebHost.exe "${2:-http://localhost:8080/}"
        ;;
    client)
        dotnet build src/SilverlightApplication1 >&2
        bin=src/SilverlightApplication1/bin/Debug/net48
        exec mono $bin/Silverlight.exe $bin/SilverlightApplication1.dll "${2:-http://localhost:8080/}"
        ;;
    *)
        sed -n '2,6p' "$0"
        exit 2
        ;;
esac
