# Stand-in hosts for a Windows desktop, sourced by start.sh and .ci/run: an X display (Xvfb, when
# DISPLAY is unset), a printer (CUPS with the cups-pdf printer "PDF" as the default; printed sheets
# land as PDF files in ~/PDF), MONO_IOMAP=all for the code's "\" paths, and stubs/bin (Notepad) first
# on PATH.
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:77
    pgrep -f "Xvfb $DISPLAY" >/dev/null || { Xvfb "$DISPLAY" -screen 0 1280x1024x24 >/dev/null 2>&1 & sleep 2; }
fi
lpstat -r 2>/dev/null | grep -q "is running" || { cupsd; sleep 2; }
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
fi
lpadmin -d PDF
export MONO_IOMAP=all
export PATH="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/bin:$PATH"
