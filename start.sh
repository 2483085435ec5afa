#!/bin/bash
# Starts KaltgasTool against the device stand-in: a socat pty pair, the stand-in on one end and
# the program (Mono, with the pty library preloaded) on the other, linked at /dev/ttyUSBkgw, a
# name the Settings dialog lists. The helpers stop when the program ends.
#   bash start.sh [--cryo] [program arguments such as /kgw or a .ct4 file]
# --cryo starts the stand-in with input 2 at 319, as with the cryo dongle.
set -e
cd "$(dirname "$0")"
values=(stubs/DeviceStandIn/values.txt)
if [ "$1" = "--cryo" ]; then
    values+=(stubs/DeviceStandIn/cryo.txt)
    shift
fi
port=/dev/ttyUSBkgw
standin_end=/tmp/kaltgastool-standin
log=/tmp/kaltgastool-standin.log

dotnet build src/KaltgasTool.csproj -nologo -v q
dotnet build stubs/DeviceStandIn/DeviceStandIn.csproj -nologo -v q
bash stubs/ptyshim/build

socat pty,raw,echo=0,link=$port pty,raw,echo=0,link=$standin_end &
socat_pid=$!
trap 'kill $standin_pid $socat_pid 2>/dev/null' EXIT
for _ in $(seq 50); do [ -e $standin_end ] && [ -e $port ] && break; sleep 0.1; done
mono stubs/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe $standin_end "${values[@]}" > $log 2>&1 &
standin_pid=$!
echo "Device stand-in on $standin_end, its requests in $log; the program's port is $port."
LD_PRELOAD="$PWD/stubs/ptyshim/bin/ptyshim.so" mono src/bin/Debug/net48/KaltgasTool.exe "$@"
