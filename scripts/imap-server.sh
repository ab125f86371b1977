#!/usr/bin/env bash
# Starts or stops a private Dovecot IMAP server for SoltaRio's tests and tries:
# 127.0.0.1, an unprivileged port, one passwd-file account, maildir in a temp folder, separator '/'.
#   scripts/imap-server.sh start|stop
# Settings (environment): SOLTARIO_IMAP_PORT (10143), SOLTARIO_IMAP_USER (tester),
# SOLTARIO_IMAP_PASS (secret), SOLTARIO_IMAP_DIR (/tmp/soltario-imap).
set -eu
PORT=${SOLTARIO_IMAP_PORT:-10143}
USER_NAME=${SOLTARIO_IMAP_USER:-tester}
PASS=${SOLTARIO_IMAP_PASS:-secret}
DIR=${SOLTARIO_IMAP_DIR:-/tmp/soltario-imap}
CONF=$DIR/dovecot.conf

stop() {
    if [ -f "$CONF" ]; then doveadm -c "$CONF" stop 2>/dev/null || true; fi
    if [ -f "$DIR/run/master.pid" ]; then kill "$(cat "$DIR/run/master.pid")" 2>/dev/null || true; fi
    sleep 0.5
    rm -rf "$DIR"
}

start() {
    stop
    mkdir -p "$DIR/run" "$DIR/state" "$DIR/mail"
    chown dovecot:dovecot "$DIR/mail"
    echo "$USER_NAME:{PLAIN}$PASS" > "$DIR/passwd"
    chgrp dovecot "$DIR/passwd"; chmod 640 "$DIR/passwd"
    cat > "$CONF" <<CONF
base_dir = $DIR/run
state_dir = $DIR/state
log_path = $DIR/dovecot.log
listen = 127.0.0.1
protocols = imap
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
default_login_user = dovenull
default_internal_user = dovecot
mail_uid = dovecot
mail_gid = dovecot
first_valid_uid = 0
mail_location = maildir:~/Maildir
passdb {
  driver = passwd-file
  args = scheme=PLAIN $DIR/passwd
}
userdb {
  driver = static
  args = home=$DIR/mail/%u
}
namespace inbox {
  inbox = yes
  separator = /
  prefix =
}
service imap-login {
  chroot =
  inet_listener imap {
    address = 127.0.0.1
    port = $PORT
  }
  inet_listener imaps {
    port = 0
  }
}
service anvil {
  chroot =
}
protocol imap {
  mail_max_userip_connections = 100
}
CONF
    dovecot -c "$CONF"
    for _ in $(seq 50); do
        if (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then echo "IMAP server on 127.0.0.1:$PORT ($USER_NAME / $PASS)"; return 0; fi
        sleep 0.2
    done
    echo "IMAP server did not start; see $DIR/dovecot.log" >&2; cat "$DIR/dovecot.log" >&2 || true; return 1
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
