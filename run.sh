#!/usr/bin/env bash
# Builds BriveTo and, with the stand-ins from stubs/ running on 127.0.0.1 (and Xvfb where no
# DISPLAY is set), runs every test ("./run.sh test") or starts the program ("./run.sh start").
set -euo pipefail
cd "$(dirname "$0")"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :77 -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 & pids+=($!)
  export DISPLAY=:77
fi
python3 stubs/account_server.py 8080 & pids+=($!)
python3 stubs/aprs_is.py 14580 & pids+=($!)
sleep 1
case "${1:-}" in
  test)
    dotnet test tests ;;
  start)
    dotnet build src -o build
    sed -i -e 's#https://eqsl-agent.example/#http://127.0.0.1:8080/#' -e 's#>rotate.aprs.net<#>127.0.0.1<#' build/BriveTo.exe.config
    (cd build && mono BriveTo.exe) ;;
  *)
    echo "usage: $0 test|start" >&2
    exit 2 ;;
esac
