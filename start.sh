#!/bin/sh
# Serves src/ on http://127.0.0.1:8080/: Mono's FastCGI server behind nginx.
cd "$(dirname "$0")"
export MONO_IOMAP=all
export APP_POOL_ID=$(sed -n 's/.*"ReportingApplicationPool" value="\([^"]*\)".*/\1/p' src/Web.config)
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD" -c nginx.conf
