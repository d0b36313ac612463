#!/bin/sh
# Starts the SQL Server stand-in on 127.0.0.1 over a PostgreSQL server of its own (Debian's postgresql 15,
# a cluster in KDS_PG_DANE, default /tmp/kds-pg, on port KDS_PG_PORT, default 5433), making the cluster and
# the database when missing. The stand-in's settings (Program.cs) come as arguments or KDS_SQL_* variables.
# "start.sh --tylko-pg" only makes sure PostgreSQL runs (for the tests).
set -e
PGBIN=/usr/lib/postgresql/15/bin
DANE=${KDS_PG_DANE:-/tmp/kds-pg}
PORT=${KDS_PG_PORT:-5433}
jako_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
if [ ! -f "$DANE/PG_VERSION" ]; then
    mkdir -p "$DANE"
    if [ "$(id -u)" = 0 ]; then chown postgres "$DANE"; fi
    jako_postgres "$PGBIN/initdb" -D "$DANE" -A trust -U postgres >/dev/null
fi
jako_postgres "$PGBIN/pg_ctl" -D "$DANE" status >/dev/null 2>&1 ||
    jako_postgres "$PGBIN/pg_ctl" -D "$DANE" -w -l "$DANE/log" -o "-p $PORT -k /tmp -c listen_addresses=127.0.0.1" start >/dev/null
if [ "$1" = "--tylko-pg" ]; then exit 0; fi
export KDS_SQL_PG="${KDS_SQL_PG:-Host=127.0.0.1;Port=$PORT;Username=postgres}"
exec dotnet run --project "$(dirname "$0")" -- "$@"
