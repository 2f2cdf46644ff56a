# Shared by the scripts: paths, and MariaDB (started here if it is down) with the database `ta`.
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=$ROOT/.run
SERVICE_BIN=$ROOT/005_TimecheckDataProcess/src/bin/Debug/net48
SOCKET=$RUN/mariadb/mysqld.sock
mkdir -p "$RUN"

db_root() {
    if [ -S "$SOCKET" ]; then mariadb --socket="$SOCKET" -uroot "$@"; else mariadb -uroot "$@"; fi
}

start_mariadb() {
    mariadb-admin -h127.0.0.1 -P3306 --connect-timeout=2 ping >/dev/null 2>&1 && return 0
    local data=$RUN/mariadb/data
    if [ ! -d "$data/mysql" ]; then
        mkdir -p "$data"
        mariadb-install-db --user=root --datadir="$data" --lower-case-table-names=1 \
            --auth-root-authentication-method=socket --skip-test-db >"$RUN/mariadb/install.log" 2>&1
    fi
    setsid mariadbd --user=root --datadir="$data" --socket="$SOCKET" --pid-file="$RUN/mariadb/mysqld.pid" \
        --port=3306 --bind-address=127.0.0.1 --lower-case-table-names=1 \
        --log-error="$RUN/mariadb/error.log" </dev/null >/dev/null 2>&1 &
    for _ in $(seq 60); do
        mariadb-admin --socket="$SOCKET" -uroot ping >/dev/null 2>&1 && return 0
        sleep 1
    done
    echo "MariaDB did not start: see $RUN/mariadb/error.log" >&2
    return 1
}

# Creates the database `ta` and its user and loads Database/*.sql; with "reset" it drops it first.
load_database() {
    [ "${1:-}" = reset ] && db_root -e "DROP DATABASE IF EXISTS ta"
    db_root -N -e "SHOW DATABASES LIKE 'ta'" | grep -q ta && return 0
    db_root -e "CREATE DATABASE ta; CREATE USER IF NOT EXISTS 'ta'@'localhost' IDENTIFIED BY 'ta';
        CREATE USER IF NOT EXISTS 'ta'@'127.0.0.1' IDENTIFIED BY 'ta';
        GRANT ALL ON ta.* TO 'ta'@'localhost'; GRANT ALL ON ta.* TO 'ta'@'127.0.0.1';"
    for f in schema procedures seed; do
        [ -f "$ROOT/Database/$f.sql" ] && db_root ta < "$ROOT/Database/$f.sql"
    done
    return 0
}
