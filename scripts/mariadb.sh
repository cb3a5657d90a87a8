#!/usr/bin/env bash
# Installs (when missing) and starts the local MariaDB server, then creates the database and the
# user that the example and the tests connect with, and loads src/schema.sql. Safe to run again.
# Run as root. Names and password can be set with BELBERO_DB, BELBERO_USER and BELBERO_PASSWORD.
set -euo pipefail
cd "$(dirname "$0")/.."
db=${BELBERO_DB:-belbero}
user=${BELBERO_USER:-belbero}
password=${BELBERO_PASSWORD:-belbero}

if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
for _ in $(seq 30); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done

mysql <<SQL
CREATE DATABASE IF NOT EXISTS \`$db\`;
CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
GRANT ALL ON \`$db\`.* TO '$user'@'localhost', '$user'@'127.0.0.1';
SQL
mysql "$db" < src/schema.sql
