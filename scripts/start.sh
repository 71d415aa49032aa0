#!/bin/bash
# Starts the console on this machine: MariaDB, the scanning-server stand-in, fastcgi-mono-server4 and
# nginx, all bound to 127.0.0.1; creates the database from db/schema.sql when it is empty; waits until a
# page answers and prints the address. Build first (dotnet build Console.csproj). Stop: scripts/stop.sh.
set -e
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/run
SITE=$ROOT/site
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9091}
DB_PORT=${DB_PORT:-3307}
mkdir -p "$RUN/db" "$RUN/nginx-tmp" "$SITE/App_Data" "$SITE/customdata" "$SITE/actions" "$SITE/helpdesk/icons"
# The helpdesk settings list the icons of this folder: it gets one plain icon (a 1x1 PNG) to start with.
[ -n "$(ls "$SITE/helpdesk/icons")" ] || printf '\x89PNG\r\n\x1a\n\0\0\0\rIHDR\0\0\0\x01\0\0\0\x01\x08\x06\0\0\0\x1f\x15\xc4\x89\0\0\0\rIDATx\x9cc\xf8\x0f\0\0\x01\x01\x01\0\x18\xdd\x8d\xb0\0\0\0\0IEND\xaeB`\x82' > "$SITE/helpdesk/icons/ticket.png"

# The database, as a plain process.
cat > "$RUN/db/my.cnf" <<CNF
[mysqld]
user=root
datadir=$RUN/db/data
socket=$RUN/db/mysqld.sock
port=$DB_PORT
bind-address=127.0.0.1
pid-file=$RUN/db/mysqld.pid
log-error=$RUN/db/error.log
lower_case_table_names=1
skip-name-resolve
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
sql_mode=NO_ENGINE_SUBSTITUTION
log_bin_trust_function_creators=1
[client]
socket=$RUN/db/mysqld.sock
port=$DB_PORT
CNF
if [ ! -d "$RUN/db/data/mysql" ]; then
  mariadb-install-db --defaults-file="$RUN/db/my.cnf" --auth-root-authentication-method=socket --skip-test-db > "$RUN/db/install.log" 2>&1
fi
nohup mariadbd --defaults-file="$RUN/db/my.cnf" > "$RUN/db/mariadbd.out" 2>&1 &
for i in $(seq 1 60); do mariadb-admin --defaults-file="$RUN/db/my.cnf" -u root ping > /dev/null 2>&1 && break; sleep 0.5; done
DB="mariadb --defaults-file=$RUN/db/my.cnf -u root"
$DB -e "CREATE DATABASE IF NOT EXISTS console CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
  CREATE USER IF NOT EXISTS 'console'@'127.0.0.1' IDENTIFIED BY 'console';
  CREATE USER IF NOT EXISTS 'console'@'localhost' IDENTIFIED BY 'console';
  GRANT ALL PRIVILEGES ON console.* TO 'console'@'127.0.0.1'; GRANT ALL PRIVILEGES ON console.* TO 'console'@'localhost';"
if [ "$($DB -N -e "SELECT COUNT(*) FROM information_schema.tables WHERE table_schema='console'")" = "0" ]; then
  $DB console < "$ROOT/db/schema.sql"
fi
[ -f "$ROOT/db/procedures.sql" ] && $DB console < "$ROOT/db/procedures.sql"

# The scanning server is a stand-in (stubs/ScanServer).
nohup python3 "$ROOT/stubs/ScanServer/scanserver.py" "$RUN/db/my.cnf" console "$RUN/scanserver.log" > "$RUN/scanserver.out" 2>&1 &
echo $! > "$RUN/scanserver.pid"

# The repo's own .aspx markup, at its virtual paths (their code-behind classes are in bin, so the
# CodeFile attribute, which would make Mono look for the source, is left off).
while read -r from to; do
  mkdir -p "$(dirname "$SITE/$to")"; sed 's/ CodeFile="[^"]*"//' "$ROOT/$from" > "$SITE/$to"
done < "$SITE/aspx.map"
# They answer in any letter case, as on the code's own server (nginx matches map keys ignoring case).
awk '$2 ~ /\.aspx$/ { print "/" $2, "/" $2 ";" }' "$SITE/aspx.map" > "$RUN/pages.map"
# Master pages exist only as generated classes in bin: a .compiled entry (the site is marked
# precompiled and updatable, site/PrecompiledApp.config) points Mono at the class for the virtual path.
while read -r path class; do
  mkdir -p "$(dirname "$SITE/$path")"; : > "$SITE/$path"   # Mono's parser wants a file there too
  echo "<preserve resultType=\"3\" virtualPath=\"/$path\" hash=\"0\" filehash=\"0\" flags=\"110000\" assembly=\"GARTATRO.Web\" type=\"$class\" />" > "$SITE/bin/$(basename "$path").compiled"
done < "$SITE/masters.map"

# The site: fastcgi-mono-server4 behind nginx.
cat > "$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/nginx-tmp/body; proxy_temp_path $RUN/nginx-tmp/proxy;
  fastcgi_temp_path $RUN/nginx-tmp/fcgi; uwsgi_temp_path $RUN/nginx-tmp/uwsgi; scgi_temp_path $RUN/nginx-tmp/scgi;
  client_max_body_size 50m;
  map \$uri \$page { default \$uri; include $RUN/pages.map; }
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location /App_Data { deny all; }
    location /bin/ { deny all; }          # the build's output, as on the code's own server
    location / {
      rewrite ^(.*/)\$ \$1Default.aspx;   # a folder's default document
      rewrite ^ \$page break;               # a markup page, in any letter case
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT /printlog /loglevels=Standard > "$RUN/fcgi.log" 2>&1 &
echo $! > "$RUN/fcgi.pid"
nginx -c "$RUN/nginx.conf"

for i in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/Compilecheck.aspx" || true)
  if [ "$code" != "000" ] && [ "$code" != "502" ]; then break; fi
  sleep 1
done
echo "The console answers at http://127.0.0.1:$PORT/"
