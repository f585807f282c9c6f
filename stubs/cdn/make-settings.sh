#!/bin/sh
# Stand-in for the CDN's settings: encrypts BinaryProperty.plain.txt into the file that
# BinaryProperty downloads (http://cdn.game.example/Binary/<BinaryVersion>/<platform>/BinaryProperty.txt),
# as the game's own Cryptography does (AES-256-CBC, PKCS7, Base64), with the key and IV read from
# src/Cryptography.cs. Run from anywhere; needs openssl.
set -e
here=$(cd "$(dirname "$0")" && pwd)
src="$here/../../src"
const() { sed -n "s/.*const string $1[^\"]*\"\([^\"]*\)\".*/\1/p" "$src/Cryptography.cs"; }
hex() { printf '%s' "$1" | od -An -tx1 | tr -d ' \n'; }
version=$(cat "$src/Resources/BinaryVersion.txt")
out="$here/Binary/$version/Android/BinaryProperty.txt"
mkdir -p "$(dirname "$out")"
openssl enc -aes-256-cbc -K "$(hex "$(const AES256Key)")" -iv "$(hex "$(const AES256IV)")" -base64 -A \
	-in "$here/BinaryProperty.plain.txt" -out "$out"
echo "$out"
