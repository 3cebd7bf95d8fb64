#!/usr/bin/env bash
# Starts the local Firebird server when it does not answer on 127.0.0.1:3050 and (re)creates the
# test database from 003_GarreNix/db/schema.sql. Tests find it through tests/Banco.cs
# (FB_TEST_DATABASE, default 127.0.0.1:/tmp/cysavo-test.fdb; SYSDBA password from
# FB_TEST_PASSWORD or /etc/firebird/3.0/SYSDBA.password).
set -euo pipefail
cd "$(dirname "$0")/.."
up() { (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null; }
if ! up; then
  /usr/sbin/fbguard -daemon -forever
  for _ in $(seq 1 60); do up && break; sleep 0.5; done
  up || { echo "Firebird did not start" >&2; exit 1; }
fi
db="${FB_TEST_DATABASE:-127.0.0.1:/tmp/cysavo-test.fdb}"
pass="${FB_TEST_PASSWORD:-$(. /etc/firebird/3.0/SYSDBA.password && echo "$ISC_PASSWORD")}"
rm -f "${db#*:}"
echo "CREATE DATABASE '$db' USER 'SYSDBA' PASSWORD '$pass' DEFAULT CHARACTER SET WIN1252;" | isql-fb -q
isql-fb -q -bail -user SYSDBA -password "$pass" "$db" -i 003_GarreNix/db/schema.sql
