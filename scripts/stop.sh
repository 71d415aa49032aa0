#!/bin/bash
# Stops what scripts/start.sh started, by pid.
RUN=$(cd "$(dirname "$0")/.." && pwd)/run
for f in nginx.pid fcgi.pid scanserver.pid db/mysqld.pid; do
  [ -f "$RUN/$f" ] && kill "$(cat "$RUN/$f")" 2>/dev/null
  rm -f "$RUN/$f"
done
exit 0
