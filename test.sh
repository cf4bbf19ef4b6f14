#!/bin/bash
# Собирает решение и запускает все тесты (под Xvfb: тесты открывают формы).
set -e
cd "$(dirname "$0")"
dotnet build CALRATOR.slnx
xvfb-run -a dotnet test CALRATOR.slnx --no-build
