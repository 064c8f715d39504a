#!/bin/bash
# Builds both parts, puts them into the site's Bin/, then serves the example on http://127.0.0.1:8080/
# through the SQL Server stand-in (127.0.0.1,14330), fastcgi-mono-server4 (127.0.0.1:9000) and nginx.
set -e
cd "$(dirname "$0")/.."
dotnet build Synolia.Control/Synolia.Control.csproj
dotnet build stubs/SqlServer/SqlServer.csproj
mkdir -p example/Bin
cp Synolia.Class/bin/Debug/net48/Synolia.Class.dll Synolia.Control/bin/Debug/net48/Synolia.Control.dll example/Bin/
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 Synolia.Control/Synolia.sql example/data.sql &
fastcgi-mono-server4 /applications=/:"$PWD/example" /socket=tcp:127.0.0.1:9000 &
echo "Open http://127.0.0.1:8080/ (Ctrl-C stops the site)"
nginx -p "$PWD/example" -c nginx.conf
