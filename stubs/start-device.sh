#!/bin/bash
# Заглушка прибора на COM-порту: создает пару псевдотерминалов (socat), запускает на одном конце
# DeviceStandIn.exe с файлом данных и печатает путь другого конца - его открывает программа
# (под Mono программе тоже нужен LD_PRELOAD=stubs/ptyshim.so).
# Запуск: bash stubs/start-device.sh ФАЙЛ_ДАННЫХ [КАТАЛОГ_ДЛЯ_ССЫЛОК [modem НОМЕР]]; Ctrl+C останавливает.
set -e
data="$(realpath "$1")"
dir="$(realpath "${2:-$(mktemp -d)}")"
mkdir -p "$dir"
cd "$(dirname "$0")"
[ -f ptyshim.so ] || gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl
[ -f DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe ] || dotnet build DeviceStandIn/DeviceStandIn.csproj >/dev/null
socat pty,raw,echo=0,link="$dir/master" pty,raw,echo=0,link="$dir/device" &
pids=$!
trap 'kill $pids 2>/dev/null' EXIT
while [ ! -e "$dir/master" ] || [ ! -e "$dir/device" ]; do sleep 0.1; done
echo "port: $dir/master"
LD_PRELOAD="$PWD/ptyshim.so" mono DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe "$dir/device" "$data" "${@:3}" &
pids="$pids $!"
wait
