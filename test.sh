#!/usr/bin/env bash
# 빌드하고 테스트를 돌린다 (Mono, Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj --artifacts-path .build -nologo -v q
cd .build/bin/Tests/debug
MONO_IOMAP=all xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe Tests.dll "$@"
