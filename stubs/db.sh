#!/usr/bin/env bash
# Stand-in database: the library runs on Oracle in production; here it runs on PostgreSQL.
# Installs PostgreSQL when it is missing, starts the cluster, creates the role and database that
# the App.config files name, and loads Oracle's built-ins (stubs/oracle.sql) and db/schema.sql
# into a fresh schema, so that running it twice leaves the same empty database. Text sorts
# byte by byte, as under Oracle's default binary sort.
set -euo pipefail
export PGOPTIONS="--client-min-messages=warning"
root=$(cd "$(dirname "$0")/.." && pwd)

if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
version=$(ls /usr/lib/postgresql/*/bin/postgres | cut -d / -f 5 | sort -V | tail -n 1)
pg_lsclusters -h | grep -q "^$version main " || pg_createcluster "$version" main >/dev/null
# Whether the server is up is asked of the server itself: a machine restored from an image can
# hold the pid file of a server that no longer runs, whose number another process now has.
ready=0; pg_isready -q || ready=$?
if [ "$ready" = 2 ]; then
    rm -f "$(pg_lsclusters -h | awk -v v="$version" '$1 == v && $2 == "main" {print $6}')/postmaster.pid"
    pg_ctlcluster --skip-systemctl-redirect "$version" main start
fi
for _ in $(seq 30); do pg_isready -q && break; sleep 1; done

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -q "$@"; }
as_postgres -tAc "select 1 from pg_roles where rolname = 'sharebll'" | grep -q 1 \
    || as_postgres -c "create role sharebll login password 'sharebll'"
as_postgres -tAc "select 1 from pg_database where datname = 'sharebll'" | grep -q 1 \
    || as_postgres -c "create database sharebll owner sharebll template template0 encoding 'UTF8' locale 'C'"
as_postgres -c "alter database sharebll set search_path = public, pg_catalog"
as_postgres -d sharebll -c "drop schema if exists public cascade; create schema public authorization sharebll"

export PGPASSWORD=sharebll
for file in "$root/stubs/oracle.sql" "$root/db/schema.sql"; do
    psql -v ON_ERROR_STOP=1 -q -h localhost -U sharebll -d sharebll -f "$file"
done
