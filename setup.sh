#!/usr/bin/env bash
# Installs and starts what the tests and the example need, on Debian as root: Mono, MariaDB with the Torrinia
# database, its user and schema (src/DataBase/Torrinia.sql), and a local SMTP server (aiosmtpd) on 127.0.0.1:2525
# that keeps each message it gets in the maildir /tmp/torrinia-mail. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v mariadbd >/dev/null || need+=(mariadb-server)
/usr/bin/python3 -c "import aiosmtpd" 2>/dev/null || need+=(python3-aiosmtpd)
if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    service mariadb start >/dev/null
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS torrinia;
    CREATE USER IF NOT EXISTS 'torrinia'@'127.0.0.1' IDENTIFIED BY 'torrinia';
    GRANT ALL ON torrinia.* TO 'torrinia'@'127.0.0.1';"
mariadb torrinia < src/DataBase/Torrinia.sql

if ! (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null; then
    mkdir -p /tmp/torrinia-mail/tmp /tmp/torrinia-mail/new /tmp/torrinia-mail/cur
    nohup /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox /tmp/torrinia-mail >/dev/null 2>&1 &
    for i in $(seq 30); do (exec 3<>/dev/tcp/127.0.0.1/2525) 2>/dev/null && break; sleep 0.5; done
fi
