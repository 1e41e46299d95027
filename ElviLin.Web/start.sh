#!/usr/bin/env bash
# 启动网站：SQL Server 代替品、fastcgi-mono-server4 与 nginx，均只在 127.0.0.1 上监听。
# 网站在 http://127.0.0.1:8080/ ；Ctrl-C 按进程号停止三者。
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
top="$(dirname "$here")"
dotnet build "$here/ElviLin.Web.csproj" >/dev/null
dotnet build "$top/stubs/SqlServer/SqlServerStandIn.csproj" >/dev/null
(cd "$here/src" && npm install --no-package-lock --no-audit --no-fund >/dev/null)
run="$here/run"
mkdir -p "$run/logs" "$run/tmp" "$here/src/App_Data"
export MONO_IOMAP=all
pids=()
trap 'kill "${pids[@]}" 2>/dev/null' EXIT
mono "$top/stubs/SqlServer/bin/Debug/net48/SqlServerStandIn.exe" 51433 "$here/src/App_Data/ElviLin.db" "$top/ElviLin.DAL/ElviLin.sql" &
pids+=($!)
fastcgi-mono-server4 /applications=/:"$here/src" /socket=tcp:127.0.0.1:9000 &
pids+=($!)
nginx -p "$run" -c "$here/nginx.conf" &
pids+=($!)
echo "site: http://127.0.0.1:8080/"
wait
