#!/usr/bin/env bash
# bash site.sh start: build, then serve src/ on http://127.0.0.1:8080/ForgotPwdM.aspx until Ctrl-C.
# bash site.sh test: build, serve a copy of src/ there, run tests/Tests.cs against it, stop.
set -e
cd "$(dirname "$0")"
mkdir -p src/bin src/App_Data
mcs -nologo -target:library -out:src/bin/FT.dll -r:System.Web -r:System.Configuration stubs/FT.cs
cp stubs/*.txt src/App_Data/
T=$(mktemp -d) site=$PWD/src
if [ "$1" = test ]; then cp -r src $T/site; site=$T/site; fi
cat > $T/nginx.conf <<CONF
pid $T/nginx.pid; error_log $T/nginx.log;
events {}
http { access_log off; client_body_buffer_size 1m;
  server { listen 127.0.0.1:8080; location / { include /etc/nginx/fastcgi_params; fastcgi_pass 127.0.0.1:9000;
    fastcgi_param SCRIPT_FILENAME $site\$fastcgi_script_name; fastcgi_param PATH_INFO ""; } } }
CONF
fastcgi-mono-server4 /applications=/:$site /socket=tcp:127.0.0.1:9000 > $T/mono.log 2>&1 &
MONO=$!
trap 'kill $MONO; nginx -c $T/nginx.conf -s stop; rm -rf $T' EXIT
nginx -c $T/nginx.conf
if [ "$1" = test ]; then mcs -nologo -out:$T/Tests.exe tests/Tests.cs && mono $T/Tests.exe $site; else wait; fi
