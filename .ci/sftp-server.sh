#!/usr/bin/env bash
# Local SFTP server for trying and testing the SFTP folder browsing of the ACTS edit screen: Debian's OpenSSH
# server on 127.0.0.1, port $1 (default 2222), user "calsaria" with password "calsaria", SFTP only and shut in
# its home (the SFTP root) holding photos/2024, photos/2025 and upload, like the FTP server of ftp-server.sh.
# Installs openssh-server if missing, keeps its config and host key in a new temp folder, runs in the
# background, prints nothing. Run it as root: it adds the user and the home folder /srv/calsaria-sftp.
set -euo pipefail
port="${1:-2222}"
if [ ! -x /usr/sbin/sshd ]; then
    { apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q openssh-server; } >/dev/null 2>&1
fi
id calsaria >/dev/null 2>&1 || useradd -M -d /srv/calsaria-sftp -s /usr/sbin/nologin calsaria
echo "calsaria:calsaria" | chpasswd
# sshd shuts a user in only a root-owned home; the folders in it are the user's.
home=/srv/calsaria-sftp
mkdir -p "$home/photos/2024" "$home/photos/2025" "$home/upload"
chown root:root "$home" && chmod 755 "$home"
chown -R calsaria "$home/photos" "$home/upload"
dir="$(mktemp -d /tmp/calsaria-sftp.XXXXXX)"
ssh-keygen -q -t ed25519 -N "" -f "$dir/host_key"
cat >"$dir/sshd_config" <<EOF
ListenAddress 127.0.0.1
Port $port
HostKey $dir/host_key
PidFile $dir/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication no
UsePAM no
AllowUsers calsaria
Subsystem sftp internal-sftp
ChrootDirectory %h
ForceCommand internal-sftp
EOF
mkdir -p /run/sshd
/usr/sbin/sshd -f "$dir/sshd_config" >/dev/null 2>&1
for _ in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && exit 0
    sleep 0.1
done
exit 1
