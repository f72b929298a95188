#!/usr/bin/env bash
# Installs MariaDB from Debian's packages when it is missing, starts it, creates the user and the
# two databases that src/App.config names, and loads the staging table and the stand-ins afresh.
# Run as root; running it again starts from the same data.
set -e
cd "$(dirname "$0")"
if [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql <<'SQL'
CREATE DATABASE IF NOT EXISTS catalogo;
CREATE DATABASE IF NOT EXISTS tienda;
CREATE USER IF NOT EXISTS 'interface'@'localhost' IDENTIFIED BY 'interface';
GRANT ALL ON catalogo.* TO 'interface'@'localhost';
GRANT ALL ON tienda.* TO 'interface'@'localhost';
SQL
mysql catalogo < stubs/SqlClient/catalogo.sql
mysql tienda < src/actualiza_datos.sql
mysql tienda < stubs/tienda.sql
