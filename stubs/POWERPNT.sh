#!/bin/sh
# Stand-in for PowerPoint, a host program that is not rebuilt here: a process named POWERPNT that
# runs until it is closed or killed. Under Mono a process is named after its executable file, so
# the system's sleep is copied into a temporary folder as POWERPNT and run from there; it ends on
# SIGTERM, which Process.CloseMainWindow sends under Mono.
dir=$(mktemp -d)
cp "$(command -v sleep)" "$dir/POWERPNT"
exec "$dir/POWERPNT" infinity
