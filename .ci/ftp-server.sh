#!/usr/bin/env bash
# Local FTP server for trying and testing the FTP folder browsing of the ACTS edit screen: pure-ftpd on
# 127.0.0.1, port $1 (default 2121), passive ports 30000-30099, user "calsaria" with password "calsaria",
# home folder (the FTP root) holding photos/2024, photos/2025 and upload. Installs pure-ftpd if missing,
# keeps its config and files in a new temp folder, runs in the background, prints nothing.
set -euo pipefail
port="${1:-2121}"
if ! command -v pure-ftpd >/dev/null 2>&1; then
    { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q pure-ftpd; } >/dev/null 2>&1
fi
dir="$(mktemp -d /tmp/calsaria-ftp.XXXXXX)"
mkdir -p "$dir/root/photos/2024" "$dir/root/photos/2025" "$dir/root/upload"
chown -R nobody:nogroup "$dir/root"
# SHA-512 crypt of "calsaria" (pure-pw's own argon2 hash makes every login take seconds)
echo "calsaria:\$6\$calsaria\$W2GMVgc.zus4hrCPmGDDg3Hc5lBPytCbgKxz7D3baki9TLgSvaeu7SBsbqDtpQS0zDmGDCu71a73EYRy1soTW/:$(id -u nobody):$(id -g nobody)::$dir/root/./::::::::::::" >"$dir/pureftpd.passwd"
pure-pw mkdb "$dir/pureftpd.pdb" -f "$dir/pureftpd.passwd" >/dev/null 2>&1
pure-ftpd -B -S "127.0.0.1,$port" -l "puredb:$dir/pureftpd.pdb" -E -H -p 30000:30099 -g "$dir/pure-ftpd.pid" \
    >/dev/null 2>&1
for _ in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && exit 0
    sleep 0.1
done
exit 1
