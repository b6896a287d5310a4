#!/usr/bin/env bash
# Installs what the build and tests need, builds, then runs the tests inside a fresh private
# network namespace (made here and deleted at the end) together with the stand-in services, so
# every address that the code names stays on this machine.
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

if ! dpkg -s mono-complete libgdiplus iproute2 >/dev/null 2>&1; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete libgdiplus iproute2
fi
command -v node >/dev/null || { apt-get update -q; DEBIAN_FRONTEND=noninteractive apt-get install -y -q nodejs npm; }
(cd stubs/reading-service && npm ci --no-audit --no-fund)
dotnet build tests/Kotonoha.Tests

ns="kotonoha-test-$$"
ip netns add "$ns"
trap 'ip netns pids "$ns" | xargs -r kill 2>/dev/null; ip netns del "$ns"' EXIT
ip netns exec "$ns" ip link set lo up
ip netns exec "$ns" ip link set lo multicast on
ip netns exec "$ns" ip route add default dev lo

ip netns exec "$ns" env -u http_proxy -u https_proxy -u HTTP_PROXY -u HTTPS_PROXY bash -c '
  set -euo pipefail
  node stubs/sharing-service/server.js 8801 &
  node stubs/reading-service/server.js 8802 &
  for port in 8801 8802; do
    for i in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
  done
  export XDG_DATA_HOME="$(mktemp -d)"
  export SHARING_SERVICE_URL=http://127.0.0.1:8801/ READING_SERVICE_URL=http://127.0.0.1:8802/
  dotnet test tests/Kotonoha.Tests --no-build "$@"
' test-run "$@"
