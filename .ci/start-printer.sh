#!/usr/bin/env bash
# Starts cupsd (if it is not running) with a CUPS PDF printer "PDF" as the default printer,
# for the print previews. Run as root.
set -e
pgrep -x cupsd >/dev/null || { cupsd; sleep 2; }
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
