#!/usr/bin/env bash
# Installs what is missing (Mono, Xvfb, Firebird 3), sets Firebird up and starts it and Xvfb.
# Safe to run again: each step checks first.
set -euo pipefail
need=""
for p in mono-complete xvfb firebird3.0-server firebird3.0-utils; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# Embedded Firebird: the provider loads a library called fbembed.
ln -sf "$(ls /usr/lib/*/libfbclient.so.2 | head -1)" /usr/lib/libfbembed.so

# The in-process engine stalls under Mono when connections are cleared, so the programs run with
# FIREBIRD pointing at this client configuration: local database files are opened through the
# local server (the Loopback provider) instead. See env.sh.
client=/etc/firebird/3.0/client
mkdir -p "$client"
for f in /usr/lib/*/firebird/3.0/* /etc/firebird/3.0/*; do
  case "$(basename "$f")" in firebird.conf|client) ;; *) ln -sfn "$f" "$client/$(basename "$f")" ;; esac
done
echo "Providers = Remote, Loopback" > "$client/firebird.conf"

# The server-mode code names its database by the alias HomeManager.
sed -i "/^HomeManager *=/d" /etc/firebird/3.0/databases.conf
echo "HomeManager = /HOMEMANAGER/SERVER.FDB" >> /etc/firebird/3.0/databases.conf

# The server on 127.0.0.1:3050, with the code's SYSDBA password, set while it is stopped (a server
# that the package started is stopped first).
pkill -x fbguard 2>/dev/null || true
pkill -x firebird 2>/dev/null || true
for i in $(seq 1 20); do pgrep -x firebird >/dev/null || break; sleep 0.5; done
echo "create or alter user SYSDBA password 'masterkey';" |
  isql-fb -user SYSDBA /var/lib/firebird/3.0/system/security3.fdb
/usr/sbin/fbguard -daemon -forever
for i in $(seq 1 30); do (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 1; done

# Windows need a display.
export DISPLAY=${DISPLAY:-:99}
if ! xdpyinfo -display "$DISPLAY" >/dev/null 2>&1 && ! pgrep -f "Xvfb $DISPLAY" >/dev/null; then
  Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 &
  sleep 2
fi
