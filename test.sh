#!/bin/bash
# The test command: ./start.sh in the background, the tests against it, then the start stopped.
cd "$(dirname "$0")"
setsid ./start.sh &
start=$!
trap 'kill -TERM -$start 2>/dev/null; wait $start' EXIT
trap exit INT TERM
until curl -sf -o /dev/null http://127.0.0.1:8080/Service1.asmx; do
    kill -0 $start 2>/dev/null || { echo "the service did not come up" >&2; exit 1; }
    sleep 1
done
dotnet test tests
