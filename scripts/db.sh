#!/usr/bin/env bash
# Installs MariaDB from Debian's packages where it is missing, starts it, and creates the game's
# database, its user and its tables from src/schema.sql. Safe to run again.
set -eu
cd "$(dirname "$0")/.."
if ! command -v mysqld_safe >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS gamedb;
CREATE USER IF NOT EXISTS 'gameuser'@'localhost' IDENTIFIED BY 'gamepass';
CREATE USER IF NOT EXISTS 'gameuser'@'127.0.0.1' IDENTIFIED BY 'gamepass';
GRANT ALL PRIVILEGES ON gamedb.* TO 'gameuser'@'localhost';
GRANT ALL PRIVILEGES ON gamedb.* TO 'gameuser'@'127.0.0.1';
SQL
mariadb -uroot gamedb < src/schema.sql
