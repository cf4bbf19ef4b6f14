#!/bin/bash
# Заглушка принтера: очередь CUPS "PDF" с драйвером CUPS-PDF (пакеты cups и printer-driver-cups-pdf),
# каждое задание печати становится PDF-файлом в ~/PDF. Запускает cupsd в фоне, если он не запущен,
# и добавляет очередь, если её нет; программа находит её в PrinterSettings.InstalledPrinters.
LC_ALL=C lpstat -r 2>/dev/null | grep -q "is running" || cupsd
lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
