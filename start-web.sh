#!/bin/bash
# Serves the Time web sites on loopback: each site under Mono's ASP.NET (fastcgi-mono-server4) behind nginx.
# xsp4 4.2 from Debian does not start on Mono 6.8, so this takes its place.
# Needs: apt-get install mono-fastcgi-server4 nginx-light; build first (dotnet build Minolin.sln).
# Stop: kill $(cat /tmp/minolin-web/pids)
set -e
cd "$(dirname "$0")"
run=/tmp/minolin-web
mkdir -p $run/logs
: > $run/pids
sites=(
  # folder                          site port  fastcgi port  index page
  "Minolin.Time.Silverlight.Web     8888       9102          -"
  "Minolin.Web.Activation.Socket    8890       9109          Activator.aspx"
  "Minolin.Time.Web                 8899       9105          -"
)
servers=""
for s in "${sites[@]}"; do
  read -r dir port fcgi index <<< "$s"
  fastcgi-mono-server4 /applications=/:$PWD/$dir /socket=tcp:127.0.0.1:$fcgi > $run/logs/$dir.log 2>&1 &
  echo $! >> $run/pids
  idx=""; [ "$index" != "-" ] && idx="rewrite ^/\$ /$index;"
  servers+="server { listen 127.0.0.1:$port; root $PWD/$dir; $idx location / { include /etc/nginx/fastcgi_params;
    fastcgi_param PATH_INFO \"\"; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; fastcgi_pass 127.0.0.1:$fcgi; } }
"
done
cat > $run/nginx.conf <<CONF
worker_processes 1; daemon off; error_log $run/logs/nginx.log; pid $run/nginx.pid;
events { worker_connections 64; }
http { access_log off; client_body_temp_path $run/body; fastcgi_temp_path $run/fastcgi;
  proxy_temp_path $run/proxy; uwsgi_temp_path $run/uwsgi; scgi_temp_path $run/scgi;
$servers}
CONF
nginx -c $run/nginx.conf -p $run &
echo $! >> $run/pids
echo "sites: 102 http://127.0.0.1:8888/  109 http://127.0.0.1:8890/  105 http://127.0.0.1:8899/  (logs in $run/logs)"
