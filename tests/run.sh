#!/usr/bin/env bash
# One test of the job: publish the tool into a fresh folder, lay a map and files there, run it, compare localMap.txt.
set -eu
cd "$(dirname "$0")/.."
dir=$(mktemp -d)
trap 'rm -rf "$dir"' EXIT
dotnet publish src/Game/PackageResInfo/PackageResInfo -o "$dir" >/dev/null
mkdir -p "$dir/res/ui"
touch "$dir/res/ui/a.ab" "$dir/top.ab" "$dir/extra.ab"
printf 'res/ui/a.ab 11\n\ntop.ab 22\nmissing.ab 33\n' >"$dir/versionMap.txt"
printf 'old 1\nold 2\nold 3\nold 4\nold 5\n' >"$dir/localMap.txt"
"$dir/PackageResInfo" </dev/null >/dev/null
if [ "$(sort "$dir/localMap.txt")" = "$(printf 'res/ui/a.ab 11\ntop.ab 22')" ]; then
  echo "1 passed, 0 failed"
else
  echo "localMap.txt:"; cat "$dir/localMap.txt"
  echo "0 passed, 1 failed"; exit 1
fi
