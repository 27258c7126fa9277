#!/bin/bash
# Stand-in fuer die Azure-SQL-Datenbank: PostgreSQL 15 aus Debian auf 127.0.0.1, mit frischen Datenbanken
# azureblog (Konfiguration) und azureblog_rolle (Einstellung der Azure-Rolle), beide mit dem Schema des Modells.
set -e
command -v pg_ctlcluster >/dev/null || { apt-get update && apt-get install -y postgresql; }
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start -- -o "-c listen_addresses=127.0.0.1"
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
SET client_min_messages = warning;
DROP DATABASE IF EXISTS azureblog;
DROP DATABASE IF EXISTS azureblog_rolle;
DROP ROLE IF EXISTS azureblog;
CREATE ROLE azureblog LOGIN PASSWORD 'azureblog';
CREATE DATABASE azureblog OWNER azureblog;
CREATE DATABASE azureblog_rolle OWNER azureblog;
SQL
for db in azureblog azureblog_rolle; do
  PGPASSWORD=azureblog psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U azureblog -d $db \
    -f "$(dirname "$0")/../src/AzureBlog_Modell/AzureBlog_Modell.sql"
done
