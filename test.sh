#!/bin/bash
# Builds src, then runs the built program as a user would: three cases.
cd "$(dirname "$0")" || exit 1
b=$(dotnet build src -v q) || { echo "$b"; echo "build failed"; exit 1; }
app=$PWD/src/bin/Debug/net10.0/ConsoleApp3 stub=$PWD/stubs/hosts hosts='\drivers\etc\hosts'
pass=0 fail=0
result() { if [ "$1" = 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $2"; fi; }

cd "$(mktemp -d)" && cp "$stub" "$hosts" && chmod 444 "$hosts"
out=$("$app") && [ "$out" = 处理成功 ] && [[ $(stat -c %A "$hosts") == ??w* ]] &&
  diff "$hosts" <(grep -v dldir1 "$stub")
result $? 'removes the QQ lines from a read-only hosts file'

cd "$(mktemp -d)" && printf '10.0.0.1 a.test dldir1.qq.com b.test\n' > "$hosts"
"$app" > /dev/null && [ "$(cat "$hosts")" = '10.0.0.1 a.test b.test' ]
result $? 'keeps the other names on a shared line'

cd "$(mktemp -d)"
out=$("$app" 2>/dev/null)
[ $? != 0 ] && [[ $out != *处理成功* ]]
result $? 'fails without a hosts file'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
