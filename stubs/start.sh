#!/usr/bin/env bash
# Starts the stand-ins the programs and tests need on this machine (run as root; idempotent: each run
# stops what an earlier run started and starts it again from the seed). One section per stand-in.
# Packages are installed by the README's install command / .ci/run, not here.
set -euo pipefail
STUBS="$(cd "$(dirname "$0")" && pwd)"

# wait_port PORT SECONDS: until something answers on 127.0.0.1:PORT
wait_port() {
  local i
  for ((i = 0; i < $2 * 2; i++)); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; then return 0; fi
    sleep 0.5
  done
  echo "nothing answers on port $1" >&2
  return 1
}

# stop_pidfile FILE: stop the process an earlier run started (by its recorded id only)
stop_pidfile() {
  if [ -f "$1" ]; then
    local pid
    pid="$(cat "$1")"
    if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
      kill "$pid" 2>/dev/null || true
      for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
    fi
    rm -f "$1"
  fi
}

# ---------------------------------------------------------------- PostgreSQL (database fendevel)
PGVER="$(ls /usr/lib/postgresql | sort -V | tail -n 1)"
if ! pg_lsclusters -h | awk '{print $1" "$2}' | grep -qx "$PGVER main"; then
  pg_createcluster "$PGVER" main >/dev/null
fi
pg_ctlcluster "$PGVER" main start 2>/dev/null || true
for _ in $(seq 1 60); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 0.5; done
pg_isready -h 127.0.0.1 -p 5432

# ---------------------------------------------------------------- SQL Server stand-in (127.0.0.1:1433)
SQLSTANDIN_PORT="${SQLSTANDIN_PORT:-1433}"
stop_pidfile /tmp/sqlserver-standin.pid

su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
DO $$BEGIN
  IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'fendevel') THEN CREATE ROLE fendevel LOGIN PASSWORD 'fendevel'; END IF;
END$$;
SET client_min_messages = warning;
DROP DATABASE IF EXISTS fendevel WITH (FORCE);
CREATE DATABASE fendevel OWNER fendevel ENCODING 'UTF8' TEMPLATE template0 LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8';
SQL
PGPASSWORD=fendevel psql -q -h 127.0.0.1 -U fendevel -d fendevel -v ON_ERROR_STOP=1 \
  -f "$STUBS/SqlServer/tsql_compat.sql" -f "$STUBS/SqlServer/schema.sql" >/dev/null

dotnet build "$STUBS/SqlServer/SqlServer.csproj" -c Release -nologo -v q >/tmp/sqlserver-standin-build.log 2>&1 \
  || { cat /tmp/sqlserver-standin-build.log; exit 1; }
nohup dotnet "$STUBS/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll" --port "$SQLSTANDIN_PORT" \
  --pg "Host=127.0.0.1;Port=5432;Username=fendevel;Password=fendevel" >/tmp/sqlserver-standin.log 2>&1 &
echo $! >/tmp/sqlserver-standin.pid
wait_port "$SQLSTANDIN_PORT" 60
echo "SQL Server stand-in on 127.0.0.1:$SQLSTANDIN_PORT (log /tmp/sqlserver-standin.log)"

# ---------------------------------------------------------------- Printer: CUPS with a PDF queue "PDF"
# Debian's cups + printer-driver-cups-pdf. A job printed to "PDF" is written as a PDF file into
# /var/spool/cups-pdf/<user>/ (cups-pdf.conf Out). The price-tag print settings (bin/printSet.xml) name "PDF".
if [ -x /usr/sbin/cupsd ]; then
  sed -i 's|^#\?Out .*|Out /var/spool/cups-pdf/${USER}|' /etc/cups/cups-pdf.conf
  pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
  for _ in $(seq 1 40); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.5; done
  lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
  cupsenable PDF && cupsaccept PDF
  echo "CUPS queue PDF (output /var/spool/cups-pdf/$(id -un)/)"
fi

# ---------------------------------------------------------------- web-API stand-in (http://127.0.0.1:8088/)
# stubs/eShopServer (net48 under Mono; Prefix and DbConnection in its eShopServer.exe.config); log /tmp/eshopserver.log
ESHOP_EXE="$STUBS/eShopServer/bin/eShopServer.exe"
dotnet build "$STUBS/eShopServer/eShopServer.csproj" -nologo -v q >/tmp/eshopserver-build.log 2>&1 \
  || { cat /tmp/eshopserver-build.log; exit 1; }
stop_pidfile /tmp/eshopserver.pid
nohup mono "$ESHOP_EXE" >/tmp/eshopserver.log 2>&1 &
echo $! >/tmp/eshopserver.pid
wait_port 8088 60
sleep 0.5
kill -0 "$(cat /tmp/eshopserver.pid)" 2>/dev/null || { cat /tmp/eshopserver.log; exit 1; }  # e.g. port 8088 held by another process
echo "web-API stand-in on http://127.0.0.1:8088/ (log /tmp/eshopserver.log)"

# ---------------------------------------------------------------- Card reader stand-in (native library)
# libcardreader.so beside the assemblies that P/Invoke the reader DLLs (see stubs/CardReader/build.sh).
bash "$STUBS/CardReader/build.sh"
echo "card reader stand-in libcardreader.so in bin/, bin/plugins/, tests/bin/"
