#!/usr/bin/env bash
# Registers the OLE DB stand-in (stubs/OleDb) as the Access Database Engine's provider, as its installer
# would on Windows: the ProgID key under HKLM\SOFTWARE\Classes, here in Mono's registry (run as root).
# Mono looks up path parts in lower case; the key's own name keeps its case.
set -e
mkdir -p "/etc/mono/registry/LocalMachine/software/classes/Microsoft.ACE.OLEDB.12.0"
