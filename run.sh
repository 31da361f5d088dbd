#!/usr/bin/env bash
# Builds and runs the IXVALIN Web API on this machine with its stand-ins (see README.md).
#   ./run.sh test    installs what is missing, builds, starts everything, runs the tests, stops what it started
#   ./run.sh start   the same up to the start, and leaves the API running on http://127.0.0.1:8080/
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
RUN=$ROOT/.run
mkdir -p "$RUN"
: > "$RUN/pids"

install_missing() {
    local missing=()
    command -v mono >/dev/null || missing+=(mono-complete)
    command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || missing+=(nginx-light)
    command -v mariadbd >/dev/null || missing+=(mariadb-server)
    command -v openssl >/dev/null || missing+=(openssl)
    command -v node >/dev/null || missing+=(nodejs npm)
    command -v curl >/dev/null || missing+=(curl)
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${missing[@]}"
    fi
    (cd stubs/smtp && npm ci --silent)
}

start_database() {
    if ! mysqladmin ping --silent > /dev/null 2>&1; then
        mkdir -p /run/mysqld && chown mysql /run/mysqld
        mariadbd --user=mysql > "$RUN/mariadb.log" 2>&1 &
        echo $! >> "$RUN/pids"
        until mysqladmin ping --silent > /dev/null 2>&1; do sleep 1; done
    fi
    mysql -e "DROP DATABASE IF EXISTS ixvalin; CREATE DATABASE ixvalin;
        CREATE USER IF NOT EXISTS 'ixvalin'@'127.0.0.1' IDENTIFIED BY 'ixvalin';
        GRANT ALL ON ixvalin.* TO 'ixvalin'@'127.0.0.1';"
    mysql ixvalin < db/schema.sql
}

# The code sends its mail to smtp.gmail.com:587: point that name here and trust a local certificate for it.
start_mail() {
    local keys=$RUN/keys
    grep -q ' smtp.gmail.com$' /etc/hosts || echo '127.0.0.1 smtp.gmail.com' >> /etc/hosts
    if [ ! -e "$keys/smtp.crt" ]; then
        mkdir -p "$keys"
        # A new name each time: Mono's cert-sync files a CA under its name and drops the old one of that name.
        openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj "/CN=IXVALIN local CA $(date +%s%N)" \
            -keyout "$keys/ca.key" -out "$keys/ca.crt" 2>/dev/null
        openssl req -newkey rsa:2048 -nodes -subj '/CN=smtp.gmail.com' \
            -keyout "$keys/smtp.key" -out "$keys/smtp.csr" 2>/dev/null
        openssl x509 -req -in "$keys/smtp.csr" -CA "$keys/ca.crt" -CAkey "$keys/ca.key" -CAcreateserial -days 365 \
            -extfile <(echo 'subjectAltName=DNS:smtp.gmail.com') -out "$keys/smtp.crt" 2>/dev/null
    fi
    if ! cmp -s "$keys/ca.crt" /usr/local/share/ca-certificates/ixvalin-local-ca.crt; then
        cp "$keys/ca.crt" /usr/local/share/ca-certificates/ixvalin-local-ca.crt
        update-ca-certificates --fresh > /dev/null 2>&1
    fi
    MAIL_DIR=$RUN/mail TLS_KEY=$keys/smtp.key TLS_CERT=$keys/smtp.crt node stubs/smtp/server.js > "$RUN/smtp.log" 2>&1 &
    echo $! >> "$RUN/pids"
}

start_host() {
    mkdir -p "$RUN/host"
    (cd "$RUN/host" && exec fastcgi-mono-server4 /applications=/:"$ROOT/src/IXVALIN" /socket=tcp:127.0.0.1:9000 \
        > "$RUN/host.log" 2>&1) &
    echo $! >> "$RUN/pids"
    nginx -p "$ROOT" -c stubs/nginx.conf > "$RUN/nginx.log" 2>&1 &
    echo $! >> "$RUN/pids"
    until curl -sf -o /dev/null http://127.0.0.1:8080/api/GetActiveSliders; do sleep 1; done
}

stop() {
    xargs -r kill < "$RUN/pids" 2>/dev/null || true
}

install_missing
dotnet build src/IXVALIN --nologo -v q
start_database
start_mail
start_host
export IXVALIN_MAIL_DIR=$RUN/mail
if [ "${1:-start}" = test ]; then
    trap stop EXIT
    dotnet test tests/IXVALIN.Tests --nologo
else
    echo "IXVALIN Web API on http://127.0.0.1:8080/ (mail lands in $RUN/mail; stop: xargs kill < $RUN/pids)"
fi
