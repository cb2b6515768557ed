#!/bin/bash
# Starts the site as start.sh does, runs the tests against it, then stops the site and MariaDB.
cd "$(dirname "$0")"
./start.sh || exit 1
python3 tests/test_page.py
rc=$?
./start.sh stop
service mariadb stop
exit $rc
