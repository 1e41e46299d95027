#!/usr/bin/env bash
# 启动 Windows Forms 程序：先构建；没有数据库文件时按 belrera.sql 建立；在 Mono 下运行（无显示时用 Xvfb）
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
dotnet build "$here/belrera_winform_dll.csproj" >/dev/null
cd "$here/bin/Debug/net48"
[ -f belrera.mdb ] || sqlite3 belrera.mdb < "$here/belrera.sql"
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then exec mono belrera_winform_dll.exe; fi
exec xvfb-run -a mono belrera_winform_dll.exe
