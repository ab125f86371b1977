#!/usr/bin/env bash
# Starts the private Dovecot IMAP server and then SoltaRio (under Xvfb when there is no display).
# Log in with server 127.0.0.1, port 10143, user tester, password secret (no SSL).
set -eu
cd "$(dirname "$0")/.."
bash scripts/imap-server.sh start
trap 'bash scripts/imap-server.sh stop' EXIT
dotnet build SoltaRio.csproj
if [ -n "${DISPLAY:-}" ]; then mono bin/Debug/net48/SoltaRio.exe; else xvfb-run -a -s "-screen 0 1280x900x24" mono bin/Debug/net48/SoltaRio.exe; fi
