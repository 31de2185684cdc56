#!/bin/bash
# Starts the program with the logger stand-in (stubs/, not part of the program).
#   bash stubs/run.sh          builds, starts the pty pair with the stand-in, then the program
#   bash stubs/run.sh logger   only the pty pair with the stand-in (to plug the "cable" in again;
#                              pulling it out: pkill -f logger-dev)
# The pty pair is made by socat: the stand-in opens /tmp/logger-dev, the program /tmp/logger-usb
# with the ptyshim preloaded (Mono's SerialPort sets DTR/RTS, which a pty refuses).
cd "$(dirname "$0")/.." || exit 1
DEV=/tmp/logger-dev
USB=/tmp/logger-usb

start_logger() {
    socat pty,rawer,link=$DEV pty,rawer,link=$USB &
    for i in $(seq 50); do [ -e $DEV ] && [ -e $USB ] && break; sleep 0.1; done
    mono stubs/LoggerStub/bin/Debug/net48/LoggerStub.exe $DEV stubs/logger.xml &
}

if [ "$1" = "logger" ]; then
    start_logger
    wait
    exit
fi

set -e
gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
dotnet build -v q src
dotnet build -v q stubs/LoggerStub
set +e

start_logger
RUN=""
[ -z "$DISPLAY" ] && RUN="xvfb-run -a"
LD_PRELOAD=$PWD/stubs/ptyshim.so $RUN mono src/bin/Debug/net48/Logger.exe $USB
pkill -f "link=$DEV" 
