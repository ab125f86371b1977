#!/usr/bin/env bash
# Builds SoltaRio and runs all its tests under Xvfb against a private Dovecot IMAP server.
set -eu
cd "$(dirname "$0")/.."
bash scripts/imap-server.sh start
trap 'bash scripts/imap-server.sh stop' EXIT
xvfb-run -a -s "-screen 0 1280x900x24" dotnet test tests/SoltaRio.Tests --logger "console;verbosity=normal" "$@"
