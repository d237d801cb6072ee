#!/usr/bin/env bash
# Builds and starts EleInvoicePrint the way its users start it (see README.md).
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q EleInvoicePrint.csproj
. stubs/hosts.sh
exec mono bin/Debug/net48/EleInvoicePrint.exe
