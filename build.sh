#!/bin/sh
# Builds the three parts and the native stand-ins into bin/, then runs the tests under Xvfb
# against a throwaway home (its Mono registry, configuration and stand-in state file).
set -e
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -o bin/libwin32host.so stubs/win32.c stubs/hoststate.c -lX11 -l:libgdiplus.so.0
gcc -shared -fPIC -O2 -o bin/VPSUDLL.dll stubs/vpsudll.c stubs/hoststate.c -lX11
dotnet build tests/Tests.csproj
export NUGET_PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}" DOTNET_CLI_HOME="${DOTNET_CLI_HOME:-$HOME}"
export MONO_IOMAP=all HOME="$(mktemp -d)"
export VPSU_HOST_STATE="$HOME/host-state"
xvfb-run -a -s "-screen 0 1024x768x24" dotnet test tests/Tests.csproj --no-build
