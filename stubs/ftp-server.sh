#!/usr/bin/env bash
# Stand-in for the update FTP server, which can't be had here: it zips the update package, made of
# stubs/package and the stand-in main application compiled from stubs/MainApplication.cs, into
# public_html/ERP64.zip and ERP32.zip of a fresh temporary folder and serves that folder
# with Debian's pyftpdlib on 127.0.0.1:21, for the user and password of DownloadFiles.
set -euo pipefail
stubs="$(cd "$(dirname "$0")" && pwd)"
dir="$(mktemp -d)"
mkdir "$dir/package" "$dir/public_html"
cp -r "$stubs/package/." "$dir/package"
mcs -target:winexe -r:System.Windows.Forms -out:"$dir/package/Brilliant Accounting.exe" "$stubs/MainApplication.cs"
(cd "$dir/package" && /usr/bin/python3 -m zipfile -c "$dir/public_html/ERP64.zip" *)
cp "$dir/public_html/ERP64.zip" "$dir/public_html/ERP32.zip"
exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 21 -d "$dir" -u FTP_USERNAME_PLACEHOLDER -P FTP_PASSWORD_PLACEHOLDER
