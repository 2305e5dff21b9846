#!/bin/sh
# Starts the local test IMAP server (dovecot-imapd) on 127.0.0.1:993 with TLS, using dovecot.conf beside this
# script. Writes its run-time files under /tmp/pstcw-dovecot: a self-signed certificate (made once), the account
# file (test account pstcw / pstcw), runtime.conf (the system users dovecot runs as) and the maildirs.
# Needs root for port 993 (as root the mail belongs to the dovecot system user).
# Does nothing when it is already running. Stop it with: dovecot -c <this dir>/dovecot.conf stop
set -e
conf="$(cd "$(dirname "$0")" && pwd)/dovecot.conf"
run=/tmp/pstcw-dovecot
mkdir -p "$run/run" "$run/state" "$run/mail"
if [ -f "$run/run/master.pid" ] && kill -0 "$(cat "$run/run/master.pid")" 2>/dev/null; then
  exit 0
fi
if [ ! -f "$run/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -keyout "$run/key.pem" -out "$run/cert.pem" 2>/dev/null
fi
# dovecot refuses mail access as root: as root the mail belongs to the dovecot system user
if [ "$(id -u)" = 0 ]; then
  internal=dovecot; login=dovenull; mailuser=dovecot
else
  internal=$(id -un); login=$internal; mailuser=$internal
fi
cat > "$run/runtime.conf" <<CONF
default_internal_user = $internal
default_login_user = $login
first_valid_uid = $(id -u $mailuser)
mail_uid = $(id -u $mailuser)
mail_gid = $(id -g $mailuser)
CONF
printf 'pstcw:{PLAIN}pstcw\n' > "$run/passwd"
# the program's login probe opens the inbox by its hidden name, the placeholder s4805: the account has that folder
for d in cur new tmp; do mkdir -p "$run/mail/pstcw/Maildir/s4805/$d"; done
chown -R "$mailuser:" "$run/mail"
dovecot -c "$conf"
