#!/bin/bash
# Makes the "practice" database of the SQL Server stand-in on the local PostgreSQL:
# role welnenix (login, password welnenix) if missing, the database dropped and made anew,
# owned by welnenix, then practice.sql (schema, T-SQL functions) and sample.sql (a small
# practice) loaded as welnenix. Stops at the first SQL error.
#
# Run as root on Debian, with PostgreSQL already running (this script does not start it).
# Idempotent; runs from any directory. PRACTICE_DB names the database (default practice).
set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
db="${PRACTICE_DB:-practice}"

if [[ ! "$db" =~ ^[A-Za-z_][A-Za-z0-9_]*$ ]]; then
	echo "setup.sh: PRACTICE_DB must be a plain identifier, not '$db'" >&2
	exit 2
fi

# psql as the postgres superuser; the SQL comes on standard input, read by root here.
pg() {
	if command -v runuser >/dev/null 2>&1; then
		runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"
	else
		su -s /bin/bash -c 'psql -X -q -v ON_ERROR_STOP=1 "$@"' postgres -- psql "$@"
	fi
}

cd /

pg -d postgres <<'SQL'
do $$
begin
	if not exists (select from pg_roles where rolname = 'welnenix') then
		create role welnenix login password 'welnenix';
	else
		alter role welnenix login password 'welnenix';
	end if;
end
$$;
SQL

pg -d postgres -c "set client_min_messages = warning" -c "drop database if exists \"$db\" with (force)"
pg -d postgres -c "create database \"$db\" owner welnenix encoding 'UTF8' template template0"
# [dbo].[x] names schema dbo; unqualified names are found there too.
pg -d postgres -c "alter database \"$db\" set search_path = \"\$user\", public, dbo"

# Loaded as welnenix, so that it owns every object; one transaction.
{
	echo 'set role welnenix;'
	echo 'set search_path = public, dbo;'
	cat "$here/practice.sql"
	cat "$here/sample.sql"
} | pg -d "$db" --single-transaction -f -

echo "setup.sh: database $db ready"
