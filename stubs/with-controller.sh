#!/usr/bin/env bash
# Runs a command beside the MotorFocus controller stand-in (controller.py) on $CONTROLLER_PORT,
# a /dev/ttyUSB name so that the port list shows it, with ptyioctl.so preloaded so that Mono's
# SerialPort opens that pseudo-terminal.
# CONTROLLER_ID and CONTROLLER_VERSION choose what the stand-in answers to "i" and "v".
set -e
here=$(cd "$(dirname "$0")" && pwd)
export CONTROLLER_PORT=${CONTROLLER_PORT:-/dev/ttyUSB7}
gcc -shared -fPIC -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl
rm -f "$CONTROLLER_PORT"
python3 "$here/controller.py" "$CONTROLLER_PORT" "${CONTROLLER_ID-MotorFocus}" "${CONTROLLER_VERSION-3.0}" &
trap 'kill $! 2>/dev/null; rm -f "$CONTROLLER_PORT"' EXIT
while [ ! -e "$CONTROLLER_PORT" ]; do sleep 0.1; done
LD_PRELOAD="$here/ptyioctl.so" "$@"
