#!/bin/bash
# Builds everything, starts the SQL Server stand-in with the schema and the example data on
# 127.0.0.1,14331 (the port in tests/web.config), runs the tests, and stops the stand-in.
set -e
cd "$(dirname "$0")/.."
dotnet build stubs/SqlServer/SqlServer.csproj
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14331 Synolia.Control/Synolia.sql example/data.sql &
trap "kill $!" EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/14331) 2>/dev/null && break; sleep 0.2; done
dotnet test tests/Synolia.Tests.csproj
