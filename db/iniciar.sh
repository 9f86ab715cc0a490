#!/usr/bin/env bash
# Instala MariaDB de los paquetes de Debian si falta, lo arranca en 127.0.0.1 con una carpeta de
# datos propia, crea de nuevo la base de datos y su usuario, y carga el esquema (los *.sql de db/).
set -euo pipefail
db=$(cd "$(dirname "$0")" && pwd)
datos=${EVLATIA_DATOS:-$db/.datos}
puerto=${EVLATIA_PUERTO:-3307}
base=${EVLATIA_BASE:-evlatia}
clave=${EVLATIA_CLAVE:-evlatia}
socket=$datos/mariadb.sock
export PATH=$PATH:/usr/sbin:/usr/bin
sudo=
[ "$(id -u)" = 0 ] || sudo=sudo

if ! command -v mariadbd >/dev/null; then
    $sudo apt-get update
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends mariadb-server
fi

if [ ! -d "$datos/mysql" ]; then
    mkdir -p "$datos"
    mariadb-install-db --no-defaults --datadir="$datos" --user="$(id -un)" \
        --auth-root-authentication-method=normal --skip-test-db >"$datos/instalacion.log"
fi

if ! mariadb-admin --no-defaults --socket="$socket" -u root ping >/dev/null 2>&1; then
    nohup mariadbd --no-defaults --datadir="$datos" --socket="$socket" --port="$puerto" \
        --bind-address=127.0.0.1 --user="$(id -un)" --pid-file="$datos/mariadb.pid" \
        --log-error="$datos/error.log" >/dev/null 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin --no-defaults --socket="$socket" -u root ping >/dev/null 2>&1 && break
        sleep 1
    done
fi

mariadb --no-defaults --socket="$socket" -u root <<SQL
DROP DATABASE IF EXISTS \`$base\`;
CREATE DATABASE \`$base\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'evlatia'@'127.0.0.1' IDENTIFIED BY '$clave';
GRANT ALL ON \`$base\`.* TO 'evlatia'@'127.0.0.1';
SQL
cat "$db"/*.sql | mariadb --no-defaults --socket="$socket" -u root "$base"
echo "MariaDB en 127.0.0.1:$puerto, base de datos $base"
