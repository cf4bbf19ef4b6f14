#!/bin/bash
# Собирает решение и запускает все тесты (под Xvfb: тесты открывают формы).
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyshim.so stubs/ptyshim.c -ldl
dotnet build CALRATOR.slnx
bash stubs/start-printer.sh
# ptyshim.so: SerialPort под Mono открывает псевдотерминалы socat (прибор-заглушка stubs/DeviceStandIn)
xvfb-run -a env LD_PRELOAD="$PWD/stubs/ptyshim.so" dotnet test CALRATOR.slnx --no-build
